using System;
using System.Windows.Forms;
using System.Xml;
using System.Linq;
using System.Drawing;

namespace TerminalControls
{
    /// <summary>
    /// Displays a scrolling list of multiple items.
    /// Only one of these controls should be logically active at the same time to 
    /// allow for navigating between multiple levels.
    /// </summary>
    public class TCListView : TCUserControl
    {
        /// <summary>
        /// Only set by the first constructor; when it is non-null, OnLayout snaps this control's
        /// Location to the parent's on every layout pass.
        /// </summary>
        TCUserControl m_ParentControl = null;
        XmlDocument m_Contents = null;
        /// <summary>
        /// Refreshed from the document on every OnPaint, so NavigateDown and NavigateUp see
        /// whichever element carries selected='true' at the last paint, and throw before the first
        /// paint.
        /// </summary>
        XmlElement m_Selected = null;
        int m_WrittenCount = 0;
        XmlNode m_Root;

        /// <summary>
        /// Move the selection down by one.
        /// </summary>
        public void NavigateDown()
        {
            // Skips separators and elements with a "disabled" attribute. When only skippable
            // siblings remain, item ends null and the selection stays where it is.
            XmlNode item = m_Selected.NextSibling;
            while(item != null)
            {
                // A skip and the final check can run in the same pass, so a separator followed by
                // a disabled item is crossed in one pass and the loop goes round again.
                if (item != null && item.Name == "separator")
                {
                    item = item.NextSibling;
                }
                if (item != null && item.Attributes["disabled"] != null)
                {
                    item = item.NextSibling;
                }
                if (item != null && item.Name != "separator" && item.Attributes["disabled"] == null)
                {
                    break;
                }
            }
            // Because the selection marker lives in the XML, the document is changed here and the
            // next paint reads it back through the selected='true' query.
            if (item != null)
            {
                (item as XmlElement).SetAttribute("selected", "true");
                // The new element is marked before the old one is cleared, so at no point does the
                // document hold no selected element.
                m_Selected.RemoveAttribute("selected");
                this.Refresh();
            }
        }

        /// <summary>
        /// Move the selection up by one.
        /// </summary>
        public void NavigateUp()
        {
            // Mirrors NavigateDown in the other direction. At the first selectable item this does
            // nothing and does not wrap to the bottom.
            XmlNode item = m_Selected.PreviousSibling;
            while(item != null)
            {
                if (item != null && item.Name == "separator")
                {
                    item = item.PreviousSibling;
                }
                if (item != null && item.Attributes["disabled"] != null)
                {
                    item = item.PreviousSibling;
                }
                if (item != null && item.Name != "separator" && item.Attributes["disabled"] == null)
                {
                    break;
                }
            }
            if (item != null)
            {
                (item as XmlElement).SetAttribute("selected", "true");
                m_Selected.RemoveAttribute("selected");
                this.Refresh();
            }
        }

        /// <summary>
        /// Gets the displayed text of the currently selected Xml node.
        /// </summary>
        public string Selected
        {
            get
            { 
                // Throws when the selected element has no "text" attribute, or when nothing has
                // been painted yet.
                return m_Selected.Attributes["text"].Value;
            }
        }

        /// <summary>
        /// Gets the currently selected Xml node.
        /// </summary>
        public XmlElement SelectedNode
        {
            get
            { 
                return m_Selected;
            }
        }

        /// <summary>
        /// Gets the selected index from all displayed items.
        /// </summary>
        public int SelectedIndex { get; set; }

        /// <summary>
        /// Gets the parent control
        /// </summary>
        public TCUserControl ParentControl
        {
            get
            {
                return m_ParentControl;
            }
        }

        /// <summary>
        /// Creates a new list view control that can be parented and vertically moved relative
        /// to the parent control in the event of navigating between list card branches.
        /// </summary>
        /// <param name="parentControl">Parent control.</param>
        /// <param name="contents">Xml nodes that presents the user choices.</param>
        public TCListView(TCUserControl parentControl = null, XmlDocument contents = null)
        {
            BackgroundColorActive = Color.MediumTurquoise;
            BackgroundColorInactive = Color.LightGray;
            TextColor = Color.White;
            TextColorAlternate = Color.DimGray;

            if (parentControl != null && contents != null)
            {
                // The first "root" element anywhere in the document is the menu. Its direct
                // children are the rows, and nested "root" children are sub-menus.
                m_Root = contents.SelectSingleNode("//root");
                m_ParentControl = parentControl;
                m_Contents = contents;
                // Width in cells is the longest "choices" or "root" text, leading whitespace
                // removed, plus 2 for the side borders. Other child names, such as separators, do
                // not set the width. Example: longest text "Start" (5) gives 7, then 9 if any
                // sub-menu exists, and Width = 15 * 9 = 135 px.
                m_BlockWidth = (from XmlNode n in m_Root.ChildNodes
					where n.Name == "choices" || n.Name == "root" 
					select n.Attributes["text"].Value.TrimStart((char[])null).Length).Max() + 2;
                // Two extra cells leave room for the right arrow drawn on sub-menu rows.
                m_BlockWidth += m_Root.ChildNodes.Cast<XmlNode>().Count(n => n.Name == "root") != 0 ? 2 : 0;
                // One row per child plus top and bottom borders, with each row 28 px high.
                // Example: 4 children give 6 rows and Height = 168 px.
                m_BlockHeight = m_Root.ChildNodes.Count + 2;
                this.Width = 15 * m_BlockWidth;
                this.Height = 28 * m_BlockHeight;
            }
        }

        /// <summary>
        /// Creates a new list view control from a document of contents that holds the
        /// displayed user choices.
        /// </summary>
        /// <param name="contents">Contents that display the user choices.</param>
        /// <param name="location">Location of the list view.</param>
        public TCListView(XmlDocument contents, Point location)
        {
            BackgroundColorActive = Color.MediumTurquoise;
            BackgroundColorInactive = Color.LightGray;
            TextColor = Color.White;
            TextColorAlternate = Color.DimGray;

            // Unlike the other constructor there is no null check, so a null document or one
            // without a "root" element throws here.
            m_Root = contents.SelectSingleNode("//root");
            m_Contents = contents;
            m_BlockWidth = (from XmlNode n in m_Root.ChildNodes
				where n.Name == "choices" || n.Name == "root" 
				select n.Attributes["text"].Value.TrimStart((char[])null).Length).Max() + 2;
            m_BlockWidth += m_Root.ChildNodes.Cast<XmlNode>().Count(n => n.Name == "root") != 0 ? 2 : 0;
            m_BlockHeight = m_Root.ChildNodes.Count + 2;
            this.Location = location;
            this.Width = 15 * m_BlockWidth;
            this.Height = 28 * m_BlockHeight;
        }

        /// <summary>
        /// Draws the contents of the list view.
        /// </summary>
        /// <param name="graphics">Graphics to draw to.</param>
        /// <param name="contents">Contents that contain the choices to draw.</param>
        void DrawContents(Graphics graphics, XmlDocument contents)
        {
            // Top border of the block
            m_SolidBrush = new SolidBrush(m_TextColor);
            // m_WrittenCount is the running row index. Every row is drawn at y = -3 + 28 * row,
            // and the -6 and -3 offsets line the font's glyphs up with the 15 x 28 px cell grid.
            m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + 28 * m_WrittenCount++) };
            m_DrawText = String.Format("{0}{1}{2}", Block.DownRight(1), Block.Horizontal(m_BlockWidth - 2), Block.DownLeft(1));
            this.DrawHorizontal(graphics, m_DrawText, 0, TCPanel.BoxDrawingType.Single);
            graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

            foreach (XmlNode item in m_Root.ChildNodes)
            {
                m_SolidBrush = new SolidBrush(m_TextColor);
                // The row position is taken before the count is advanced at the end of the loop,
                // so item rows start at row 1, just under the top border.
                m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + 28 * m_WrittenCount) };

                if (item.Name == "separator")
                {
                    m_DrawText = String.Format("{0}{1}{2}", Block.Vertical(1), Block.Horizontal(m_BlockWidth - 2), Block.Vertical(1));
                    this.DrawHorizontal(graphics, m_DrawText, 28 * m_WrittenCount, TCPanel.BoxDrawingType.Single);
                }
                else
                {
                    if (item.Attributes["selected"] != null)
                    {
                        // The highlight spans only the inner cells. It starts one 15 px cell in
                        // and is m_BlockWidth - 2 cells wide, so the border columns keep the
                        // background colour.
                        using (var highlightBrush = new SolidBrush(m_BackgroundColorActive))
                            graphics.FillRectangle(highlightBrush, new Rectangle() { Size = new Size(15 * (m_BlockWidth - 2), 28), Location = new Point(15, 28 * m_WrittenCount) });
                        SelectedIndex = m_WrittenCount;
                    }

                    m_DrawText = item.Attributes["text"].Value.TrimStart((char[])null);
                    // Pads the text to the inner width so every item covers the same number of
                    // cells.
                    m_DrawText = String.Format("{0,-" + (m_BlockWidth - 2) + "}", m_DrawText);

                    if (item.Attributes["disabled"] != null)
                    {
                        m_SolidBrush = new SolidBrush(Color.DimGray);
                    }

                    graphics.DrawString(m_DrawText, Font, m_SolidBrush, new Rectangle() { Location = new Point(9, -3 + 28 * m_WrittenCount) });

                    m_SolidBrush = new SolidBrush(m_TextColor);
                    // The border frame is drawn as a second string over the item text: a left bar,
                    // spaces, then either an arrow (sub-menu) or a space, and the right bar.
                    m_DrawText = String.Format("{0}{1}", Block.Vertical(1), Block.Space(m_BlockWidth - 3));
                    m_DrawText += item.Name == "root" ? Block.ArrowRight(1) + Block.Vertical(1) : Block.Space(1) + Block.Vertical(1);
                }
                graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

                m_WrittenCount++;
            }

            // Bottom border of the block
            m_SolidBrush = new SolidBrush(m_TextColor);
            m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + 28 * m_WrittenCount++) };
            m_DrawText = String.Format("{0}{1}{2}", Block.UpRight(1), Block.Horizontal(m_BlockWidth - 2), Block.UpLeft(1));
            // The bottom border is placed from m_BlockHeight rather than the running count, so it
            // stays on the last row even if the counts differ.
            this.DrawHorizontal(graphics, m_DrawText, 28 * (m_BlockHeight - 1), TCPanel.BoxDrawingType.Single);
            graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
        }

        /// <summary>
        /// This performs the layout whenever necessary.  Your code here.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            Font = DEFAULT_FONT;
            if (m_ParentControl != null)
            {
                Location = m_ParentControl.Location;
            }
        }

        /// <summary>
        /// Specialized paint method that should be used instead of the OnPaint override.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // Draw the base
            m_SolidBrush = new SolidBrush(m_BackgroundColorInactive);
            m_Rectangle = new Rectangle() { Size = new Size(this.Width, this.Height) };
            g.FillRectangle(m_SolidBrush, m_Rectangle);
        }

        /// <summary>
        /// This method performs drawing for items in a list view.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            // The row counter must restart at every paint, because DrawContents uses it as an
            // absolute row position.
            m_WrittenCount = 0;
            // When the document holds no selected='true' element, m_Selected becomes null and no
            // row is highlighted.
            m_Selected = m_Contents != null ? (XmlElement)m_Contents.SelectSingleNode("//*[@selected='true']") : null;

            // Pages of contents
            if(m_Contents != null)
            {
                this.DrawContents(graphics, m_Contents);
            }
        }
    }
}
