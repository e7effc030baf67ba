/*
 * Checks how a panel is found on a form, and that its shortcut-key bar is drawn only once keys are
 * set.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TerminalControls.Tests {
    public class PanelTests {
        [Fact]
        public void GetFromFormFindsAPanelByNameOrTheLastOne() {
            var form = new Form();
            var left = new TCPanel { Name = "Left" };
            var right = new TCPanel { Name = "Right" };
            form.Controls.Add(left);
            form.Controls.Add(new TCLabel { Name = "Title" });
            form.Controls.Add(right);

            Assert.Same(left, TCPanel.GetFromForm(form, "Left"));
            // With no name, the last panel added is returned; a form without panels gives null.
            Assert.Same(right, TCPanel.GetFromForm(form));
            Assert.Null(TCPanel.GetFromForm(new Form()));
        }

        [Fact]
        public void ShortcutKeyBarIsDrawnWhenKeysAreSet() {
            var panel = new TCPanel { Text = "Menu" };
            panel.PerformLayout();
            // The panel is 26 blocks by ten rows; the bar is checked in row 8, the row above
            // bottom-edge row 9, at pixels 20 to 28 of it.
            Assert.Equal(new Size(390, 280), panel.Size);
            // Inside the row above the bottom edge.
            var bar = new Rectangle(200, 28 * 8 + 20, 100, 8);

            Assert.False(Draw.Holds(Draw.Paint(panel), bar, panel.BackgroundColorActive));
            panel.SetShortcutKeys(new Dictionary<string, string> { { "F1", "Help" } });
            Assert.True(Draw.Holds(Draw.Paint(panel), bar, panel.BackgroundColorActive));
        }
    }
}
