/*
 * Builds a five-row menu under a panel and checks its size, position and keyboard navigation. The
 * test paints after every move before it reads Selected, SelectedNode or SelectedIndex.
 */
using System.Drawing;
using System.Xml;
using Xunit;

namespace TerminalControls.Tests {
    public class ListViewTests {
        const string Menu =
            "<root>" +
            "<choices text='Start' selected='true'/>" +
            "<separator/>" +
            "<choices text='Load' disabled='true'/>" +
            "<root text='Options'><choices text='Sound'/></root>" +
            "<choices text='Quit'/>" +
            "</root>";

        [Fact]
        public void MenuIsSizedFromItsRowsAndNavigationSkipsSeparatorsAndDisabledRows() {
            var contents = new XmlDocument();
            contents.LoadXml(Menu);
            var parent = new TCPanel { Location = new Point(30, 56) };
            // This constructor places the menu at the parent's location, (30, 56).
            var menu = new TCListView(parent, contents);
            menu.PerformLayout();

            // "Options" (7) + 2 borders + 2 for the sub-menu arrow; 5 rows + 2 borders.
            Assert.Equal(new Size(165, 196), menu.Size);
            Assert.Equal(parent.Location, menu.Location);

            Draw.Paint(menu);
            Assert.Equal("Start", menu.Selected);
            // Moving up from the first selectable row leaves that row selected.
            menu.NavigateUp();
            Draw.Paint(menu);
            Assert.Equal("Start", menu.Selected);

            // One move down passes the separator and the disabled Load row and lands on the
            // sub-menu.
            menu.NavigateDown();
            Bitmap options = Draw.Paint(menu);
            Assert.Equal("Options", menu.Selected);
            Assert.Equal("root", menu.SelectedNode.Name);
            // SelectedIndex counts the top border as row 0, so Options is row 4: border, Start,
            // separator, Load, Options; the highlight is checked in that 28-pixel row and not in
            // Start's.
            Assert.Equal(4, menu.SelectedIndex);
            Assert.True(Draw.Holds(options, new Rectangle(140, 28 * 4, 10, 28), menu.BackgroundColorActive));
            Assert.False(Draw.Holds(options, new Rectangle(140, 28 * 1, 10, 28), menu.BackgroundColorActive));

            // Two more moves down end on Quit, the last row.
            menu.NavigateDown();
            Draw.Paint(menu);
            menu.NavigateDown();
            Draw.Paint(menu);
            Assert.Equal("Quit", menu.Selected);

            menu.NavigateUp();
            Draw.Paint(menu);
            menu.NavigateUp();
            Draw.Paint(menu);
            Assert.Equal("Start", menu.Selected);
            Assert.Equal(1, menu.SelectedIndex);
        }
    }
}
