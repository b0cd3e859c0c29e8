namespace CurveHandler.Windows
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;

    public partial class CurveNamesDialog
    {
        private PanelEx panelEx1;

        private ButtonX CancelButton;

        private ButtonX OKButton;

        private LabelX CurveNamesComboLabel;

        private ComboBoxEx CurveNamesComboBox;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelEx1 = new PanelEx();
            this.CurveNamesComboBox = new ComboBoxEx();
            this.CancelButton = new ButtonX();
            this.OKButton = new ButtonX();
            this.CurveNamesComboLabel = new LabelX();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();

            // panelEx1
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.CurveNamesComboBox);
            this.panelEx1.Controls.Add(this.CancelButton);
            this.panelEx1.Controls.Add(this.OKButton);
            this.panelEx1.Controls.Add(this.CurveNamesComboLabel);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(335, 132);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;

            // CurveNamesComboBox
            this.CurveNamesComboBox.DisplayMember = "Text";
            this.CurveNamesComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CurveNamesComboBox.FormattingEnabled = true;
            this.CurveNamesComboBox.ItemHeight = 14;
            this.CurveNamesComboBox.Location = new System.Drawing.Point(127, 41);
            this.CurveNamesComboBox.Name = "CurveNamesComboBox";
            this.CurveNamesComboBox.Size = new System.Drawing.Size(151, 20);
            this.CurveNamesComboBox.Style = eDotNetBarStyle.StyleManagerControlled;
            this.CurveNamesComboBox.TabIndex = 4;

            // CancelButton
            this.CancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.CancelButton.ColorTable = eButtonColor.OrangeWithBackground;
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(199, 97);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.Style = eDotNetBarStyle.StyleManagerControlled;
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.CancelButtonClick);

            // OKButton
            this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.OKButton.ColorTable = eButtonColor.OrangeWithBackground;
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(56, 97);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Style = eDotNetBarStyle.StyleManagerControlled;
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OkButtonClick);

            // CurveNamesComboLabel
            this.CurveNamesComboLabel.BackgroundStyle.CornerType = eCornerType.Square;
            this.CurveNamesComboLabel.Location = new System.Drawing.Point(10, 38);
            this.CurveNamesComboLabel.Name = "CurveNamesComboLabel";
            this.CurveNamesComboLabel.Size = new System.Drawing.Size(121, 23);
            this.CurveNamesComboLabel.TabIndex = 1;
            this.CurveNamesComboLabel.Text = "Select Curve Location";

            // CurveNamesDialog
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 132);
            this.ControlBox = false;
            this.Controls.Add(this.panelEx1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CurveNamesDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Curve";
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
