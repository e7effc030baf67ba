/*
 * Draws a box-character frame on a grid of cells 15 pixels wide and 28 pixels tall. The control's
 * text is centred in the top edge, with an optional vertical divider and an optional row of
 * shortcut-key hints. OnLayout fixes the pixel size from BlockWidth and BlockHeight,
 * OnPaintBackground fills with the inactive colour, and OnPaint draws the frame, then the hints,
 * then moves an anchored control. The divider column and frame style have setters that repaint at
 * once, while the shortcut dictionary is only read at the next paint. GetFromForm looks up a panel
 * among a form's direct children.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace TerminalControls
{
  public class TCPanel : TCUserControl
  {
    /// <summary>
    /// Character column of the vertical divider; 0 or less means no divider, since each row is only
    /// changed when splitIndex &gt; 0.
    /// </summary>
    private int splitIndex;
    private Dictionary<string, string> shortcutKeys;

    public enum BoxDrawingType
    {
      Single = 0,
      Double = 1
    }
    private BoxDrawingType boxDrawingType;

    public TCPanel()
    {
      this.Text = null;
      this.BlockWidth = 26;
      this.BlockHeight = 10;
      this.BackgroundColorActive = Color.DarkBlue;
      this.BackgroundColorInactive = Color.MediumTurquoise;
      this.DrawingType = BoxDrawingType.Single;
      this.SplitIndex = 0;
      this.TextColor = Color.DarkBlue;
      this.TextColorAlternate = Color.MediumTurquoise;
    }

    public int SplitIndex
    {
      get { return splitIndex; }
      set
      {
        splitIndex = value;
        Refresh();
      }
    }

    public BoxDrawingType DrawingType
    {
      get { return boxDrawingType; }
      set
      {
        boxDrawingType = value;
        Refresh();
      }
    }

    public void SetShortcutKeys(Dictionary<string, string> shortcutKeys)
    {
      this.shortcutKeys = shortcutKeys;
    }

    public Dictionary<string, string> GetShortcutKeys()
    {
      return shortcutKeys;
    }

    /// <summary>
    /// Searches only form.Controls, not nested containers, and matches the exact type TCPanel, so
    /// subclasses are skipped. With a name, the first panel with that Name wins. Without one the
    /// loop keeps overwriting the result, so the last panel in the collection is returned. Returns
    /// null when nothing matches.
    /// </summary>
    public static TCPanel GetFromForm(Form form, string panelName = null)
    {
      TCPanel resultPanel = null;
      foreach (Control control in form.Controls)
      {
        if (control.GetType() == typeof(TCPanel))
        {
          if (panelName != null)
          {
            if (panelName == control.Name)
            {
              resultPanel = (TCPanel)control;
              break;
            }
            continue;
          }
          resultPanel = (TCPanel)control;
        }
      }
      return resultPanel;
    }

    private void DrawBorders(Graphics graphics)
    {
      m_SolidBrush = new SolidBrush(m_TextColor);

      if (boxDrawingType == BoxDrawingType.Single)
      {
        // Centres the title: with BlockWidth 26 and Text "Files", start is 13 - 2 = 11, and the
        // counts passed below are 1 + 10 + 5 + 9 + 1 = 26 cells.
        m_DrawTextStart = BlockWidth / 2 - Text.Length / 2;
        m_DrawText = string.Format("{0}{1}{2}{3}{4}",
          Block.DownRight(1), Block.Horizontal(m_DrawTextStart - 1), Text,
          Block.Horizontal(BlockWidth - Text.Length - m_DrawTextStart - 1), Block.DownLeft(1));
        // Swaps the top-edge cell at the divider column for a down tee, unless that cell holds a
        // letter or digit of the title, so the title is not cut.
        if (splitIndex > 0 && !char.IsLetterOrDigit(m_DrawText, splitIndex))
        {
          m_DrawText = m_DrawText.Substring(0, splitIndex) + Block.HorizontalDown(1) + m_DrawText.Substring(splitIndex + 1);
        }
        // The -6, -3 offset and the 28-pixel row step line the glyphs up with the cell grid; only
        // the Location of m_Rectangle is used.
        m_Rectangle = new Rectangle() { Location = new Point(-6, -3) };
        DrawHorizontal(graphics, m_DrawText, 0, boxDrawingType);
        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

        // Middle rows 1 to BlockHeight - 2 are side walls with spaces between, plus a vertical
        // piece at the divider column.
        for (var i = 1; i < BlockHeight - 1; i++)
        {
          m_DrawText = string.Format("{0}{1}{2}",
            Block.Vertical(1), Block.Space(BlockWidth - 2), Block.Vertical(1));
          if (splitIndex > 0)
          {
            m_DrawText = m_DrawText.Substring(0, splitIndex) + Block.Vertical(1) + m_DrawText.Substring(splitIndex + 1);
          }
          m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + (28 * i)) };
          graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
        }

        // The bottom edge gets an up tee at the divider, closing the vertical line started by the
        // top tee.
        m_DrawText = string.Format("{0}{1}{2}",
          Block.UpRight(1), Block.Horizontal(BlockWidth - 2), Block.UpLeft(1));
        if (splitIndex > 0)
        {
          m_DrawText = m_DrawText.Substring(0, splitIndex) + Block.HorizontalUp(1) + m_DrawText.Substring(splitIndex + 1);
        }
        m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + (28 * (BlockHeight - 1))) };
        DrawHorizontal(graphics, m_DrawText, 28 * (BlockHeight - 1), boxDrawingType);
        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
      }
      else
      {
        // Same layout and divider handling as the single-line branch, built from double-line
        // pieces.
        m_DrawTextStart = BlockWidth / 2 - Text.Length / 2;
        m_DrawText = string.Format("{0}{1}{2}{3}{4}",
          Block.DoubleDownDoubleRight(1), Block.DoubleHorizontal(m_DrawTextStart - 1), Text,
          Block.DoubleHorizontal(BlockWidth - Text.Length - m_DrawTextStart - 1), Block.DoubleDownDoubleLeft(1));
        if (splitIndex > 0 && !char.IsLetterOrDigit(m_DrawText, splitIndex))
        {
          m_DrawText = m_DrawText.Substring(0, splitIndex) + Block.DoubleHorizontalDoubleDown(1) + m_DrawText.Substring(splitIndex + 1);
        }
        m_Rectangle = new Rectangle() { Location = new Point(-6, -3) };
        DrawHorizontal(graphics, m_DrawText, 0, boxDrawingType);
        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

        for (var i = 1; i < BlockHeight - 1; i++)
        {
          m_DrawText = string.Format("{0}{1}{2}",
            Block.DoubleVertical(1), Block.Space(BlockWidth - 2), Block.DoubleVertical(1));
          if (splitIndex > 0)
          {
            m_DrawText = m_DrawText.Substring(0, splitIndex) + Block.DoubleVertical(1) + m_DrawText.Substring(splitIndex + 1);
          }
          m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + (28 * i)) };
          graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
        }

        m_DrawText = string.Format("{0}{1}{2}",
          Block.DoubleUpDoubleRight(1), Block.DoubleHorizontal(BlockWidth - 2), Block.DoubleUpDoubleLeft(1));
        if (splitIndex > 0)
        {
          m_DrawText = m_DrawText.Substring(0, splitIndex) + Block.DoubleHorizontalDoubleUp(1) + m_DrawText.Substring(splitIndex + 1);
        }
        m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + (28 * (BlockHeight - 1))) };
        DrawHorizontal(graphics, m_DrawText, 28 * (BlockHeight - 1), boxDrawingType);
        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
      }
    }

    /// <summary>
    /// Paints the hint strip inside the side walls on the second-to-last row, then writes each pair
    /// left to right, advancing x by 15 pixels per character drawn. For example, "F1" with "Help"
    /// puts "F1" at x 9 and "-Help " at 39, and the next pair starts at 129. The loop has no null
    /// check of its own, so it must only be called with a dictionary set, as OnPaint does.
    /// </summary>
    private void DrawShortcutKeys(Graphics graphics)
    {
      if (shortcutKeys != null)
      {
        m_SolidBrush = new SolidBrush(m_BackgroundColorActive);
        m_Rectangle = new Rectangle
        {
          Size = new Size(15 * (BlockWidth - 2), 28),
          Location = new Point(15, 28 * (BlockHeight - 2))
        };
        graphics.FillRectangle(m_SolidBrush, m_Rectangle);
      }

      m_Rectangle = new Rectangle() { Location = new Point(9, -3 + (28 * (BlockHeight - 2))) };
      foreach (var pair in shortcutKeys)
      {
        m_SolidBrush = new SolidBrush(Color.White);
        m_DrawText = pair.Key;
        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
        m_Rectangle = new Rectangle
        {
          Location = new Point(m_Rectangle.Location.X + (15 * m_DrawText.Length), m_Rectangle.Location.Y)
        };

        m_SolidBrush = new SolidBrush(Color.DarkGray);
        m_DrawText = string.Format("-{0} ", pair.Value);
        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
        m_Rectangle = new Rectangle
        {
          Location = new Point(m_Rectangle.Location.X + (15 * m_DrawText.Length), m_Rectangle.Location.Y)
        };
      }
    }

    /// <summary>
    /// Falls back to Name for the title and fixes the pixel size to the cell grid; for example, 26
    /// by 10 cells gives 390 by 280. A size set elsewhere is overwritten on the next layout pass.
    /// </summary>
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
      m_Rectangle = new Rectangle() { Size = new Size(Width, Height) };
      graphics.FillRectangle(m_SolidBrush, m_Rectangle);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      var graphics = e.Graphics;
      DrawBorders(graphics);
      if (shortcutKeys != null)
        DrawShortcutKeys(graphics);

      // Skips the move when no control is anchored or the panel is anchored to itself.
      if (AnchoredControl != null && AnchoredControl != this)
        MoveAnchoredControl();
    }
  }
}
