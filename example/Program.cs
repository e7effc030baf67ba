/*
 * Builds one black window holding a sample of every terminal-style control, then runs it. Each
 * control gets a fixed pixel location and small contents. The data views are filled from inline
 * XML parsed by the Xml helper, and the panel from string dictionaries. The list view takes its
 * contents and position in its constructor, and the others take theirs through initializers. All
 * are added to the form in one AddRange, and then Application.Run shows the form and blocks until
 * it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace TerminalControls.Example {
    /// <summary>
    /// Shows one form holding one of each control, with small sample contents.
    /// </summary>
    static class Program {
        /// <summary>
        /// Parses the markup into a new document; malformed markup makes LoadXml throw
        /// XmlException, so a typo in any sample below stops Main before the form appears.
        /// </summary>
        static XmlDocument Xml(string text) {
            var document = new XmlDocument();
            document.LoadXml(text);
            return document;
        }

        /// <summary>
        /// Windows Forms needs the UI thread in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main() {
            var form = new Form { Text = "TerminalControls example", ClientSize = new Size(1260, 812), BackColor = Color.Black };

            var panel = new TCPanel { Text = "Panel", SplitIndex = 8, Location = new Point(15, 14) };
            panel.SetShortcutKeys(new Dictionary<string, string> { { "F1", "Help" }, { "F10", "Quit" } });

            var pageView = new TCPageView { TitlePageFormat = "Messages, page {0}", Location = new Point(435, 14) };
            pageView.SetContents(new Dictionary<string, string> {
                { "Status", "All systems ready" },
                { "Log", "Started\nLoaded the menu" }
            });

            var tableView = new TCTableView { BlockWidth = 30, BlockHeight = 5, Location = new Point(795, 14) };
            // In the columns element each attribute pairs a header text with a width after the
            // comma; each rows element gives its cell under the same attribute name, plus optional
            // selected and textColor.
            tableView.SetTableContents(Xml(
                "<table><columns name='Name,-10' score='Score,6'/>" +
                "<rows name='Alice' score='120' selected='true'/>" +
                "<rows name='Bob' score='95' textColor='Yellow'/></table>"));

            var treeView = new TCTreeView { BlockWidth = 30, BlockHeight = 8, Location = new Point(795, 168) };
            treeView.SetTreeContents(Xml(
                "<node text='Project' collapsed='false'>" +
                "<node text='docs' collapsed='false'><node text='readme'/></node>" +
                "<node text='src' collapsed='true'><node text='main'/></node>" +
                "<node text='build' selected='true'/></node>"));

            // The nested root element is a sub-menu titled Options, and the empty separator
            // element makes a row that navigation skips.
            var listView = new TCListView(Xml(
                "<root><choices text='New game' selected='true'/>" +
                "<choices text='Load game' disabled='true'/>" +
                "<separator/>" +
                "<root text='Options'><choices text='Sound'/><choices text='Video'/></root>" +
                "<choices text='Quit'/></root>"), new Point(15, 574));

            // The text area's string is verbatim, so \n stays a backslash and an n, the two
            // characters the text area breaks lines at.
            form.Controls.AddRange(new Control[] {
                panel,
                new TCLabel { Text = "Label", Location = new Point(15, 308) },
                new TCTextBox { Text = "Input", Location = new Point(105, 308) },
                new TCCheckBox { Text = "Check", IsChecked = true, Location = new Point(270, 308) },
                new TCComboBox { Text = "Choice", Location = new Point(15, 350) },
                new TCButton { Text = "OK", IsEnabled = true, Location = new Point(225, 350) },
                new TCTextArea {
                    Text = @"Text areas wrap long lines at the last space that fits.\nA backslash and n break a line.",
                    BlockWidth = 26, BlockHeight = 4, Location = new Point(15, 448)
                },
                listView, pageView, tableView, treeView
            });

            Application.Run(form);
        }
    }
}
