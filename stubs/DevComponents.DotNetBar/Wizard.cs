// Stand-in for the DotNetBar Wizard control (commercial, served by no registry): shows one
// WizardPage at a time under a header with its title and description, with Back, Next, Finish,
// Cancel and Help buttons that follow each page's eWizardButtonState settings.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Wizard hosts the pages added through WizardPages: each page is hidden and added to its
    /// controls, and the first page added is shown at once. The buttons, NavigateNext, NavigateBack
    /// and SelectedPage all change pages through ChangePage. ChangePage ignores null, the current
    /// page and foreign pages, and lets WizardPageChanging cancel the move. It then shows the page
    /// and raises WizardPageChanged, and raises AfterPageDisplayed only if no handler has moved on.
    /// Auto button states follow position: Back after the first page, Next before the last, Finish
    /// on the last. A page's button setter calls Refresh, which recomputes its wizard's buttons.
    /// </summary>
    public enum eWizardButtonState { Auto, True, False }

    public enum eWizardPageChangeSource { Code, BackButton, NextButton }

    public class WizardPageChangeEventArgs : EventArgs
    {
        public WizardPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource pageChangeSource)
        {
            NewPage = newPage;
            OldPage = oldPage;
            PageChangeSource = pageChangeSource;
        }

        public WizardPage NewPage { get; }
        public WizardPage OldPage { get; }
        public eWizardPageChangeSource PageChangeSource { get; }
    }

    public class WizardCancelPageChangeEventArgs : WizardPageChangeEventArgs
    {
        public WizardCancelPageChangeEventArgs(WizardPage newPage, WizardPage oldPage, eWizardPageChangeSource pageChangeSource)
            : base(newPage, oldPage, pageChangeSource) { }

        public bool Cancel { get; set; }
    }

    public delegate void WizardPageChangeEventHandler(object sender, WizardPageChangeEventArgs e);

    public delegate void WizardCancelPageChangeEventHandler(object sender, WizardCancelPageChangeEventArgs e);

    public class WizardPage : Panel
    {
        private eWizardButtonState backButtonEnabled, backButtonVisible, nextButtonEnabled, nextButtonVisible,
            finishButtonEnabled, cancelButtonEnabled, helpButtonEnabled, helpButtonVisible;

        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public string FormCaption { get; set; }
        public string PageTitle { get; set; }
        public string PageDescription { get; set; }
        /// <summary>An exterior page (false) fills the wizard above the buttons, with no header.</summary>
        public bool InteriorPage { get; set; } = true;
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        public eWizardButtonState BackButtonEnabled { get { return backButtonEnabled; } set { backButtonEnabled = value; Refresh(); } }
        public eWizardButtonState BackButtonVisible { get { return backButtonVisible; } set { backButtonVisible = value; Refresh(); } }
        public eWizardButtonState NextButtonEnabled { get { return nextButtonEnabled; } set { nextButtonEnabled = value; Refresh(); } }
        public eWizardButtonState NextButtonVisible { get { return nextButtonVisible; } set { nextButtonVisible = value; Refresh(); } }
        public eWizardButtonState FinishButtonEnabled { get { return finishButtonEnabled; } set { finishButtonEnabled = value; Refresh(); } }
        public eWizardButtonState CancelButtonEnabled { get { return cancelButtonEnabled; } set { cancelButtonEnabled = value; Refresh(); } }
        public eWizardButtonState HelpButtonEnabled { get { return helpButtonEnabled; } set { helpButtonEnabled = value; Refresh(); } }
        public eWizardButtonState HelpButtonVisible { get { return helpButtonVisible; } set { helpButtonVisible = value; Refresh(); } }

        public event WizardPageChangeEventHandler AfterPageDisplayed;
        public event CancelEventHandler NextButtonClick;
        public event CancelEventHandler FinishButtonClick;
        public event CancelEventHandler CancelButtonClick;
        public event CancelEventHandler HelpButtonClick;

        internal void RaiseAfterPageDisplayed(WizardPageChangeEventArgs e) { AfterPageDisplayed?.Invoke(this, e); }
        internal void RaiseNextButtonClick(CancelEventArgs e) { NextButtonClick?.Invoke(this, e); }
        internal void RaiseFinishButtonClick(CancelEventArgs e) { FinishButtonClick?.Invoke(this, e); }
        internal void RaiseCancelButtonClick(CancelEventArgs e) { CancelButtonClick?.Invoke(this, e); }
        internal void RaiseHelpButtonClick(CancelEventArgs e) { HelpButtonClick?.Invoke(this, e); }

        /// <summary>A button setting changed: the wizard showing this page updates its buttons.</summary>
        public override void Refresh()
        {
            (Parent as Wizard)?.UpdateButtons();
            base.Refresh();
        }
    }

    public class Wizard : UserControl
    {
        private const int HeaderHeight = 60;
        private const int FooterHeight = 46;
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = HeaderHeight, BackColor = Color.White };
        private readonly Label title = new Label { AutoSize = true, Location = new Point(12, 10) };
        private readonly Label description = new Label { AutoSize = true };
        private readonly Panel footer = new Panel { Dock = DockStyle.Bottom, Height = FooterHeight };
        private readonly Button backButton = new Button { Text = "< Back", Name = "buttonBack" };
        private readonly Button nextButton = new Button { Text = "Next >", Name = "buttonNext" };
        private readonly Button finishButton = new Button { Text = "Finish", Name = "buttonFinish" };
        private readonly Button cancelButton = new Button { Text = "Cancel", Name = "buttonCancel" };
        private readonly Button helpButton = new Button { Text = "Help", Name = "buttonHelp" };
        private WizardPage selectedPage;

        public Wizard()
        {
            WizardPages = new WizardPageCollection(this);
            header.Controls.Add(title);
            header.Controls.Add(description);
            footer.Controls.AddRange(new Control[] { helpButton, backButton, nextButton, finishButton, cancelButton });
            Controls.Add(header);
            Controls.Add(footer);
            backButton.Click += (s, e) => NavigateBack();
            nextButton.Click += (s, e) => NavigateNext();
            finishButton.Click += (s, e) => selectedPage?.RaiseFinishButtonClick(new CancelEventArgs());
            cancelButton.Click += (s, e) => OnCancelButtonClick();
            helpButton.Click += (s, e) => OnHelpButtonClick();
        }

        public WizardPageCollection WizardPages { get; }
        public string CancelButtonText { get { return cancelButton.Text; } set { cancelButton.Text = value; } }
        public int FinishButtonTabIndex { get { return finishButton.TabIndex; } set { finishButton.TabIndex = value; } }
        public ElementStyle FooterStyle { get; } = new ElementStyle();
        public ElementStyle HeaderStyle { get; } = new ElementStyle();
        public Font HeaderCaptionFont { get { return title.Font; } set { title.Font = value; } }
        public Font HeaderDescriptionFont { get { return description.Font; } set { description.Font = value; } }
        public int HeaderDescriptionIndent { get; set; }
        public Size HeaderImageSize { get; set; }
        public bool HeaderImageVisible { get; set; }
        public string LicenseKey { get; set; }

        public event WizardCancelPageChangeEventHandler WizardPageChanging;
        public event WizardPageChangeEventHandler WizardPageChanged;
        public event CancelEventHandler CancelButtonClick;
        public event CancelEventHandler HelpButtonClick;

        public WizardPage SelectedPage
        {
            get { return selectedPage; }
            set { ChangePage(value, eWizardPageChangeSource.Code); }
        }

        /// <summary>
        /// Acts as the Next button: the page's NextButtonClick may cancel the move, or make a move of
        /// its own, which then stands.
        /// </summary>
        public void NavigateNext()
        {
            var page = selectedPage;
            int index = WizardPages.IndexOf(page);
            if (page == null || index + 1 >= WizardPages.Count) return;
            var e = new CancelEventArgs();
            page.RaiseNextButtonClick(e);
            if (!e.Cancel && selectedPage == page)
            {
                ChangePage(WizardPages[index + 1], eWizardPageChangeSource.NextButton);
            }
        }

        public void NavigateBack()
        {
            int index = WizardPages.IndexOf(selectedPage);
            if (index > 0)
            {
                ChangePage(WizardPages[index - 1], eWizardPageChangeSource.BackButton);
            }
        }

        internal void ChangePage(WizardPage newPage, eWizardPageChangeSource source)
        {
            if (newPage == null || newPage == selectedPage || !WizardPages.Contains(newPage)) return;
            var oldPage = selectedPage;
            var changing = new WizardCancelPageChangeEventArgs(newPage, oldPage, source);
            WizardPageChanging?.Invoke(this, changing);
            if (changing.Cancel) return;
            ShowPage(newPage);
            var changed = new WizardPageChangeEventArgs(newPage, oldPage, source);
            WizardPageChanged?.Invoke(this, changed);
            // A handler above may already have moved on to another page.
            if (selectedPage == newPage)
            {
                newPage.RaiseAfterPageDisplayed(changed);
            }
        }

        private void ShowPage(WizardPage page)
        {
            selectedPage = page;
            foreach (WizardPage p in WizardPages)
            {
                p.Visible = p == page;
            }
            if (!string.IsNullOrEmpty(page.FormCaption) && FindForm() != null)
            {
                FindForm().Text = page.FormCaption;
            }
            LayoutWizard();
            UpdateButtons();
        }

        private void OnCancelButtonClick()
        {
            var e = new CancelEventArgs();
            selectedPage?.RaiseCancelButtonClick(e);
            if (!e.Cancel) CancelButtonClick?.Invoke(this, e);
        }

        private void OnHelpButtonClick()
        {
            var e = new CancelEventArgs();
            selectedPage?.RaiseHelpButtonClick(e);
            if (!e.Cancel) HelpButtonClick?.Invoke(this, e);
        }

        internal void UpdateButtons()
        {
            var page = selectedPage;
            if (page == null) return;
            int index = WizardPages.IndexOf(page);
            bool last = index == WizardPages.Count - 1;
            Apply(backButton, page.BackButtonVisible, page.BackButtonEnabled, index > 0);
            Apply(nextButton, page.NextButtonVisible, page.NextButtonEnabled, !last);
            Apply(finishButton, eWizardButtonState.Auto, page.FinishButtonEnabled, last);
            Apply(cancelButton, eWizardButtonState.Auto, page.CancelButtonEnabled, true);
            Apply(helpButton, page.HelpButtonVisible, page.HelpButtonEnabled, true);
        }

        private static void Apply(Button button, eWizardButtonState visible, eWizardButtonState enabled, bool auto)
        {
            button.Visible = visible != eWizardButtonState.False;
            button.Enabled = enabled == eWizardButtonState.Auto ? auto : enabled == eWizardButtonState.True;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutWizard();
        }

        private void LayoutWizard()
        {
            if (selectedPage == null) return;
            header.Visible = selectedPage.InteriorPage;
            title.Text = selectedPage.PageTitle;
            description.Text = selectedPage.PageDescription;
            description.Location = new Point(12 + HeaderDescriptionIndent, 32);
            int top = selectedPage.InteriorPage ? HeaderHeight : 0;
            int margin = selectedPage.InteriorPage ? 7 : 0;
            selectedPage.Bounds = new Rectangle(margin, top + margin, Width - 2 * margin, Height - top - FooterHeight - 2 * margin);
            int x = footer.Width - 8;
            foreach (var button in new[] { cancelButton, finishButton, nextButton, backButton })
            {
                x -= button.Width + 6;
                button.Location = new Point(x, 11);
            }
            helpButton.Location = new Point(8, 11);
        }

        public class WizardPageCollection : Collection<WizardPage>
        {
            private readonly Wizard owner;

            internal WizardPageCollection(Wizard owner) { this.owner = owner; }

            public void AddRange(WizardPage[] pages)
            {
                foreach (var page in pages) Add(page);
            }

            protected override void InsertItem(int index, WizardPage page)
            {
                base.InsertItem(index, page);
                page.Visible = false;
                owner.Controls.Add(page);
                if (owner.selectedPage == null) owner.ShowPage(page);
            }
        }
    }
}
