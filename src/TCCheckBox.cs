/*
 * Draws a one-row check box as "[X] caption" or "[ ] caption" over a background that follows
 * HasFocus. After each paint it repositions any anchored control relative to itself. Setting
 * IsChecked repaints at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TerminalControls {
    public class TCCheckBox : TCUserControl {
        private bool m_IsChecked;

        public TCCheckBox() : base() {
            Text = null;
            BackgroundColorActive = Color.DarkBlue;
            BackgroundColorInactive = Color.LightGray;
            TextColor = Color.White;
            TextColorAlternate = Color.DimGray;
        }

        public bool IsChecked {
            get {
                return m_IsChecked;
            }

            set {
                m_IsChecked = value;
                Refresh();
            }
        }

        protected override void OnLayout(LayoutEventArgs e) {
            Text = Text ?? Name;
            Font = DEFAULT_FONT;
            BlockWidth = Text.Length;
            BlockHeight = 1;
            // Four extra cells hold the "[X] " prefix, so "Save" gives 15 * 8 = 120 pixels.
            Width = BLOCK_WIDTH * (Text.Length + 4);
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

            // Text shows in TextColor only once IsEnabled is set true. The field starts false, so
            // the alternate color is used until then.
            m_SolidBrush = new SolidBrush(m_IsEnabled ? m_TextColor : m_TextColorAlternate);
            m_Rectangle = new Rectangle() { Location = new Point(TEXT_ADJUST_X, TEXT_ADJUST_Y)};
            m_DrawText = $"{(IsChecked ? "[X]" : "[ ]")} {Text}";

            graphics.DrawString (m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

            // The self check keeps a control from repositioning itself on every paint.
            if (AnchoredControl != null && AnchoredControl != this) {
                MoveAnchoredControl();
            }
        }
    }
}
