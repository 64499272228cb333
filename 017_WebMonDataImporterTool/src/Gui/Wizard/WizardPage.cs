/*
 * One page of the Wizard. CloseFromNext lets the page choose the next one (PageEventArgs.Page) when
 * Next is pressed; ShowFromNext follows once the page is shown by Next.
 */
using System;
using System.Windows.Forms;

namespace WebMonDataImporterTool.Gui.Wizard
{
    public delegate void PageEventHandler(object sender, PageEventArgs e);

    public class PageEventArgs : EventArgs
    {
        public PageEventArgs(WizardPage page)
        {
            Page = page;
        }

        public WizardPage Page { get; set; }
    }

    public class WizardPage : Panel
    {
        public bool IsFinishPage { get; set; }

        public event PageEventHandler CloseFromNext;
        public event EventHandler ShowFromNext;

        internal void OnCloseFromNext(PageEventArgs e)
        {
            CloseFromNext?.Invoke(this, e);
        }

        internal void OnShowFromNext(Wizard wizard)
        {
            ShowFromNext?.Invoke(wizard, EventArgs.Empty);
        }
    }
}
