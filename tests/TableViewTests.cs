/*
 * Builds a two-row table in the narrow test font and checks row highlighting, row colour and
 * column cutting.
 */
using System.Drawing;
using System.Xml;
using Xunit;

namespace TerminalControls.Tests {
    public class TableViewTests {
        static TCTableView Table(string name) {
            var contents = new XmlDocument();
            // The Name column takes six characters, as the cut test shows; the first row is yellow
            // and the second is selected.
            contents.LoadXml(
                "<table><columns name='Name,-6' score='Score,5'/>" +
                "<rows name='" + name + "' score='10' textColor='Yellow'/>" +
                "<rows name='Bravo' score='20' selected='true'/></table>");
            var table = new TCTableView();
            table.SetTableContents(contents);
            table.DEFAULT_FONT = Draw.Narrow;
            table.PerformLayout();
            return table;
        }

        [Fact]
        public void SelectedRowIsHighlightedOnlyWhileFocused() {
            TCTableView table = Table("Alpha");
            // The selected row's far end, right of every column.
            var selectedRow = new Rectangle(600, 28 * 2, 100, 28);

            // Row 0 is the header, so the first data row is at y 28 and the selected Bravo row at
            // y 56.
            Bitmap idle = Draw.Paint(table);
            Assert.False(Draw.Holds(idle, selectedRow, table.BackgroundColorActive));
            Assert.True(Draw.Holds(idle, new Rectangle(0, 28, 100, 28), Color.Yellow));
            table.HasFocus = true;
            Assert.True(Draw.Holds(Draw.Paint(table), selectedRow, table.BackgroundColorActive));
        }

        [Fact]
        public void ColumnTextIsCutToItsWidth() {
            // A name longer than six characters must paint exactly like its first six.
            Draw.Equal(Draw.Paint(Table("Alphab")), Draw.Paint(Table("Alphabetical")));
        }
    }
}
