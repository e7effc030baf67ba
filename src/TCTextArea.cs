/*
 * Draws the control's Text as wrapped lines on a light-gray block. The text is first split on the
 * two-character sequence backslash-n, and each piece is then wrapped at BlockWidth characters.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

namespace TerminalControls
{
  public class TCTextArea : TCUserControl
  {
    public TCTextArea()
    {
      Text = null;
      BackgroundColorInactive = Color.LightGray;
      BlockWidth = 54;
      BlockHeight = 5;
      TextColor = Color.White;
      TextColorAlternate = Color.Black;
    }

    /// <summary>
    /// Draws the first length characters on currentRow, then drops them and any leading spaces from
    /// text, and moves to the next row only if text remains; OnPaint adds the row break after each
    /// piece.
    /// </summary>
    private void DrawText(Graphics graphics, ref string text, int length, ref int currentRow)
    {
      m_SolidBrush = new SolidBrush(TextColor);
      m_Rectangle = new Rectangle { Location = new Point(-6, -3 + (currentRow * 28)) };
      graphics.DrawString(text.Substring(0, length), Font, m_SolidBrush, m_Rectangle.Location);
      text = text.Substring(length).TrimStart();
      currentRow += text.Length == 0 ? 0 : 1;
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
      Text = Text == null ? Name : Text;
      Font = DEFAULT_FONT;
      Width = 15 * BlockWidth;
      Height = 28 * BlockHeight;
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      var graphics = e.Graphics;
      m_SolidBrush = new SolidBrush(m_BackgroundColorInactive);
      m_Rectangle = new Rectangle { Width = this.Width, Height = this.Height };
      graphics.FillRectangle(m_SolidBrush, m_Rectangle);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      var graphics = e.Graphics;
      int currentRow = 0;
      var textRegExp = new Regex(@"\\n");

      string drawText;
      int length;
      foreach (string line in textRegExp.Split(Text))
      {
        drawText = line;

        while (drawText.Length != 0)
        {
          // Breaks at the last space within the first BlockWidth characters; with no such space,
          // or one at index 0, it cuts at BlockWidth. For example, a 70-character piece whose last
          // space in range is at 50 draws 50 characters, then the remaining 19.
          length = BlockWidth < drawText.Length ? drawText.Substring(0, BlockWidth).LastIndexOf(' ') : drawText.Length;
          if (length < 1)
            length = BlockWidth;
          DrawText(graphics, ref drawText, length, ref currentRow);
        }
        currentRow++;
      }
    }
  }
}
