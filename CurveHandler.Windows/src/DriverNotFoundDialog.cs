namespace CurveHandler.Windows
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    using CurveHandler.Windows.Properties;

    /// <summary>
    /// A helper dialog used to show an error if a driver is not found.
    /// </summary>
    public partial class DriverNotFoundDialog : Form
    {
        public DriverNotFoundDialog()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, because the label only exists once that has run.
            this.DriverNotFoundMessage.Text = Resources.GPIBDriverNotFoundMessage;
        }

        /// <summary>
        /// Handles the Link Click event.
        /// </summary>
        /// <param name="sender">The object that generated the event.</param>
        /// <param name="e">The EventArgs object.</param>
        private void NiDriversLinkLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Marking the link visited changes its colour. Process.Start with a URL opens it in
            // the default browser.
            this.NIDriversLink.LinkVisited = true;

            // ReSharper disable once LocalizableElement
            Process.Start("https://www.ni.com/en-us/support/downloads/drivers/download.ni-488-2.html");
        }

        /// <summary>
        /// Handles the OK button click event.
        /// </summary>
        /// <param name="sender">The object that generated the event.</param>
        /// <param name="e">The EventArgs object.</param>
        private void OkButtonClick(object sender, EventArgs e)
        {
            // OKButton has no DialogResult, so a modal ShowDialog reports Cancel after this close.
            this.Close();
        }
    }
}
