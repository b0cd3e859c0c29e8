namespace CurveHandler.Windows
{
    using DevComponents.DotNetBar;

    public partial class DriverNotFoundDialog
    {
        private PanelEx panelEx1;

        private System.Windows.Forms.LinkLabel NIDriversLink;

        private ButtonX OKButton;

        private LabelX DriverNotFoundMessage;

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
            this.DriverNotFoundMessage = new LabelX();
            this.NIDriversLink = new System.Windows.Forms.LinkLabel();
            this.OKButton = new ButtonX();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();

            // panelEx1
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.DriverNotFoundMessage);
            this.panelEx1.Controls.Add(this.NIDriversLink);
            this.panelEx1.Controls.Add(this.OKButton);
            this.panelEx1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(350, 162);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 0;

            // DriverNotFoundMessage
            this.DriverNotFoundMessage.BackgroundStyle.CornerType = eCornerType.Square;
            this.DriverNotFoundMessage.Location = new System.Drawing.Point(24, 27);
            this.DriverNotFoundMessage.Name = "DriverNotFoundMessage";
            this.DriverNotFoundMessage.Size = new System.Drawing.Size(294, 69);
            this.DriverNotFoundMessage.TabIndex = 2;
            this.DriverNotFoundMessage.WordWrap = true;

            // NIDriversLink
            this.NIDriversLink.AutoSize = true;
            this.NIDriversLink.Location = new System.Drawing.Point(114, 99);
            this.NIDriversLink.Name = "NIDriversLink";
            this.NIDriversLink.Size = new System.Drawing.Size(114, 13);
            this.NIDriversLink.TabIndex = 1;
            this.NIDriversLink.TabStop = true;
            this.NIDriversLink.Text = "GPIB Driver Download";
            this.NIDriversLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.NiDriversLinkLinkClicked);

            // OKButton
            this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.OKButton.ColorTable = eButtonColor.OrangeWithBackground;
            this.OKButton.Location = new System.Drawing.Point(130, 127);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.Style = eDotNetBarStyle.StyleManagerControlled;
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OkButtonClick);

            // DriverNotFoundDialog
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 162);
            this.ControlBox = false;
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DriverNotFoundDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "National Instruments Driver Not Found";
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
