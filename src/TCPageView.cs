using System;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using System.Collections.Generic;

namespace TerminalControls
{
    /// <summary>
    /// This class is based on the TCTextLabel class.
    /// It allows messages to be displayed in pages of certain sizes.
    /// </summary>
    public class TCPageView : TCUserControl
    {
        /// <summary>
        /// Page selection button type.
        /// </summary>
        public enum PageButtonType
        {
            /// <summary>
            /// A single button to move to the next page.
            /// </summary>
            SingleButton,
            /// <summary>
            /// Dual buttons to navigate back to the previous page or gto the next page.
            /// </summary>
            NextPrevButton
        }
        PageButtonType m_PageButtonType;
        string m_TitlePageFormat;
        string m_PageTextFormat;
        string m_SubInfoText;
        Dictionary<string, string> m_Contents;
        int m_PageCount;
        int m_CurrentPage;
        int m_WrittenCount;
        bool m_FocusedOnNext = true;

        /// <summary>
        /// Creates a new Page View.
        /// </summary>
        public TCPageView()
        {         
            BlockWidth = 23;
            BlockHeight = 21;
            BackgroundColorActive = Color.DarkBlue;
            BackgroundColorInactive = Color.MediumTurquoise;
            TextColor = Color.White;
            TextColorAlternate = Color.DarkBlue;
            SubInfoText = null;
            PageTextFormat = "<GoToPage:{0}>";
            PageButton = PageButtonType.SingleButton;
        }

        /// <summary>
        /// Gets or sets the page button type.
        /// </summary>
        public PageButtonType PageButton
        {
            get
            { 
                return m_PageButtonType;
            }
            set
            {
                m_PageButtonType = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets the title page format for pages of message.
        /// </summary>
        public String TitlePageFormat
        {
            get
            { 
                return m_TitlePageFormat;
            }
            set
            {
                m_TitlePageFormat = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Page text format for each page.
        /// </summary>
        public String PageTextFormat
        {
            get
            { 
                return m_PageTextFormat;
            }
            set
            {
                m_PageTextFormat = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Additional loose text that will appear at the end of the contents.
        /// </summary>
        public String SubInfoText
        {
            get
            { 
                return m_SubInfoText;
            }
            set
            {
                m_SubInfoText = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Sets the contents of the message.
        /// </summary>
        /// <param name="contents">Text to be displayed.</param>
        public void SetContents(Dictionary<string, string> contents)
        {
            m_Contents = contents;
            this.Refresh();
        }

        /// <summary>
        /// Gets the current contents.
        /// </summary>
        /// <returns>The contents in dictionary format.</returns>
        public Dictionary<string, string> GetContents()
        {
            return m_Contents;
        }

        /// <summary>
        /// Resets the page to the first page.
        /// </summary>
        public void ResetPage()
        {
            m_CurrentPage = 1;
            this.Refresh();
        }

        /// <summary>
        /// Moves to the next page.
        /// </summary>
        public void SwitchPage()
        {   
            switch (m_PageButtonType)
            {
                case PageButtonType.SingleButton:
                    // In single-button mode, paging wraps from the last page back to page 1.
                    m_CurrentPage = (m_CurrentPage == m_PageCount) ? 1 : m_CurrentPage + 1;
                    break;
                case PageButtonType.NextPrevButton:
                    // In two-button mode the page moves by one in the direction chosen at the last
                    // background paint, with no wrap.
                    m_CurrentPage += m_FocusedOnNext ? 1 : -1;
                    break;
            }

            this.Refresh();
        }

        /// <summary>
        /// Calculates the page count.
        /// </summary>
        void CalculatePage()
        {   
            switch (m_PageButtonType)
            {
                case PageButtonType.SingleButton:
                    // Each entry counts as two rows, key and value, plus one row for the title, or
                    // two when sub info text is shown.
                    m_PageCount = m_Contents != null ? m_Contents.Count * 2 : 0;
                    m_PageCount += !String.IsNullOrEmpty(m_SubInfoText) ? 2 : 1; // Two for histogram block borders.
                    break;
                case PageButtonType.NextPrevButton:
                    m_PageCount = m_Contents != null ? m_Contents.Count : 0;
                    break;
            }

            // Pages are computed over the inner rows, excluding the top and bottom border rows.
            // Example: 10 entries in single-button mode with no sub info give 21 rows; with
            // BlockHeight 21 that is ceil(21 / 19) = 2 pages.
            m_PageCount = (int)Math.Ceiling((double)m_PageCount / (m_BlockHeight - 2));
        }

        /// <summary>
        /// Draws the contents that should be displayed on a page.
        /// </summary>
        /// <param name="graphics">Graphics to draw to.</param>
        void DrawContents(Graphics graphics)
        {
            // Display the current contents in a dictionary format with alternating left/right colors in a block format
            int contentCount = 0;
            // The per-page row budget is measured in contentCount units, which grow by 2 per entry
            // in single-button mode and by 1 in two-button mode. It is the rows between the top and
            // bottom borders, less the title row in single-button mode.
            int itemsPerPage = m_BlockHeight - (m_PageButtonType == PageButtonType.SingleButton ? 3 : 2);

            foreach (KeyValuePair<string, string> kvPair in m_Contents)
            {
                string leftText = kvPair.Key;
                string rightText = kvPair.Value;

                // Only entries whose running offset falls in the current page's window are drawn.
                // Example: page 2 in single-button mode draws offsets 18 to 35.
                if (contentCount >= (m_CurrentPage - 1) * itemsPerPage && contentCount < m_CurrentPage * itemsPerPage)
                {
                    m_DrawText = leftText;
                    m_SolidBrush = new SolidBrush(m_TextColor);

                    switch (m_PageButtonType)
                    {
                        case PageButtonType.SingleButton:
                            // In single-button mode the key takes its own row above the value. In
                            // two-button mode the key shares a row with the value, which is
                            // shifted right by the key length plus one cell.
                            m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + 28 * m_WrittenCount++) };
                            break;
                        case PageButtonType.NextPrevButton:
                            m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + 28 * m_WrittenCount) };
                            break;
                    }

                    graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

                    m_DrawText = rightText;
                    m_SolidBrush = new SolidBrush(m_TextColorAlternate);

                    // A value is split on '\n', and each line takes its own row, so multi-line
                    // values use more rows than the page count assumes.
                    foreach (String text in m_DrawText.Split('\n'))
                    {
                        switch (m_PageButtonType)
                        {
                            case PageButtonType.SingleButton:
                                m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + 28 * m_WrittenCount++) };
                                break;
                            case PageButtonType.NextPrevButton:
                                m_Rectangle = new Rectangle() { Size = new Size(15 * rightText.Length, 28), Location = new Point(-6 + 15 * (leftText.Length + 1), -3 + 28 * m_WrittenCount++) };
                                break;
                        }
                        this.DrawHorizontal(graphics, text, 28 * (m_WrittenCount - 1), TCPanel.BoxDrawingType.Single);
                        graphics.DrawString(text, Font, m_SolidBrush, m_Rectangle.Location);
                    }

                    // One "page" only displays one message. Used for non Single button selection
                    if (m_CurrentPage * itemsPerPage == contentCount)
                    {
                        break;
                    }
                }

                contentCount += m_PageButtonType == PageButtonType.SingleButton ? 2 : 1;
            }
        }

        /// <summary>
        /// This performs the layout whenever necessary.  Your code here.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnLayout(LayoutEventArgs e)
        { 
            // When Text is null, Name is used, because it seeds the default title and page
            // formats.
            Text = Text ?? Name;
            Font = DEFAULT_FONT;
            Width = 15 * m_BlockWidth;
            Height = 28 * m_BlockHeight;
            // Every layout pass resets the view to page 1.
            m_CurrentPage = 1;
        }

        /// <summary>
        /// Specialized paint method that should be used instead of the OnPaint override.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            // The page count is recomputed on every background paint, so OnPaint and SwitchPage
            // use the count for the current contents and mode.
            CalculatePage();

            // Default fallback on title page format and page text format.
            m_TitlePageFormat = m_TitlePageFormat ?? Text + "{0}";
            m_PageTextFormat = m_PageTextFormat ?? Text + "{0}";

            // Draw the base
            m_SolidBrush = new SolidBrush(m_BackgroundColorInactive);
            m_Rectangle = new Rectangle() { Size = new Size(this.Width, this.Height) };
            graphics.FillRectangle(m_SolidBrush, m_Rectangle);

            // Draw background to table format (Space 2 = Padding)
            switch (m_PageButtonType)
            {
                case PageButtonType.SingleButton:
                    // Top block border
                    m_DrawText = String.Format(m_TitlePageFormat, m_CurrentPage);
                    // Counts leading whitespace so the highlight begins under the first visible
                    // character and spans only the trimmed text.
                    m_DrawTextStart = m_DrawText.Length - m_DrawText.TrimStart((char[])null).Length;
                    m_SolidBrush = new SolidBrush(Color.LightGray);
                    m_Rectangle = new Rectangle() { Size = new Size(15 * m_DrawText.Trim().Length, 28), Location = new Point(15 * m_DrawTextStart, 0) };
                    graphics.FillRectangle(m_SolidBrush, m_Rectangle);

                    if (m_HasFocus && m_PageCount > 1)
                    {   
                        // Bottom block border
                        m_DrawText = String.Format(m_PageTextFormat, (m_CurrentPage == m_PageCount) ? 1 : m_CurrentPage + 1);
                        m_DrawTextStart = m_DrawText.Length - m_DrawText.TrimStart((char[])null).Length;
                        m_SolidBrush = new SolidBrush(m_BackgroundColorActive);
                        m_Rectangle = new Rectangle() { Size = new Size(15 * m_DrawText.Trim().Length, 28), Location = new Point(15 * m_DrawTextStart, 28 * (m_BlockHeight - 1)) };
                        graphics.FillRectangle(m_SolidBrush, m_Rectangle);
                    }
                    break;
                case PageButtonType.NextPrevButton:
                    // Page number in the bottom block border
                    m_DrawText = String.Format(m_PageTextFormat, m_CurrentPage);
                    // Centres the page label in cells using integer division. Example: width 23
                    // with an 11-character label gives 11 - 5 = 6.
                    m_DrawTextStart = m_BlockWidth / 2 - m_DrawText.Length / 2; 
                    m_SolidBrush = new SolidBrush(Color.LightGray);
                    m_Rectangle = new Rectangle() { Size = new Size(15 * m_DrawText.Length, 28), Location = new Point(15 * m_DrawTextStart, 28 * (m_BlockHeight - 1)) };
                    graphics.FillRectangle(m_SolidBrush, m_Rectangle);

                    if (m_HasFocus && m_PageCount > 1)
                    {   
                        // Bottom block border (NEXT/PREV)
                        m_SolidBrush = new SolidBrush(m_BackgroundColorActive);

                        // Set during painting, this flag decides the direction of the next
                        // SwitchPage call in two-button mode: next on page 1, previous on the last
                        // page, and on a page between them the direction of the last switch stays.
                        m_FocusedOnNext = m_CurrentPage == 1 || (m_CurrentPage < m_PageCount && m_FocusedOnNext);

                        if (m_FocusedOnNext)
                        {
                            m_DrawText = "< Next >";
                            m_Rectangle = new Rectangle() { Size = new Size(15 * m_DrawText.Length, 28), Location = new Point(15 * (m_BlockWidth - m_DrawText.Length - 4), 28 * (m_BlockHeight - 1)) };
                            graphics.FillRectangle(m_SolidBrush, m_Rectangle);
                        }
                        else
                        {
                            m_DrawText = "< Prev >";
                            m_Rectangle = new Rectangle() { Size = new Size(15 * m_DrawText.Length, 28), Location = new Point(60, 28 * (m_BlockHeight - 1)) };
                            graphics.FillRectangle(m_SolidBrush, m_Rectangle);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// This method performs drawing for all labels.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;

            switch (m_PageButtonType)
            {
                case PageButtonType.SingleButton:
                    // Draw text of the page count number
                    m_DrawText = String.Format(m_TitlePageFormat, m_CurrentPage);
                    m_SolidBrush = new SolidBrush(Color.Black);
                    m_Rectangle = new Rectangle() { Location = new Point(-6, -3) };
                    graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

                    if (m_PageCount > 1)
                    {
                        // Draw text of the page selection text
                        m_DrawText = String.Format(m_PageTextFormat, (m_CurrentPage == m_PageCount) ? 1 : m_CurrentPage + 1);
                        m_SolidBrush = new SolidBrush(Color.White);
                        m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + 28 * (m_BlockHeight - 1)) };
                        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
                    }

                    // In single-button mode, content starts below the title row. In two-button
                    // mode it starts at row 0, because the title is drawn on the bottom border.
                    m_WrittenCount = 1;
                    break;
                case PageButtonType.NextPrevButton:
                    // Draw text of the page count number
                    m_DrawText = String.Format(m_PageTextFormat, m_CurrentPage);
                    m_DrawTextStart = m_BlockWidth / 2 - m_DrawText.Length / 2;
                    m_SolidBrush = new SolidBrush(Color.Black);
                    m_Rectangle = new Rectangle() { Location = new Point(-6 + 15 * m_DrawTextStart, -3 + 28 * (m_BlockHeight - 1)) };
                    graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);

                    if (m_CurrentPage < m_PageCount)
                    {
                        // Draw text for next page
                        m_DrawText = "< Next >";
                        m_SolidBrush = new SolidBrush(Color.White);
                        m_Rectangle = new Rectangle() { Location = new Point(-6 + 15 * (m_BlockWidth - m_DrawText.Length - 4), -3 + 28 * (m_BlockHeight - 1)) };
                        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
                    }

                    if (m_CurrentPage > 1)
                    {
                        // Draw text for previous page
                        m_DrawText = "< Prev >";
                        m_SolidBrush = new SolidBrush(Color.White);
                        m_Rectangle = new Rectangle() { Size = new Size(15 * m_DrawText.Length, 28), Location = new Point(54, -3 + 28 * (m_BlockHeight - 1)) };
                        graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
                    }

                    m_WrittenCount = 0;
                    break;
            }
            
            // Write the sub information after drawing the contents
            if(!String.IsNullOrEmpty(m_SubInfoText))
            {
                m_DrawText = m_SubInfoText;
                m_SolidBrush = new SolidBrush(Color.White);
                // Sub info takes one row before the entries, which matches the extra row counted
                // in CalculatePage.
                m_Rectangle = new Rectangle() { Location = new Point(-6, -3 + 28 * m_WrittenCount++) };
                graphics.DrawString(m_DrawText, Font, m_SolidBrush, m_Rectangle.Location);
            }

            // Create block contents
            if (m_Contents != null)
            {
                DrawContents(graphics);
            }
        }
    }
}
