#region Imports

using System;
using System.Diagnostics;
using System.Windows.Forms;
using CurveHandler.Windows.Properties;

#endregion

namespace CurveHandler.Windows
{
    public partial class DriverNotFoundDialog : Form
    {
        /// <summary>
        /// Shows the GPIB driver message from resources and offers a link to the driver download
        /// page, so the user can install the missing driver.
        /// </summary>
        public DriverNotFoundDialog()
        {
            InitializeComponent();
            DriverNotFoundMessage.Text = Resources.GPIBDriverNotFoundMessage;
        }

        private void NiDriversLinkLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            NIDriversLink.LinkVisited = true;
            // Opens the link in the default browser.
            Process.Start("http://www.ni.com/download/ni-488.2-14.0/4802/en/");
        }

        private void OKButtonClick(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
