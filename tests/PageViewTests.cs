using System.Drawing;
using System.Linq;
using Xunit;

namespace TerminalControls.Tests {
    public class PageViewTests {
        static TCPageView Focused(TCPageView.PageButtonType pageButton, int entries) {
            var view = new TCPageView { PageButton = pageButton, HasFocus = true };
            view.SetContents(Enumerable.Range(0, entries).ToDictionary(i => "k" + i, i => "v" + i));
            view.PerformLayout();
            return view;
        }

        [Fact]
        public void SingleButtonPagingWrapsToTheFirstPageAndResets() {
            // 10 entries take 21 rows, 2 pages: page 1 holds entries 0 to 8, page 2 entry 9 alone.
            TCPageView view = Focused(TCPageView.PageButtonType.SingleButton, 10);
            // The key row of entry 2, on the first page only.
            var thirdKey = new Rectangle(0, 28 * 5, 45, 28);

            Bitmap first = Draw.Paint(view);
            Assert.True(Draw.Holds(first, thirdKey, view.TextColor));
            // The go-to-page label is highlighted while focused.
            Assert.True(Draw.Holds(first, new Rectangle(0, view.Height - 28, 100, 28), view.BackgroundColorActive));

            view.SwitchPage();
            Assert.False(Draw.Holds(Draw.Paint(view), thirdKey, view.TextColor));
            view.SwitchPage();
            Assert.True(Draw.Holds(Draw.Paint(view), thirdKey, view.TextColor));

            view.SwitchPage();
            Draw.Paint(view);
            view.ResetPage();
            Assert.True(Draw.Holds(Draw.Paint(view), thirdKey, view.TextColor));
        }

        [Fact]
        public void SingleButtonPagesHoldWhatTheBlockHeightFits() {
            // 11 rows leave 8 for 4 entries a page: 10 entries make 3 pages.
            TCPageView view = Focused(TCPageView.PageButtonType.SingleButton, 10);
            view.BlockHeight = 11;
            view.PerformLayout();
            // The key rows of entry 4: row 9 on page 1 if it were drawn there, row 1 on page 2.
            Assert.False(Draw.Holds(Draw.Paint(view), new Rectangle(0, 28 * 9, 45, 28), view.TextColor));
            view.SwitchPage();
            Assert.True(Draw.Holds(Draw.Paint(view), new Rectangle(0, 28, 45, 28), view.TextColor));
        }

        [Fact]
        public void NextPrevPagingWalksForwardToTheLastPageAndBackToTheFirst() {
            // 40 entries at 19 rows a page make 3 pages.
            TCPageView view = Focused(TCPageView.PageButtonType.NextPrevButton, 40);
            // The parts of the bottom row that only the "< Next >" or the "< Prev >" highlight covers.
            var next = new Rectangle(180, view.Height - 28, 105, 28);
            var prev = new Rectangle(60, view.Height - 28, 105, 28);

            // Pages 1, 2, 3, 2, 1: "< Next >" is focused on the way forward, "< Prev >" on the way back.
            foreach (bool nextFocused in new[] { true, true, false, false, true }) {
                Bitmap page = Draw.Paint(view);
                Assert.True(Draw.Holds(page, new Rectangle(0, 0, 45, 28), view.TextColor));
                Assert.Equal(nextFocused, Draw.Holds(page, next, view.BackgroundColorActive));
                Assert.Equal(!nextFocused, Draw.Holds(page, prev, view.BackgroundColorActive));
                view.SwitchPage();
            }
        }
    }
}
