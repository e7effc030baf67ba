using System.Drawing;
using System.Windows.Forms;
using Xunit;

// The controls share one X display under Mono; tests paint them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TerminalControls.Tests {
    /// <summary>
    /// Paints a control into a bitmap as a caller does with DrawToBitmap, and reads colours back.
    /// </summary>
    static class Draw {
        // A system font narrow enough that a whole row shows within a control's width.
        public static readonly Font Narrow = new Font("DejaVu Sans Mono", 18f);

        public static Bitmap Paint(Control control) {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        public static void Equal(Bitmap expected, Bitmap actual) {
            for (int x = 0; x < expected.Width; x++)
                for (int y = 0; y < expected.Height; y++)
                    Assert.Equal(expected.GetPixel(x, y), actual.GetPixel(x, y));
        }

        /// <summary>
        /// True when any pixel of the area has exactly the colour.
        /// </summary>
        public static bool Holds(Bitmap bitmap, Rectangle area, Color color) {
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }
    }
}
