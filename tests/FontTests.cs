using System.Drawing;
using Xunit;

namespace TerminalControls.Tests {
    public class FontTests {
        [Fact]
        public void GetFontGivesAnEmbeddedFamilyAndFallsBackForOthers() {
            // Vera Sans Mono is not installed on the machine: only the embedded copy has it.
            Assert.Equal("Bitstream Vera Sans Mono", TCFont.GetFont("Bitstream Vera Sans Mono", 12f).FontFamily.Name);

            Font fallback = TCFont.GetFont("Classic Console", 28f);
            Assert.Equal(28f, fallback.Size);
        }
    }
}
