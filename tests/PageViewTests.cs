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
        public void NextPrevPagingStaysWithinThePages() {
            // 40 entries at 19 rows a page make 3 pages.
            TCPageView view = Focused(TCPageView.PageButtonType.NextPrevButton, 40);
            // The parts of the bottom row that only the "< Next >" or the "< Prev >" highlight covers.
            var next = new Rectangle(180, view.Height - 28, 105, 28);
            var prev = new Rectangle(60, view.Height - 28, 105, 28);

            // Pages 1, 2, 3, then back to 2: "< Next >" is focused while a next page exists.
            foreach (bool nextFocused in new[] { true, true, false, true }) {
                Bitmap page = Draw.Paint(view);
                Assert.True(Draw.Holds(page, new Rectangle(0, 0, 45, 28), view.TextColor));
                Assert.Equal(nextFocused, Draw.Holds(page, next, view.BackgroundColorActive));
                Assert.Equal(!nextFocused, Draw.Holds(page, prev, view.BackgroundColorActive));
                view.SwitchPage();
            }
        }
    }
}
