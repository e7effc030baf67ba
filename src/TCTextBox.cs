/*
 * Draws a one-row text field; when focused it shows an active-colour band under the text and a
 * blinking cursor glyph just past its end. A background worker flips the shared blink flag about
 * every 230 ms and triggers a repaint each tick, and OnPaint reads that flag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace TerminalControls
{
  public class TCTextBox : TCUserControl
  {
    private BackgroundWorker blinker;
    /// <summary>
    /// Tick counter: odd values turn the cursor on, and even ones reset it to 0 and turn it off, so
    /// the cursor shows for one tick in every two.
    /// </summary>
    private int blinkTimer;
    private bool blink;

    public TCTextBox()
    {
      this.BlockWidth = 10;
      this.BackgroundColorActive = Color.DarkBlue;
      this.BackgroundColorInactive = Color.MediumTurquoise;
      this.TextColor = Color.White;
      this.TextColorAlternate = Color.Black;

      // Until the control is disposed, the worker only sleeps and reports progress. ReportProgress
      // raises ProgressChanged on the thread that started it, which lets Refresh run on the UI thread.
      blinker = new BackgroundWorker() { WorkerReportsProgress = true };
      blinker.ProgressChanged += (sender, args) =>
      {
        Refresh();
      };
      blinker.DoWork += (sender, args) =>
      {
        while (!IsDisposed)
        {
          blinkTimer++;
          Thread.Sleep(230);
          if (blinkTimer % 2 == 0)
          {
            blinkTimer = 0;
            blink = false;
          }
          else
          {
            blink = true;
          }
          (sender as BackgroundWorker).ReportProgress(0);
        }
      };
      blinker.RunWorkerAsync();
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
      Text = Text == null ? Name : Text;
      Font = DEFAULT_FONT;
      Width = 15 * BlockWidth;
      // Height is one 28-pixel cell row; only the width follows BlockWidth.
      Height = 28;
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      var graphics = e.Graphics;
      m_SolidBrush = new SolidBrush(m_BackgroundColorInactive);
      m_Rectangle = new Rectangle { Width = this.Width, Height = this.Height };
      graphics.FillRectangle(m_SolidBrush, m_Rectangle);

      if (m_HasFocus)
      {
        m_SolidBrush = new SolidBrush(m_BackgroundColorActive);
        // The band is 15 pixels per character of Text, so it covers the text rather than the whole
        // BlockWidth.
        m_Rectangle = new Rectangle { Width = 15 * Text.Length, Height = this.Height };
        graphics.FillRectangle(m_SolidBrush, m_Rectangle);
      }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      var graphics = e.Graphics;
      m_SolidBrush = new SolidBrush(m_TextColor);
      m_Rectangle = new Rectangle { Location = new Point(-6, -3) };
      graphics.DrawString(Text, Font, m_SolidBrush, m_Rectangle.Location);

      if (blink && m_HasFocus)
      {
        // Places the cursor in the cell right after the last character, 15 pixels per character,
        // and 12 pixels down.
        m_Rectangle = new Rectangle { Location = new Point(-6 + 15 * Text.Length, 12) };
        graphics.DrawString("╸", Font, m_SolidBrush, m_Rectangle.Location);
      }
    }
  }
}
