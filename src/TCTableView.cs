/*
 * Renders an XmlDocument as a fixed-width text table. The header row comes from the attributes of
 * the first columns element, followed by one line per sibling element starting at the first rows
 * element. SetTableContents stores the document and repaints, and OnPaint draws nothing beyond the
 * background until a document is set. Each column attribute holds "header,width", and the width
 * becomes a composite-format alignment that pads and truncates each cell of that column.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace TerminalControls
{
  public class TCTableView : TCUserControl
  {
    private XmlDocument tableContents;

    public TCTableView()
    {
      this.BlockWidth = 52;
      this.BlockHeight = 9;
      this.BackgroundColorActive = Color.DarkBlue;
      this.BackgroundColorInactive = Color.MediumTurquoise;
      this.TextColor = Color.White;
      this.TextColorAlternate = Color.Black;
    }

    public void SetTableContents(XmlDocument tableContents)
    {
      this.tableContents = tableContents;
      Refresh();
    }

    public XmlDocument GetTableContenst()
    {
      return tableContents;
    }

    private void ParseNodes(Graphics graphics, XmlDocument tableContents)
    {
      var columns = tableContents.SelectSingleNode("//columns");
      // Both XPath queries start with //, so each finds the first matching element anywhere in the
      // document, not only below columns.
      var row = columns.SelectSingleNode("//rows");

      m_SolidBrush = new SolidBrush(m_TextColorAlternate);
      m_DrawText = string.Empty;
      foreach (XmlAttribute attribute in columns.Attributes)
      {
        // The column value is "header,width"; for example, "Name,-10" builds "{0,-10}", which
        // left-aligns "Name" into 10 cells, while a positive width right-aligns. Each cell gets
        // one trailing space.
        string[] attributes = attribute.Value.Split(new char[] { ',' });
        string attrValue = attributes[0];
        int attrWidth = int.Parse(attributes[1]);
        string columnStyle = string.Format("{{0,{0}}}", attrWidth);
        // Values longer than the absolute width are cut first, because alignment pads but does not
        // shorten.
        if (attrValue.Length > Math.Abs(attrWidth))
        {
          attrValue = attrValue.Substring(0, Math.Abs(attrWidth));
        }
        attrValue = string.Format(columnStyle + " ", attrValue);
        m_DrawText += attrValue;
      }
      m_Rectangle = new Rectangle() { Location = new Point(-6, -3) };
      graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

      // Row counter: 0 is the header, and data rows start at 1, each 28 pixels further down.
      m_DrawTextStart = 1;
      while (row != null)
      {
        m_DrawText = string.Empty;
        foreach (XmlAttribute attribute in columns.Attributes)
        {
          string[] attributes = attribute.Value.Split(new char[] { ',' });
          // Each row must carry an attribute named like each column attribute; values are read by
          // that name, so the order of a row's attributes does not matter.
          string rowAttrValue = row.Attributes[attribute.Name].Value;
          int attrWidth = int.Parse(attributes[1]);
          string columnStyle = string.Format("{{0,{0}}}", attrWidth);
          if (rowAttrValue.Length > Math.Abs(attrWidth))
          {
            rowAttrValue = rowAttrValue.Substring(0, Math.Abs(attrWidth));
          }

          XmlAttribute selected = row.Attributes["selected"];
          // A row with a selected attribute of any value is highlighted across the full width, but
          // only while the control has focus.
          if (selected != null && m_HasFocus)
          {
            m_SolidBrush = new SolidBrush(m_BackgroundColorActive);
            m_Rectangle = new Rectangle
            {
              Size = new Size(15 * BlockWidth, 28),
              Location = new Point(0, 28 * m_DrawTextStart)
            };
            graphics.FillRectangle(m_SolidBrush, m_Rectangle);
          }
          rowAttrValue = string.Format(columnStyle + " ", rowAttrValue);
          m_DrawText += rowAttrValue;
        }
        XmlAttribute rowTextColor = row.Attributes["textColor"];
        // textColor is a colour name passed to Color.FromName; without it the row uses TextColor.
        m_SolidBrush = rowTextColor != null ?
          new SolidBrush(Color.FromName(rowTextColor.Value)) : new SolidBrush(m_TextColor);

        m_Rectangle = new Rectangle { Location = new Point(-6, -3 + (28 * m_DrawTextStart++)) };
        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

        // Rows are walked through NextSibling, so each following sibling of the first rows element
        // is drawn as a row.
        row = row.NextSibling;
      }
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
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
      if (tableContents == null)
      {
        return;
      }

      ParseNodes(graphics, tableContents);
    }
  }
}
