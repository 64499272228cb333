/*
 * The wizard frame: shows one of its Pages at a time above a row of Back, Next and Cancel buttons.
 * Next asks the shown page where to go (its CloseFromNext may pick another page or keep this one),
 * then shows that page and raises its ShowFromNext; Back shows the page before it in Pages. On the
 * last page Next reads Finish and closes the form; Cancel raises CloseFromCancel and closes the form
 * unless a handler cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace WebMonDataImporterTool.Gui.Wizard
{
    public class Wizard : UserControl
    {
        public Button btnBack;
        public Button btnNext;
        private Button btnCancel;
        private Panel pnlButtons;
        private WizardPage activePage;

        public Wizard()
        {
            btnBack = new Button { Text = "< Back", Size = new System.Drawing.Size(80, 24) };
            btnNext = new Button { Text = "Next >", Size = new System.Drawing.Size(80, 24) };
            btnCancel = new Button { Text = "Cancel", Size = new System.Drawing.Size(80, 24) };
            pnlButtons = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            pnlButtons.Controls.AddRange(new Control[] { btnBack, btnNext, btnCancel });
            pnlButtons.Resize += (s, e) =>
            {
                btnCancel.Location = new System.Drawing.Point(pnlButtons.Width - 92, 10);
                btnNext.Location = new System.Drawing.Point(pnlButtons.Width - 184, 10);
                btnBack.Location = new System.Drawing.Point(pnlButtons.Width - 266, 10);
            };
            btnBack.Click += (s, e) => Back();
            btnNext.Click += (s, e) => Next();
            btnCancel.Click += (s, e) => Cancel();
            Controls.Add(pnlButtons);
        }

        public List<WizardPage> Pages { get; } = new List<WizardPage>();

        public event CancelEventHandler CloseFromCancel;

        public bool CancelEnabled
        {
            get { return btnCancel.Enabled; }
            set { btnCancel.Enabled = value; }
        }

        public void SetNavigationEnabledState(bool state)
        {
            btnBack.Enabled = state && Pages.IndexOf(activePage) > 0;
            btnNext.Enabled = state;
            btnCancel.Enabled = state;
        }

        public void Next()
        {
            int index = Pages.IndexOf(activePage);
            if (activePage.IsFinishPage || index == Pages.Count - 1)
            {
                FindForm().Close();
                return;
            }

            var e = new PageEventArgs(Pages[index + 1]);
            activePage.OnCloseFromNext(e);
            if (e.Page != activePage)
            {
                ActivatePage(e.Page);
                e.Page.OnShowFromNext(this);
            }
        }

        public void Back()
        {
            int index = Pages.IndexOf(activePage);
            if (index > 0)
            {
                ActivatePage(Pages[index - 1]);
            }
        }

        private void Cancel()
        {
            var e = new CancelEventArgs();
            CloseFromCancel?.Invoke(this, e);
            if (!e.Cancel)
            {
                FindForm().Close();
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is WizardPage)
            {
                e.Control.Dock = DockStyle.Fill;
                e.Control.Visible = false;
                pnlButtons.SendToBack();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (activePage == null && Pages.Count > 0)
            {
                ActivatePage(Pages[0]);
            }
        }

        private void ActivatePage(WizardPage page)
        {
            if (activePage != null)
            {
                activePage.Visible = false;
            }
            activePage = page;
            page.Visible = true;
            page.BringToFront();
            bool finish = page.IsFinishPage || Pages.IndexOf(page) == Pages.Count - 1;
            btnNext.Text = finish ? "Finish" : "Next >";
            btnBack.Enabled = Pages.IndexOf(page) > 0;
            btnNext.Enabled = true;
            // Moves the focus into the page, which raises its Enter event.
            page.SelectNextControl(page, true, true, true, true);
        }
    }
}
