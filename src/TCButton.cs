/*
 * Draws a framed caption box on a grid of character cells. The background pass fills the control
 * with the active or inactive color, chosen by HasFocus. The paint pass builds three rows of
 * box-drawing text: the top edge, the centred caption and the bottom edge. Before each edge string
 * is drawn, the base DrawHorizontal strokes pen lines under its dash run. Every step reuses the
 * base class's shared brush, rectangle and text fields, so each one is set just before it is used.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TerminalControls {
    public class TCButton : TCUserControl {

        public TCButton() : base() {
            Text = null;
            BackgroundColorActive = Color.DarkBlue;
            BackgroundColorInactive = Color.LightGray;
            BlockWidth = 13;
            BlockHeight = 3;
            TextColor = Color.White;
            TextColorAlternate = Color.DarkGray;
        }

        /// <summary>
        /// The border is drawn in TextColor when unfocused and in TextColorAlternate when focused.
        /// DimGray overrides both while IsEnabled is false, and that flag starts false until it is
        /// set.
        /// </summary>
        private void DrawBorders (Graphics graphics) {
            m_SolidBrush = new SolidBrush(!m_HasFocus ? m_TextColor : m_TextColorAlternate);
            if (m_IsEnabled == false) {
                m_SolidBrush = new SolidBrush(Color.DimGray);
            }

            // Top
            m_DrawText =
                Block.DownRight(1) +
                Block.Horizontal(m_BlockWidth - 2) +
                Block.DownLeft(1);
            m_Rectangle = new Rectangle() { Location = new Point(TEXT_ADJUST_X, TEXT_ADJUST_Y) };

            DrawHorizontal(graphics, m_DrawText, 0, TCPanel.BoxDrawingType.Single);
            graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

            // Middle
            m_DrawText = Text.Length > m_BlockWidth - 2 ? Text.Substring(0, m_BlockWidth - 2) : Text;
            // This centres the caption. With BlockWidth 13 and "OK", start is 6 - 1 = 5, which
            // gives the bar, 4 spaces, OK, 5 spaces and the bar: 13 cells. A BlockWidth below 2
            // makes the Substring above throw.
            m_DrawTextStart = m_BlockWidth / 2 - m_DrawText.Length / 2;

            m_DrawText =
                Block.Vertical(1) +
                Block.Space(m_DrawTextStart - 1) +
                m_DrawText +
                Block.Space(m_BlockWidth - m_DrawText.Length - m_DrawTextStart - 1) +
                Block.Vertical(1);
            m_Rectangle = new Rectangle() { Location = new Point(TEXT_ADJUST_X, BLOCK_HEIGHT + TEXT_ADJUST_Y) };

            graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

            // Bottom
            m_DrawText =
                Block.UpRight(1) +
                Block.Horizontal(m_BlockWidth - 2) +
                Block.UpLeft(1);
            m_Rectangle = new Rectangle() { Location = new Point(TEXT_ADJUST_X, BLOCK_HEIGHT * 2 + TEXT_ADJUST_Y) };

            // The edge line goes at BLOCK_HEIGHT times (BlockHeight - 1), which is 56 pixels for
            // the default height, the same offset as this row's text.
            DrawHorizontal(graphics, m_DrawText, BLOCK_HEIGHT * (m_BlockHeight - 1), TCPanel.BoxDrawingType.Single);
            graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
        }

        /// <summary>
        /// Layout fills Text from Name when it is unset (Windows Forms keeps a null Text as empty)
        /// and sizes the control from the block counts; setting Text here repaints.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e) {
            Text = string.IsNullOrEmpty(Text) ? Name : Text;
            Font = DEFAULT_FONT;
            // At the default 13 by 3 blocks this gives 195 by 84 pixels.
            Width = BLOCK_WIDTH * m_BlockWidth;
            Height = BLOCK_HEIGHT * m_BlockHeight;
        }

        protected override void OnPaintBackground(PaintEventArgs e) {
            var graphics = e.Graphics;

            m_SolidBrush = new SolidBrush(m_HasFocus ? m_BackgroundColorActive : m_BackgroundColorInactive);
            m_Rectangle = new Rectangle() { Size = new Size(Width, Height) };

            graphics.FillRectangle(m_SolidBrush, m_Rectangle);
        }

        protected override void OnPaint(PaintEventArgs e) {
            var graphics = e.Graphics;

            DrawBorders(graphics);
        }
    }
}
