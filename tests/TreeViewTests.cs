/*
 * Checks the text DrawNodeText builds for each node, and the visible row index of the selected
 * node once the tree is laid out and painted. Children of a collapsed node are left out of the row
 * count.
 */
using System.Threading;
using System.Xml;
using Xunit;

namespace TerminalControls.Tests {
    public class TreeViewTests {
        [Fact]
        public void NodesGetTheirConnectorsAndTheSelectedRowIsFound() {
            var contents = new XmlDocument();
            contents.LoadXml(
                "<node text='Root' collapsed='false'>" +
                "<node text='A' collapsed='false'><node text='A1'/></node>" +
                "<node text='B' collapsed='true'><node text='B1'/></node>" +
                "<node text='C' selected='true'/>" +
                "</node>");
            var tree = new TCTreeView();
            XmlNode root = contents.DocumentElement;

            // A node with children shows [-] when expanded and [+] when collapsed; a node followed
            // by a sibling gets ├─, the last one gets └──, and a child of a non-last node is
            // indented under │.
            Assert.Equal("[-] Root", tree.DrawNodeText(root));
            Assert.Equal(" ├─[-] A", tree.DrawNodeText(root.ChildNodes[0]));
            Assert.Equal(" │  └── A1", tree.DrawNodeText(root.ChildNodes[0].FirstChild));
            Assert.Equal(" ├─[+] B", tree.DrawNodeText(root.ChildNodes[1]));
            Assert.Equal(" └── C", tree.DrawNodeText(root.ChildNodes[2]));

            // Rows: Root, A, A1, B (collapsed, B1 hidden), C.
            tree.SetTreeContents(contents);
            tree.PerformLayout();
            Draw.Paint(tree);
            Assert.Equal(4, tree.SelectedRowIndex);
        }

        [Fact]
        public void EveryNodeDrawnAsExpandedIsWalkedIntoOrPassed() {
            var contents = new XmlDocument();
            contents.LoadXml(
                "<node text='Root' collapsed='false'>" +
                "<node text='A' collapsed='True'><node text='A1'/></node>" +
                "<node text='B' collapsed='false'/>" +
                "<node text='C' selected='true'/>" +
                "</node>");
            var tree = new TCTreeView();
            // collapsed='True' with a capital T is still drawn expanded, so A1 counts as a row.
            Assert.Equal(" ├─[-] A", tree.DrawNodeText(contents.DocumentElement.FirstChild));

            // Rows: Root, A and its child A1, B with no children, C.
            tree.SetTreeContents(contents);
            tree.PerformLayout();
            // Painting runs on a background thread bounded by a ten-second Join, so a walk that
            // never ends fails the assertion instead of hanging the run, and the stuck thread does
            // not keep the process alive.
            var paint = new Thread(() => Draw.Paint(tree)) { IsBackground = true };
            paint.Start();
            Assert.True(paint.Join(10000), "the walk ends");
            Assert.Equal(4, tree.SelectedRowIndex);
        }
    }
}
