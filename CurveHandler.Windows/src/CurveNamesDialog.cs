namespace CurveHandler.Windows
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Defines the curve label selection form.
    /// </summary>
    public partial class CurveNamesDialog : Form
    {
        public CurveNamesDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the item currently selected from the combo box.
        /// </summary>
        public string SelectedCurve => this.CurveNamesComboBox.Text;

        /// <summary>
        /// Populates the curve names combo box with the list of curve names.
        /// </summary>
        /// <param name="curveNames">The list of curve names.</param>
        public void PopulateCurveNameComboBox(IReadOnlyList<string> curveNames)
        {
            foreach (string curveName in curveNames)
            {
                this.CurveNamesComboBox.Items.Add(curveName);
            }

            // SelectedIndex 0 throws ArgumentOutOfRangeException when curveNames is empty, so
            // callers must pass at least one name. Calling this twice appends the names again.
            this.CurveNamesComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Handles the OK button click event.
        /// </summary>
        /// <param name="sender">The object that generated the event.</param>
        /// <param name="e">The EventArgs object.</param>
        private void OkButtonClick(object sender, System.EventArgs e)
        {
            // The designer gives this button DialogResult.OK, so ShowDialog returns OK and
            // SelectedCurve can then be read.
            this.Close();
        }

        /// <summary>
        /// Handles the cancel button click event.
        /// </summary>
        /// <param name="sender">The object that generated the event.</param>
        /// <param name="e">The EventArgs object.</param>
        private void CancelButtonClick(object sender, System.EventArgs e)
        {
            // SelectedCurve still returns the combo text after Cancel, so callers must check the
            // dialog result.
            this.Close();
        }
    }
}
