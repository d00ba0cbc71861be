/*
 * Steps through its own Pages list, using currentPageIndex as the position: index 0 shows this
 * control itself, and later indexes show the stored page's control. When there is at most one
 * page, both navigation methods return null without moving. Otherwise they clamp the index at
 * either end.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace AlriTia.Windows.GettingStarted
{
	[ToolboxItem(false)]
	public class WizardMultiPageControl : WizardPageControl
	{
        private int currentPageIndex = 0;

        public override Control Control
        {
            get
            {
                return (currentPageIndex == 0)? this : Pages[currentPageIndex].Control;
            }
        }

        public override bool HasMorePages
        {
            get
            {
                return Pages.Count > 1;
            }
        }

        public override IWizardPage GetNextPage()
        {
            if (false == HasMorePages) return null;
            currentPageIndex++;
            // Past the end, the index is put back. For example, with 3 pages at index 2, a further
            // call moves to 3, resets to 2 and returns null.
            if (Pages.Count <= currentPageIndex) {
                currentPageIndex = Pages.Count - 1;
                return null;
            }
            return Pages[currentPageIndex];
        }

        public override IWizardPage GetPrevPage()
        {
            if (false == HasMorePages) return null;
            currentPageIndex--;
            if (0 > currentPageIndex) {
                currentPageIndex = 0;
                return null;
            }
            return Pages[currentPageIndex];
        }
    }
}
