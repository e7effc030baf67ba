/*
 * Lays out each small control, paints it to a bitmap through the Draw helper, and checks its size
 * and the pixel colours in chosen rectangles. Sizes follow a 15 by 28 pixel block, as the label
 * shows: the four characters of "Name" give 60 by 28. Colour checks compare a control before and
 * after HasFocus, IsEnabled or IsChecked changes. Text cutting is checked by requiring an overlong
 * text and a hand-cut text to paint equal bitmaps. The last test pumps messages to watch a text
 * box refresh itself over time.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TerminalControls.Tests {
    /// <summary>
    /// The one-row and three-row controls: size from layout, and what their state changes.
    /// </summary>
    public class ControlTests {
        // The line of the top edge, 11 pixels down, away from the corner glyphs.
        static readonly Rectangle TopLine = new Rectangle(90, 9, 10, 5);

        [Fact]
        public void ButtonTakesItsNameAndColoursByFocusAndEnabled() {
            var button = new TCButton { Name = "OK", IsEnabled = true };
            button.PerformLayout();
            Assert.Equal("OK", button.Text);
            // Thirteen blocks by three rows: 13 × 15 = 195 and 3 × 28 = 84, which is the 11 inner
            // blocks plus a border block on each side.
            Assert.Equal(new Size(195, 84), button.Size);

            // The rectangle at (100, 35) lies in the middle row, y 28 to 56, where the fill
            // changes from LightGray to DarkBlue with focus.
            Bitmap idle = Draw.Paint(button);
            Assert.True(Draw.Holds(idle, new Rectangle(100, 35, 5, 5), Color.LightGray));
            Assert.True(Draw.Holds(idle, TopLine, button.TextColor));

            button.HasFocus = true;
            Bitmap focused = Draw.Paint(button);
            Assert.True(Draw.Holds(focused, new Rectangle(100, 35, 5, 5), Color.DarkBlue));
            Assert.True(Draw.Holds(focused, TopLine, button.TextColorAlternate));

            button.IsEnabled = false;
            // Disabling wins over focus: HasFocus is still true here, yet the edge is DimGray.
            Assert.True(Draw.Holds(Draw.Paint(button), TopLine, Color.DimGray));

            // Text longer than the 11 inner blocks is cut to them.
            var overlong = new TCButton { Text = "A long button text", DEFAULT_FONT = Draw.Narrow };
            var cut = new TCButton { Text = "A long butt", DEFAULT_FONT = Draw.Narrow };
            overlong.PerformLayout();
            cut.PerformLayout();
            Draw.Equal(Draw.Paint(cut), Draw.Paint(overlong));
        }

        [Fact]
        public void CheckBoxIsFourBlocksWiderThanItsTextAndMarksWhenChecked() {
            var checkBox = new TCCheckBox { Text = "Opt" };
            checkBox.PerformLayout();
            // Three characters plus four blocks: 7 × 15 = 105.
            Assert.Equal(new Size(105, 28), checkBox.Size);

            // The cell of the mark, between the brackets.
            var mark = new Rectangle(20, 0, 15, 28);
            Assert.False(Draw.Holds(Draw.Paint(checkBox), mark, checkBox.TextColorAlternate));
            checkBox.IsChecked = true;
            Assert.True(Draw.Holds(Draw.Paint(checkBox), mark, checkBox.TextColorAlternate));
        }

        [Fact]
        public void ComboBoxCutsItsTextToTheWidthAndDrawsADoubleBottomEdge() {
            var combo = new TCComboBox { Text = "A long choice text", DEFAULT_FONT = Draw.Narrow };
            var cut = new TCComboBox { Text = "A long choi", DEFAULT_FONT = Draw.Narrow };
            // One character more than the 11 inner blocks is cut too.
            var twelve = new TCComboBox { Text = "A long choic", DEFAULT_FONT = Draw.Narrow };
            combo.PerformLayout();
            cut.PerformLayout();
            twelve.PerformLayout();
            Assert.Equal(new Size(195, 84), combo.Size);

            // The bottom row starts at y 56, two 28-pixel rows down, and the size stays 195 by 84
            // whatever the text.
            Bitmap drawn = Draw.Paint(combo);
            Draw.Equal(Draw.Paint(cut), drawn);
            Draw.Equal(Draw.Paint(cut), Draw.Paint(twelve));

            // Two strokes at 9 and 13 pixels into the bottom row, a gap between them.
            Assert.Equal(Color.DimGray.ToArgb(), drawn.GetPixel(100, 56 + 9).ToArgb());
            Assert.Equal(Color.DimGray.ToArgb(), drawn.GetPixel(100, 56 + 13).ToArgb());
            Assert.NotEqual(Color.DimGray.ToArgb(), drawn.GetPixel(100, 56 + 11).ToArgb());
        }

        [Fact]
        public void LabelIsSizedToItsTextAndTurnsToItsAlternateColourWhenFocused() {
            var label = new TCLabel { Text = "Name" };
            label.PerformLayout();
            Assert.Equal(new Size(60, 28), label.Size);

            // Focus removes all white from the label's 60 by 28 area and brings black into it.
            Bitmap idle = Draw.Paint(label);
            Assert.True(Draw.Holds(idle, new Rectangle(0, 0, 60, 28), Color.White));
            label.HasFocus = true;
            Bitmap focused = Draw.Paint(label);
            Assert.False(Draw.Holds(focused, new Rectangle(0, 0, 60, 28), Color.White));
            Assert.True(Draw.Holds(focused, new Rectangle(0, 0, 60, 28), Color.Black));
        }

        [Fact]
        public void TextAreaWrapsAtTheLastSpaceAndBreaksAtBackslashN() {
            // Below the ink of the row above, whose backslash reaches y 22 in this font.
            var secondRow = new Rectangle(0, 40, 150, 12);
            // Twelve characters in ten blocks: a cut at the width would leave "aaaa bbbbb", but
            // wrapping at the space leaves "aaaa" and moves "bbbbbbb" to the second row.
            var wrapped = new TCTextArea { Text = "aaaa bbbbbbb", BlockWidth = 10, DEFAULT_FONT = Draw.Narrow };
            wrapped.PerformLayout();
            // Ten blocks is 150 pixels; with BlockHeight left at its default, the height is five
            // 28-pixel rows, 140.
            Assert.Equal(new Size(150, 140), wrapped.Size);
            Bitmap drawn = Draw.Paint(wrapped);
            Assert.True(Draw.Holds(drawn, secondRow, Color.White));
            // The first row holds "aaaa" only, not "aaaa bbbbb" cut at the width.
            Assert.False(Draw.Holds(drawn, new Rectangle(110, 0, 40, 28), Color.White));

            // The verbatim string holds a backslash and an n rather than a newline character, and
            // that pair alone starts the second row.
            var broken = new TCTextArea { Text = @"aa\nbb", BlockWidth = 10, DEFAULT_FONT = Draw.Narrow };
            broken.PerformLayout();
            Assert.True(Draw.Holds(Draw.Paint(broken), secondRow, Color.White));

            // Five characters fit in ten blocks, so nothing reaches the second row.
            var single = new TCTextArea { Text = "aa bb", BlockWidth = 10, DEFAULT_FONT = Draw.Narrow };
            single.PerformLayout();
            Assert.False(Draw.Holds(Draw.Paint(single), secondRow, Color.White));
        }

        [Fact]
        public void TextBoxIsOneRowAndHighlightsItsTextWhileFocused() {
            var textBox = new TCTextBox { Text = "abc" };
            textBox.PerformLayout();
            Assert.Equal(new Size(150, 28), textBox.Size);

            // The three characters of "abc" span 45 pixels; focus paints DarkBlue behind them and
            // nowhere in the empty blocks after.
            var text = new Rectangle(0, 0, 45, 28);
            Assert.False(Draw.Holds(Draw.Paint(textBox), text, Color.DarkBlue));
            textBox.HasFocus = true;
            Bitmap focused = Draw.Paint(textBox);
            Assert.True(Draw.Holds(focused, text, Color.DarkBlue));
            Assert.False(Draw.Holds(focused, new Rectangle(46, 0, 104, 28), Color.DarkBlue));
        }

        /// <summary>
        /// Counts Refresh calls so the blink can be observed without reading pixels.
        /// </summary>
        class CountingTextBox : TCTextBox {
            public int Refreshes;
            public override void Refresh() { Refreshes++; base.Refresh(); }
        }

        /// <summary>
        /// Sleeps in 50 ms steps and processes pending window messages after each, so
        /// message-driven work on this thread can run; a count that is not a multiple of 50 rounds
        /// up to the next step.
        /// </summary>
        static void Wait(int milliseconds) {
            for (int waited = 0; waited < milliseconds; waited += 50) {
                Thread.Sleep(50);
                Application.DoEvents();
            }
        }

        [Fact]
        public void TextBoxBlinksUntilItIsDisposed() {
            var textBox = new CountingTextBox();
            Wait(1000);
            Assert.True(textBox.Refreshes > 0);

            // The half-second wait lets anything queued before Dispose settle; after it the count
            // must stay fixed for a full second.
            textBox.Dispose();
            Wait(500);
            int refreshes = textBox.Refreshes;
            Wait(1000);
            Assert.Equal(refreshes, textBox.Refreshes);
        }
    }
}
