#region Imports

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

#endregion

namespace CurveHandler.Windows
{
    partial class DriverNotFoundDialog
    {
        #region Private Fields

        private IContainer components;
        private PanelEx panelEx1;
        private LinkLabel NIDriversLink;
        private ButtonX OKButton;
        private LabelX DriverNotFoundMessage;

        #endregion

        #region Windows Forms Designer Generated Code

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
            this.panelEx1 = new PanelEx();
            this.DriverNotFoundMessage = new DevComponents.DotNetBar.LabelX();
            this.NIDriversLink = new LinkLabel();
            this.OKButton = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();

            this.panelEx1.CanvasColor = SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.DriverNotFoundMessage);
            this.panelEx1.Controls.Add(this.NIDriversLink);
            this.panelEx1.Controls.Add(this.OKButton);            
            this.panelEx1.DialogResult = DialogResult.Cancel;
            this.panelEx1.DisabledBackColor = Color.Empty;
            this.panelEx1.Dock = DockStyle.Fill;
            this.panelEx1.Location = new Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new Size(350, 162);
            this.panelEx1.Style.Alignment = StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;

            this.DriverNotFoundMessage.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DriverNotFoundMessage.Location = new Point(24, 27);
            this.DriverNotFoundMessage.Name = "DriverNotFoundMessage";
            this.DriverNotFoundMessage.Size = new Size(294, 69);
            this.DriverNotFoundMessage.TabIndex = 2;
            this.DriverNotFoundMessage.WordWrap = true;

            this.NIDriversLink.AutoSize = true;
            this.NIDriversLink.Location = new Point(114, 99);
            this.NIDriversLink.Name = "NIDriversLink";
            this.NIDriversLink.Size = new Size(114, 13);
            this.NIDriversLink.TabIndex = 1;
            this.NIDriversLink.TabStop = true;
            this.NIDriversLink.Text = "GPIB Driver Download";
            this.NIDriversLink.LinkClicked += this.NiDriversLinkLinkClicked;

            this.OKButton.AccessibleRole = AccessibleRole.PushButton;
            this.OKButton.ColorTable = eButtonColor.OrangeWithBackground;
            this.OKButton.Location = new Point(130, 127);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.Style = eDotNetBarStyle.StyleManagerControlled;
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.Click += this.OKButtonClick;

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(350, 162);
            this.ControlBox = false;
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DriverNotFoundDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "National Instruments Driver Not Found";
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
