/*
 * Draws a single line of caption text, one 15-pixel cell per character, over a background that
 * follows HasFocus. After each paint it moves any anchored control relative to itself.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TerminalControls {
    public class TCLabel : TCUserControl {
        public TCLabel() : base() {
            Text = null;
            BackgroundColorActive = Color.DarkBlue;
            BackgroundColorInactive = Color.LightGray;
            TextColor = Color.White;
            TextColorAlternate = Color.Black;
        }

        protected override void OnLayout(LayoutEventArgs e) {
            // This assignment and the BlockWidth and BlockHeight assignments below all go through
            // setters that call Refresh, so a layout pass repaints the label.
            Text = Text ?? Name;
            Font = DEFAULT_FONT;
            BlockWidth = Text.Length;
            BlockHeight = 1;
            Width = BLOCK_WIDTH * (Text.Length);
            Height = BLOCK_HEIGHT;
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            var graphics = e.Graphics;

            m_SolidBrush = new SolidBrush(m_HasFocus ? m_BackgroundColorActive : m_BackgroundColorInactive);
            m_Rectangle = new Rectangle() { Width = Width, Height = Height };

            graphics.FillRectangle(m_SolidBrush, m_Rectangle);
        }

        protected override void OnPaint(PaintEventArgs e) {
            var graphics = e.Graphics;

            // The alternate color is used when focused, or whenever TextColor equals the active
            // background. With the defaults that is black on dark blue when focused and white on
            // light gray otherwise.
            m_SolidBrush = new SolidBrush((m_HasFocus || (m_TextColor == m_BackgroundColorActive)) ? m_TextColorAlternate : m_TextColor);
            m_Rectangle = new Rectangle() { Location = new Point(TEXT_ADJUST_X, TEXT_ADJUST_Y) };
            graphics.DrawString(Text, Font, m_SolidBrush, m_Rectangle.Location);

            if (AnchoredControl != null && AnchoredControl != this) {
                MoveAnchoredControl();
            }
        }
    }
}
