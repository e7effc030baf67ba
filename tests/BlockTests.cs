/*
 * Checks that the Block glyph accessors repeat their glyph by the count given, and that zero or
 * negative counts yield an empty string.
 */
using Xunit;

namespace TerminalControls.Tests {
    public class BlockTests {
        [Fact]
        public void AccessorsRepeatTheirGlyphAndGiveEmptyForNoRepeat() {
            Assert.Equal("───", Block.Horizontal(3));
            Assert.Equal("╔", Block.DoubleDownDoubleRight());
            Assert.Equal("►►", Block.ArrowRight(2));
            Assert.Equal("", Block.Space(0));
            Assert.Equal("", Block.Vertical(-2));
        }
    }
}
