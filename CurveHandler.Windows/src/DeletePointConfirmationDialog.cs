/*
 * Shows a modal form that asks whether a point should be deleted from a curve, with a checkbox to
 * stop asking. The OK and Cancel buttons carry DialogResult values that tell the caller which one
 * was chosen, and their click handlers also close the form. The caller reads DoNotAskAgain
 * afterwards to learn the checkbox state.
 */
using System;
using System.Windows.Forms;

namespace CurveHandler.Windows
{
    public class DeletePointConfirmationDialog : Form
    {
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.ButtonX CancelButton;
        private DevComponents.DotNetBar.ButtonX OKButton;
        private DevComponents.DotNetBar.LabelX DeleteConfirmationMessage;
        private System.Windows.Forms.CheckBox DoNotShowAgainCheckBox;
        private System.ComponentModel.IContainer components = null;

        public DeletePointConfirmationDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reflects the checkbox at the moment it is read, whichever button was pressed.
        /// </summary>
        public bool DoNotAskAgain
        {
            get { return DoNotShowAgainCheckBox.Checked; }
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            Close();
        }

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
            this.CancelButton = new DevComponents.DotNetBar.ButtonX();
            this.OKButton = new DevComponents.DotNetBar.ButtonX();
            this.DeleteConfirmationMessage = new DevComponents.DotNetBar.LabelX();
            this.DoNotShowAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.CancelButton);
            this.panelEx1.Controls.Add(this.OKButton);
            this.panelEx1.Controls.Add(this.DeleteConfirmationMessage);
            this.panelEx1.Controls.Add(this.DoNotShowAgainCheckBox);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(205, 111);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;
            // 
            // CancelButton
            // 
            this.CancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.CancelButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(118, 76);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // OKButton
            // 
            this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.OKButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(12, 76);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.OKButton.TabIndex = 2;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OkButtonClick);
            // 
            // DeleteConfirmationMessage
            // 
            this.DeleteConfirmationMessage.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DeleteConfirmationMessage.Location = new System.Drawing.Point(12, 12);
            this.DeleteConfirmationMessage.Name = "DeleteConfirmationMessage";
            this.DeleteConfirmationMessage.Size = new System.Drawing.Size(130, 23);
            this.DeleteConfirmationMessage.TabIndex = 1;
            this.DeleteConfirmationMessage.Text = "Delete point from curve?";
            // 
            // DoNotShowAgainCheckBox
            // 
            this.DoNotShowAgainCheckBox.AutoSize = true;
            this.DoNotShowAgainCheckBox.Location = new System.Drawing.Point(29, 41);
            this.DoNotShowAgainCheckBox.Name = "DoNotShowAgainCheckBox";
            this.DoNotShowAgainCheckBox.Size = new System.Drawing.Size(124, 17);
            this.DoNotShowAgainCheckBox.TabIndex = 0;
            this.DoNotShowAgainCheckBox.Text = "Do not ask me again";
            this.DoNotShowAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // DeletePointConfirmationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(205, 111);
            this.ControlBox = false;
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeletePointConfirmationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Delete Point from Curve";
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
