using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace CurveHandler.Windows
{
    partial class CurveNamesDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.CurveNamesComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.CancelButton = new DevComponents.DotNetBar.ButtonX();
            this.OKButton = new DevComponents.DotNetBar.ButtonX();
            this.CurveNamesComboLabel = new DevComponents.DotNetBar.LabelX();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.panelEx1.Controls.Add(this.CurveNamesComboBox);
            this.panelEx1.Controls.Add(this.CancelButton);
            this.panelEx1.Controls.Add(this.OKButton);
            this.panelEx1.Controls.Add(this.CurveNamesComboLabel);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(335, 132);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;
            // 
            // CurveNamesComboBox
            // 
            this.CurveNamesComboBox.DisplayMember = "Text";
            this.CurveNamesComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CurveNamesComboBox.FormattingEnabled = true;
            this.CurveNamesComboBox.ItemHeight = 14;
            this.CurveNamesComboBox.Location = new System.Drawing.Point(123, 41);
            this.CurveNamesComboBox.Name = "CurveNamesComboBox";
            this.CurveNamesComboBox.Size = new System.Drawing.Size(151, 20);
            this.CurveNamesComboBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.CurveNamesComboBox.TabIndex = 4;
            // 
            // CancelButton
            // 
            this.CancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.CancelButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(199, 97);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // OKButton
            // 
            this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.OKButton.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(56, 97);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButtonClick);
            // 
            // CurveNamesComboLabel
            // 
            this.CurveNamesComboLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CurveNamesComboLabel.Location = new System.Drawing.Point(12, 38);
            this.CurveNamesComboLabel.Name = "CurveNamesComboLabel";
            this.CurveNamesComboLabel.Size = new System.Drawing.Size(75, 23);
            this.CurveNamesComboLabel.TabIndex = 1;
            this.CurveNamesComboLabel.Text = "Select Curve Location";
            // 
            // CurveNamesDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 132);
            this.ControlBox = false;
            this.Controls.Add(this.panelEx1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CurveNamesDialog";
            this.Text = "Select Curve";
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private PanelEx panelEx1;
        private LabelX CurveNamesComboLabel;
        private ComboBoxEx CurveNamesComboBox;
        private ButtonX CancelButton;
        private ButtonX OKButton;
    }
}
