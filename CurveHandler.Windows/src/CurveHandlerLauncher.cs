/*
 * Start-up window that lets the user pick between two separate windows, a step-by-step wizard and
 * an advanced editor. Each button hides this launcher and shows a new instance of its chosen
 * window. When it is built, it asks a CurveHandlerSecurity instance for user information and keeps
 * the result in the public CurveUser field. If the user closes the launcher, a Yes/No prompt
 * either cancels the close or ends the whole application.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using CurveHandler.Windows.Services;
using CurveHandler.PCL;
using log4net;
using DevComponents.DotNetBar;


namespace CurveHandler.Windows
{
    /// <summary>
    /// User must choose upon start whether they want the smart mode or advanced mode
    /// </summary>
    public class CurveHandlerLauncher : System.Windows.Forms.Form
    {

        //Declare
        public CurveUser CurveUser;





        /// <summary>
        /// Initialize View and model
        /// </summary>
        public CurveHandlerLauncher()
        {
            InitializeComponent();
            // The curveHandlerSecurity field initializer has already run before this constructor
            // body, so the field is set when this call is made.
            CurveUser = curveHandlerSecurity.GetUserInformation();
        }

        /// <summary>
        /// Set up the wizard
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWizard_Click(object sender, EventArgs e)
        {
            // Hiding rather than closing keeps the launcher from raising FormClosing, so the exit
            // prompt does not appear when a mode is chosen.
            this.Hide();
            CurveHandlerWizard wizard = new CurveHandlerWizard();
            wizard.Show();
        }

        /// <summary>
        /// Set up the advanced mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAdvanced_Click(object sender, EventArgs e)
        {
            this.Hide();
            CurveHandlerUIWindows curveHandlerUIWindows = new CurveHandlerUIWindows();
            curveHandlerUIWindows.Show();

        }

        #region [ Generated Code ]

        private readonly CurveHandlerSecurity curveHandlerSecurity = new CurveHandlerSecurity();

        private void OnLauncherClosing(object sender, FormClosingEventArgs e)
        {

            // Only UserClosing is handled; any other close reason passes through with no prompt
            // and no cancel.
            switch (e.CloseReason)
            {
                case CloseReason.UserClosing:

                    DialogResult answer = MessageBox.Show("Are you sure you want to exit?", "Exit Curve Handler?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (answer == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // Exit closes every open form, including this hidden launcher; those
                        // closes carry CloseReason.ApplicationExitCall, which the switch ignores,
                        // so the prompt is not shown a second time.
                        Application.Exit();
                    }
                    break;
            }
        }

        

        #region " Windows Form Designer generated code "

        //Clean up any resources being used.
         protected override void Dispose(bool disposing)
         {
            // Components are released only on an explicit Dispose, not during finalization.
            if (disposing) {
                if (!(components == null)) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components = null;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private DevComponents.DotNetBar.SuperTooltip msgToolTip;
        private System.Windows.Forms.Button btnWizard;
        private System.Windows.Forms.Button btnAdvanced;
        private System.Windows.Forms.Label lblStart;

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CurveHandlerLauncher));
            this.msgToolTip = new DevComponents.DotNetBar.SuperTooltip();
            this.btnWizard = new System.Windows.Forms.Button();
            this.btnAdvanced = new System.Windows.Forms.Button();
            this.lblStart = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // msgToolTip
            // 
            this.msgToolTip.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // btnWizard
            // 
            this.btnWizard.BackColor = System.Drawing.Color.White;
            this.btnWizard.Image = global::CurveHandler.Windows.Properties.Resources.wizard1;
            this.btnWizard.Location = new System.Drawing.Point(52, 82);
            this.btnWizard.Name = "btnWizard";
            this.btnWizard.Size = new System.Drawing.Size(131, 148);
            this.msgToolTip.SetSuperTooltip(this.btnWizard, new DevComponents.DotNetBar.SuperTooltipInfo("Smart Mode", "", "The smart mode selection will guide you through a step by step process to insta" +
                        "ll a curve file onto a selected device", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.btnWizard.TabIndex = 0;
            this.btnWizard.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnWizard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnWizard.UseVisualStyleBackColor = false;
            this.btnWizard.Click += new System.EventHandler(this.BtnWizard_Click);
            // 
            // btnAdvanced
            // 
            this.btnAdvanced.BackColor = System.Drawing.Color.White;
            this.btnAdvanced.Image = global::CurveHandler.Windows.Properties.Resources.advanced;
            this.btnAdvanced.Location = new System.Drawing.Point(241, 82);
            this.btnAdvanced.Name = "btnAdvanced";
            this.btnAdvanced.Size = new System.Drawing.Size(131, 148);
            this.msgToolTip.SetSuperTooltip(this.btnAdvanced, new DevComponents.DotNetBar.SuperTooltipInfo("Advanced ", "", "The advanced option give to the freedom to modify a curve files data points pri" +
                        "or to instaling it to a device. ", null, null, DevComponents.DotNetBar.eTooltipColor.System));
            this.btnAdvanced.TabIndex = 1;
            this.btnAdvanced.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnAdvanced.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnAdvanced.UseVisualStyleBackColor = false;
            this.btnAdvanced.Click += new System.EventHandler(this.BtnAdvanced_Click);
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 16.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStart.Location = new System.Drawing.Point(38, 41);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(355, 26);
            this.lblStart.TabIndex = 2;
            this.lblStart.Text = "Please select an option to start. ";
            // 
            // CurveHandlerLauncher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 242);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.btnAdvanced);
            this.Controls.Add(this.btnWizard);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CurveHandlerLauncher";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Curve Handler Smart Mode";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnLauncherClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
       
        #endregion

        #endregion
    }
}
