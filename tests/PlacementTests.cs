/*
 * Checks the alignment arithmetic of TCUserControl, and that painting a label moves the control
 * anchored to it.
 */
using System.Drawing;
using Xunit;

namespace TerminalControls.Tests {
    public class PlacementTests {
        [Fact]
        public void GetPointAlignmentPlacesASizeInItsContainer() {
            var control = new TCUserControl();
            var source = new SizeF(40, 10);
            var container = new SizeF(100, 50);

            // The free space is 60 by 40: centring takes half of each, 30 and 20; Right and Bottom
            // take all of it; Left and Top take none.
            Assert.Equal(new Point(30, 20), control.GetPointAlignment(source, container, ContentAlignment.MiddleCenter));
            Assert.Equal(new Point(0, 0), control.GetPointAlignment(source, container, ContentAlignment.TopLeft));
            Assert.Equal(new Point(60, 40), control.GetPointAlignment(source, container, ContentAlignment.BottomRight));
            Assert.Equal(new Point(0, 20), control.GetPointAlignment(source, container, ContentAlignment.MiddleLeft));
        }

        [Fact]
        public void PaintingALabelMovesItsAnchoredControl() {
            var checkBox = new TCCheckBox { Text = "Opt" };
            var label = new TCLabel {
                Text = "Name",
                Location = new Point(30, 56),
                AnchoredControl = checkBox,
                AnchoredTo = ContentAlignment.TopRight,
                AnchoredFrom = ContentAlignment.TopLeft
            };
            label.PerformLayout();
            checkBox.PerformLayout();

            Draw.Paint(label);

            // The label at (30, 56) is 60 pixels wide for "Name", so its top-right corner is (90,
            // 56), and the check box's top-left corner is put there when the label paints.
            Assert.Equal(new Point(90, 56), checkBox.Location);
        }
    }
}
