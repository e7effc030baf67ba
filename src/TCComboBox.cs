/*
 * Draws a framed caption box on the character-cell grid. It is built like the button, but the
 * right and bottom edges use double lines. The top row is a single dash run ending in a double
 * corner; the caption sits between a single bar and a double bar; the bottom is a double run. The
 * background follows HasFocus, and layout sizes the control from BlockWidth and BlockHeight.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace TerminalControls {
    public class TCComboBox : TCUserControl {

        public TCComboBox() : base() {
            Text = null;
            BackgroundColorActive = Color.DarkBlue;
            BackgroundColorInactive = Color.LightGray;
            BlockWidth = 13;
            BlockHeight = 3;
            TextColor = Color.White;
            TextColorAlternate = Color.DarkGray;
        }

        private void DrawBorders (Graphics graphics) {
            // This uses the same color rule as the button border: TextColor when unfocused,
            // TextColorAlternate when focused, and DimGray while IsEnabled is false.
            m_SolidBrush = new SolidBrush(!m_HasFocus ? m_TextColor : m_TextColorAlternate);
            if (m_IsEnabled == false) {
                m_SolidBrush = new SolidBrush(Color.DimGray);
            }

            // Top
            m_DrawText =
                Block.DownRight(1) +
                Block.Horizontal(m_BlockWidth - 2) +
                Block.DoubleDownLeft(1);
            m_Rectangle = new Rectangle() { Location = new Point(TEXT_ADJUST_X, TEXT_ADJUST_Y) };

            DrawHorizontal(graphics, m_DrawText, 0, TCPanel.BoxDrawingType.Single);
            graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

            // Middle
            m_DrawText = Text.Length > m_BlockWidth - 2 ? Text.Substring (0, m_BlockWidth - 2) : Text;
            // For example, with BlockWidth 13 and "Select" (length 6), start is 6 - 3 = 3. That
            // gives the bar, 2 spaces, Select, 13 - 6 - 3 - 1 = 3 spaces and the double bar: 13
            // cells.
            m_DrawTextStart = m_BlockWidth / 2 - m_DrawText.Length / 2;

            m_DrawText =
                Block.Vertical(1) +
                Block.Space(m_DrawTextStart - 1) +
                m_DrawText +
                Block.Space(m_BlockWidth - m_DrawText.Length - m_DrawTextStart - 1) +
                Block.DoubleVertical(1);
            m_Rectangle = new Rectangle() { Location = new Point(
                TEXT_ADJUST_X,
                BLOCK_HEIGHT + TEXT_ADJUST_Y) };

            graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

            // Bottom
            m_DrawText =
                Block.UpDoubleRight(1) +
                Block.DoubleHorizontal(m_BlockWidth - 2) +
                Block.DoubleUpDoubleLeft(1);
            m_Rectangle = new Rectangle() { Location = new Point(TEXT_ADJUST_X, BLOCK_HEIGHT * 2 + TEXT_ADJUST_Y) };

            // Passing Double makes DrawHorizontal stroke two lines under the ═ run, 9 and 13
            // pixels below this row's top. The top edge passes Single because its run is ─.
            DrawHorizontal(graphics, m_DrawText, BLOCK_HEIGHT * (m_BlockHeight - 1), TCPanel.BoxDrawingType.Double);
            graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
        }

        protected override void OnLayout(LayoutEventArgs e) {
            Text = Text ?? Name;
            Font = DEFAULT_FONT;
            // Width and height are whole cells: 195 by 84 pixels at the default 13 by 3 blocks.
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
