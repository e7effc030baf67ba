/*
 * Renders an XmlDocument of nested node elements as an indented tree with box-drawing connectors,
 * [+]/[-] markers and a highlighted selected node. OnPaint resets the row counter and walks the
 * document. For each node, DrawNodeText builds the connector-prefixed line and stores the node's
 * text, colour, selected and collapsed attributes in fields, which DrawNode then reads to draw
 * that row. DrawNodeText must therefore run right before DrawNode for the same node.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace TerminalControls
{
  public class TCTreeView : TCUserControl
  {
    private XmlDocument treeContents;
    private int rowCount;
    /// <summary>
    /// Keeps its last value when a paint draws no selected node, since only DrawNode sets it.
    /// </summary>
    private int selectedRowIndex;
    private string nodeText;
    private Color nodeTextColor;
    private string nodeSelected;
    private string nodeCollapsed;
    private XmlAttribute nodeAttribute;

    public TCTreeView()
    {
      this.BlockWidth = 53;
      this.BlockHeight = 21;
      this.BackgroundColorActive = Color.DarkBlue;
      this.BackgroundColorInactive = Color.MediumTurquoise;
      this.TextColor = Color.White;
      this.TextColorAlternate = Color.Cyan;
    }

    public void SetTreeContents(XmlDocument treeContents)
    {
      this.treeContents = treeContents;
      Refresh();
    }

    public XmlDocument GetTreeContents()
    {
      return treeContents;
    }

    public int SelectedRowIndex
    {
      get { return selectedRowIndex; }
    }

    /// <summary>
    /// The nodeText parameter is the full line with connectors, while this.nodeText is the node's
    /// own text. The highlight spans only the latter, placed by its index in the line; for example,
    /// an index of 3 puts it at x 45.
    /// </summary>
    private void DrawNode(Graphics graphics, XmlNode node, string nodeText, int rowCount)
    {
      if (nodeSelected == "true")
      {
        m_SolidBrush = new SolidBrush(m_BackgroundColorActive);
        m_Rectangle = new Rectangle
        {
          Size = new Size(15 * this.nodeText.Length, 28),
          Location = new Point(15 * nodeText.IndexOf(this.nodeText), 28 * rowCount)
        };
        graphics.FillRectangle(m_SolidBrush, m_Rectangle);
        selectedRowIndex = rowCount;
      }

      m_SolidBrush = new SolidBrush(nodeTextColor);
      m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + (28 * rowCount)) };
      // With a custom colour, the connector prefix is drawn white and the rest in the node colour,
      // padded with spaces so both strings line up.
      if (nodeTextColor != Color.White)
      {
        var nodeTextIndex = nodeText.IndexOf(this.nodeText);
        using (var prefixBrush = new SolidBrush(Color.White))
          graphics.DrawString(nodeText.Substring(0, nodeTextIndex), Font, prefixBrush, m_Rectangle.Location);
        graphics.DrawString(Block.Space(nodeTextIndex) + nodeText.Substring(nodeTextIndex), Font, m_SolidBrush, m_Rectangle.Location);
      }
      else
      {
        graphics.DrawString(nodeText, Font, m_SolidBrush, m_Rectangle.Location);
      }

      m_SolidBrush = new SolidBrush(Color.White);
      DrawHorizontal(graphics, nodeText, 28 * rowCount, TCPanel.BoxDrawingType.Single);
    }

    public string DrawNodeText(XmlNode node)
    {
      nodeText = (nodeAttribute = node.Attributes["text"]) != null ? nodeAttribute.Value : null;
      nodeTextColor = (nodeAttribute = node.Attributes["textColor"]) != null ?
        Color.FromName(nodeAttribute.Value) : this.m_TextColor;
      nodeSelected = (nodeAttribute = node.Attributes["selected"]) != null ? nodeAttribute.Value : null;
      nodeCollapsed = (nodeAttribute = node.Attributes["collapsed"]) != null ? nodeAttribute.Value : null;

      // Marker: a plain horizontal piece when there is no collapsed attribute, [+] when collapsed
      // is "true", and [-] for any other value.
      m_DrawText = Block.Space(1) + nodeText;
      m_DrawText = nodeCollapsed == null ?
        Block.Horizontal(1) + m_DrawText : nodeCollapsed == "true" ?
          "[+]" + m_DrawText : "[-]" + m_DrawText;

      var parent = node.ParentNode;
      var nextSibling = node.NextSibling;
      // The document element's line gets no connector.
      if (parent.NodeType == XmlNodeType.Document)
      {
        return m_DrawText;
      }

      // For a child of the root with later siblings, the line grows as marker and text, then a
      // horizontal piece, then a VerticalRight tee (UpRight for a last child), then two spaces.
      // The loop below stops at once because the parent is the document element, and Substring(1)
      // drops one leading space.
      m_DrawText = Block.Horizontal(1) + m_DrawText;
      m_DrawText = nextSibling == null ? Block.UpRight(1) + m_DrawText : Block.VerticalRight(1) + m_DrawText;
      m_DrawText = Block.Space(2) + m_DrawText;
      // Each ancestor below the document element adds one 3-cell indent column: a vertical piece
      // if that ancestor has a later sibling, so its branch line continues, otherwise blanks.
      while (parent.ParentNode.NodeType != XmlNodeType.Document)
      {
        nextSibling = parent.NextSibling;
        m_DrawText = nextSibling == null ?
          Block.Space(3) + m_DrawText : Block.Space(2) + Block.Vertical(1) + m_DrawText;
        parent = parent.ParentNode;
      }

      return m_DrawText.Substring(1);
    }

    private void ParseNodes(Graphics graphics, XmlDocument treeContents)
    {
      // Starts at the first node element in document order.
      var node = treeContents.SelectSingleNode("//node");

      while (node != null)
      {
        m_DrawText = DrawNodeText(node);
        DrawNode(graphics, node, m_DrawText, rowCount++);

        // Collapsed nodes, leaves and expanded nodes with no children move on to a sibling. Any
        // other node is drawn as expanded and descends into the first child.
        nodeCollapsed = (nodeAttribute = node.Attributes["collapsed"]) != null ? nodeAttribute.Value : null;
        if (nodeCollapsed == null || nodeCollapsed == "true" || node.FirstChild == null)
        {
          // A top-level node that is not descended into ends the walk.
          if (node.ParentNode.NodeType == XmlNodeType.Document)
          {
            break;
          }

          // Tries the next sibling of the node, then of its parent, then of its grandparent; if
          // none exists, the walk stops.
          if (node.NextSibling != null)
          {
            node = node.NextSibling;
          }
          else if (node.ParentNode.NextSibling != null)
          {
            node = node.ParentNode.NextSibling;
          }
          else if (node.ParentNode.ParentNode.NextSibling != null)
          {
            node = node.ParentNode.ParentNode.NextSibling;
          }
          else
          {
            node = null;
          }
        }
        else
        {
          node = node.FirstChild;
        }
      }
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
      m_Rectangle = new Rectangle { Size = new Size(this.Width, this.Height) };
      graphics.FillRectangle(m_SolidBrush, m_Rectangle);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      var graphics = e.Graphics;
      if (treeContents == null)
      {
        return;
      }

      // Reset on each paint so rows are numbered from the top each time.
      rowCount = 0;
      ParseNodes(graphics, treeContents);
    }
  }
}
