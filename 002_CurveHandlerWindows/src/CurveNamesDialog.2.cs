using System.Collections.Generic;
using System.Windows.Forms;

namespace CurveHandler.Windows
{
    public partial class CurveNamesDialog : Form
	{
		public CurveNamesDialog()
		{
			InitializeComponent();
        }
        
        public string SelectedCurve
        {
            get { return CurveNamesComboBox.Text; }
        }

        public void PopulateCurveNameComboBox(IReadOnlyList<string> curveNames)
        {
            foreach (string name in curveNames)
            {
                CurveNamesComboBox.Items.Add(name);
            }

            // curveNames must be non-empty; selecting index 0 in an empty list throws.
            CurveNamesComboBox.SelectedIndex = 0;
        }

		private void OKButtonClick(object sender, System.EventArgs e)
		{
			// The designer sets DialogResult on both buttons, so ShowDialog reports which one was
			// pressed.
			Close();
		}

		private void CancelButtonClick(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
