/*
 * A Windows Forms dialog that looks up a curve file by sensor serial number and imports it into
 * whichever host opened it. Submit, or Enter in the serial box, posts the serial number, file type
 * and user credentials to the service. The reply is kept in NewRequest and shown in the result
 * labels. Import writes the file to the temp folder, calls OpenFile on each host that was
 * supplied, records the download with the service, deletes the file and closes the dialog. A
 * lookup must therefore succeed before Import has anything to act on, and changing the file type
 * clears the result.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using CurveHandler.PCL;
using CurveHandler.Windows.Properties;
using log4net;
using Newtonsoft.Json;

namespace CurveHandler.Windows
{
    /// <summary>
    /// Looks up a curve file by serial number and file type, then imports it into whichever host
    /// opened the dialog.
    /// </summary>
    public class SerialNumberDialog : Form
    {
        /// <summary>
        /// The logger is keyed to the CurveHandlerUIWindows type, so errors from this dialog are
        /// logged under that name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CurveHandlerUIWindows));
        private readonly CurveHandlerUIWindows curveHandlerUIWindows;
        private readonly CurveHandlerWizard curveHandlerWizard;
        /// <summary>
        /// Fixed at construction. It supplies the base address, API key, user name and verification
        /// code used by both service posts.
        /// </summary>
        private readonly CurveUser currentUser;
        private Button btnSubmitSerial;
        private TextBox txtSerialNumEntry;
        private Label lblSensor;
        private Label lblSerialNumber;
        private Label lblPartNumber;
        private Label lblPartNumHeader;
        private Label lblSerialHeader;
        private DevComponents.DotNetBar.ButtonItem btnDownLoadCurve;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private Button btnImport;
        private GroupBox grpFileTypeOption;
        private RadioButton rdSplineOnly;
        private RadioButton rdStandardCurve;
        private Label lblNoFileFound;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// At least one of the two hosts must be non-null. If both are given, the wizard's user is
        /// the one used.
        /// </summary>
        public SerialNumberDialog(CurveHandlerUIWindows curveHandlerUIWindows, CurveHandlerWizard curveHandlerWizard)
        {
            InitializeComponent();
            // Gives the serial number box focus, so typing and Enter go straight to it.
            txtSerialNumEntry.Select();

            this.curveHandlerUIWindows = curveHandlerUIWindows;
            this.curveHandlerWizard = curveHandlerWizard;

            if (this.curveHandlerUIWindows != null)
            {
                currentUser = this.curveHandlerUIWindows.CurveUser;
            }

            if (this.curveHandlerWizard != null)
            {
                currentUser = this.curveHandlerWizard.CurveUser;
            }

            // Import is allowed only once the current request has a verification code.
            btnImport.Enabled = currentUser.CurrentCurveRequest.VerificationCode != null;

            // CheckedChanged fires on both check and uncheck, so any switch between the two file
            // types discards the result already fetched. Import then cannot send a file of the
            // wrong type.
            rdStandardCurve.CheckedChanged += RdStandardCurveCheckedChanged;
        }

        /// <summary>
        /// Only the standard option is hooked. The two options share one group box, so checking
        /// either one also changes the standard option's state.
        /// </summary>
        private void RdStandardCurveCheckedChanged(object sender, EventArgs e)
        {
            ClearFileInfo();
           
        }

        /// <summary>
        /// Set from each lookup reply and nulled by ClearFileInfo. Import reads it, and so can code
        /// that holds the dialog after it closes.
        /// </summary>
        public ModelRequest NewRequest { get; private set; }
        /// <summary>
        /// Any failure, including a network error or a bad JSON reply, is shown and logged, and the
        /// previous NewRequest is left as it was.
        /// </summary>
        private void GetFileBySerialNumber(object sender, EventArgs e)
        {
            try
            {
                // The endpoint name is appended as is, so the base must end in a separator. For
                // example, a base ending in /api/ gives /api/GetCurveFileBySerial.
                var url = currentUser.ApiBaseUri + "GetCurveFileBySerial";

                var data = new NameValueCollection();

                using (var webClient = new WebClient())
                {
                    // Checked before anything is sent. Returning here still disposes the client.
                    if (string.IsNullOrWhiteSpace(txtSerialNumEntry.Text))
                    {
                        MessageBox.Show("Please enter a valid serial number", Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Standard is the default; "spline" is sent only when that option is checked.
                    var curveFileType = "standard";

                    if (rdSplineOnly.Checked)
                    {
                        curveFileType = "spline";
                    }

                    // The API key is sent twice, once as the Authorization header and once as a
                    // form field.
                    webClient.Headers[HttpRequestHeader.Authorization] = currentUser.ApiKey;
                     data.Add("apiKey", currentUser.ApiKey);
                     data.Add("serialNumber", txtSerialNumEntry.Text);
                     data.Add("verificationCode", currentUser.CurrentCurveRequest.VerificationCode);
                     data.Add("emailAddress", currentUser.UserName);
                     data.Add("fileType", curveFileType);
                    // Sends the fields as a form-encoded POST and blocks the UI thread until the
                    // reply arrives. An error status raises an exception, which the catch below
                    // handles.
                    var response = webClient.UploadValues(url, "POST", data);

                    var responseJson = Encoding.UTF8.GetString(response);
                    // NewRequest is replaced before the match check. On a no-match reply,
                    // ClearFileInfo then nulls it again.
                    NewRequest = JsonConvert.DeserializeObject<ModelRequest>(responseJson);

                    // A null CurveFileText in the reply means the service found no match.
                    if (NewRequest.CurveFileText != null)
                    {
                        lblPartNumHeader.Visible = true;
                        lblSerialHeader.Visible = true;
                        lblSerialNumber.Visible = true;
                        lblPartNumber.Visible = true;
                        btnImport.Visible = true;
                        // Shows the serial number as the user typed it, not a value taken from the
                        // reply.
                        lblSerialNumber.Text = txtSerialNumEntry.Text;
                        // A missing part number is shown as "N/A".
                        lblPartNumber.Text = NewRequest.PartNumber ?? "N/A";
                        lblNoFileFound.Visible = false;
                    }
                    else
                    {
                        ClearFileInfo();
                        lblNoFileFound.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Nulls NewRequest as well, so Import cannot act on a stale result.
        /// </summary>
        private void ClearFileInfo()
        {
            // Leaves lblNoFileFound alone, because each caller decides whether that message is
            // shown.
            lblPartNumHeader.Visible = false;
            lblSerialHeader.Visible = false;
            lblSerialNumber.Visible = false;
            lblPartNumber.Visible = false;
            btnImport.Visible = false;
            lblSerialNumber.Text = string.Empty;
            lblPartNumber.Text = string.Empty;
            NewRequest = null;
        }

        /// <summary>
        /// Writes the file to the temp folder, hands its path to the host, records the download
        /// with the service, then deletes the file and closes the dialog.
        /// </summary>
        private void BtnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Non-empty CurveFileText is the only gate. The bytes actually written come from
                // CurveFileBytes.
                if (!string.IsNullOrEmpty(NewRequest.CurveFileText))
                {
                    // The file name comes from the service. It is resolved and must stay inside
                    // the temp folder. For example, with a temp folder of C:\T\, the name ..\a.crv
                    // resolves to C:\a.crv and is rejected. The length check rejects an empty
                    // name, which resolves to the folder itself.
                    var tempFolder = Path.GetFullPath(Path.GetTempPath());
                    var tempLocation = Path.GetFullPath(Path.Combine(tempFolder, NewRequest.CurveFileName ?? string.Empty));
                    // Path.GetTempPath ends in a separator, so the prefix test cannot match a
                    // sibling folder such as C:\T2\. The test ignores case because Windows paths
                    // do.
                    if (!tempLocation.StartsWith(tempFolder, StringComparison.OrdinalIgnoreCase) || tempLocation.Length == tempFolder.Length)
                    {
                        MessageBox.Show("Invalid File", Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Removes any earlier copy with the same name before the new bytes are
                    // written.
                    if (File.Exists(tempLocation))
                    {
                        File.Delete(tempLocation);
                    }

                    File.WriteAllBytes(tempLocation, NewRequest.CurveFileBytes);

                    // Only the hosts that were supplied open the file; if both were supplied, both
                    // open it.
                    curveHandlerUIWindows?.OpenFile(tempLocation);
                    curveHandlerWizard?.OpenFile(tempLocation);
                    // This is posted after the file is opened. If the post throws, the cleanup and
                    // Close below are skipped.
                    var entryUrl = currentUser.ApiBaseUri + "createusertofileentry";

                    var data = new NameValueCollection();

                    using (var webClient = new WebClient())
                    {
                        webClient.Headers[HttpRequestHeader.Authorization] = currentUser.ApiKey;
                        // The serial number and verification code recorded here come from the
                        // reply, not from the text box or the current user.
                        data.Add("serialNumber", NewRequest.SerialNumber);
                        data.Add("verificationCode", NewRequest.VerificationCode);
                        data.Add("apiKey", currentUser.ApiKey);
                        webClient.UploadValues(entryUrl, "POST", data);
                    }

                    // The file is removed only after OpenFile has returned on each host.
                    if (File.Exists(tempLocation))
                    {
                        File.Delete(tempLocation);
                    }

                    // Reached only when every step above succeeded. Any exception leaves the
                    // dialog open with the error shown.
                    Close();
                }
                else
                {
                    MessageBox.Show("Invalid File", Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Enter acts like the Submit button. Suppressing the key press keeps it from reaching the
        /// text box.
        /// </summary>
        private void SerialNumberKeyDown(object sender, KeyEventArgs e)
        {
            // Every key other than Enter reaches the text box unchanged.
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            // PerformClick raises Click, which runs GetFileBySerialNumber before the key flags
            // below are set.
            btnSubmitSerial.PerformClick();
            e.SuppressKeyPress = true;
            e.Handled = true;
        }

        /// <summary>
        /// Disposes the designer component container. The controls added to Controls are disposed
        /// by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Submit, Import and key handlers. Standard Curve starts
        /// checked, and the Import button and result labels start hidden until a lookup finds a
        /// match.
        /// </summary>
        private void InitializeComponent()
        {
           btnSubmitSerial = new System.Windows.Forms.Button();
            this.txtSerialNumEntry = new System.Windows.Forms.TextBox();
            this.lblSensor = new System.Windows.Forms.Label();
            this.lblSerialNumber = new System.Windows.Forms.Label();
            this.lblPartNumber = new System.Windows.Forms.Label();
            this.lblPartNumHeader = new System.Windows.Forms.Label();
            this.lblSerialHeader = new System.Windows.Forms.Label();
            this.btnDownLoadCurve = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.btnImport = new System.Windows.Forms.Button();
            this.grpFileTypeOption = new System.Windows.Forms.GroupBox();
            this.rdSplineOnly = new System.Windows.Forms.RadioButton();
            this.rdStandardCurve = new System.Windows.Forms.RadioButton();
            this.lblNoFileFound = new System.Windows.Forms.Label();
            this.grpFileTypeOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSubmitSerial
            // 
            this.btnSubmitSerial.Location = new System.Drawing.Point(596, 46);
            this.btnSubmitSerial.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnSubmitSerial.Name = "btnSubmitSerial";
            this.btnSubmitSerial.Size = new System.Drawing.Size(150, 44);
            this.btnSubmitSerial.TabIndex = 0;
            this.btnSubmitSerial.Text = "Submit";
            this.btnSubmitSerial.UseVisualStyleBackColor = true;
            this.btnSubmitSerial.Click += new System.EventHandler(this.GetFileBySerialNumber);
            // 
            // txtSerialNumEntry
            // 
            this.txtSerialNumEntry.Location = new System.Drawing.Point(194, 46);
            this.txtSerialNumEntry.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.txtSerialNumEntry.Name = "txtSerialNumEntry";
            this.txtSerialNumEntry.Size = new System.Drawing.Size(386, 31);
            this.txtSerialNumEntry.TabIndex = 1;
            this.txtSerialNumEntry.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SerialNumberKeyDown);
            // 
            // lblSensor
            // 
            this.lblSensor.AutoSize = true;
            this.lblSensor.Location = new System.Drawing.Point(18, 56);
            this.lblSensor.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblSensor.Name = "lblSensor";
            this.lblSensor.Size = new System.Drawing.Size(165, 25);
            this.lblSensor.TabIndex = 4;
            this.lblSensor.Text = "Sensor Serial #:";
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = true;
            this.lblSerialNumber.Location = new System.Drawing.Point(192, 171);
            this.lblSerialNumber.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(0, 25);
            this.lblSerialNumber.TabIndex = 6;
            this.lblSerialNumber.Visible = false;
            // 
            // lblPartNumber
            // 
            this.lblPartNumber.AutoSize = true;
            this.lblPartNumber.Location = new System.Drawing.Point(376, 171);
            this.lblPartNumber.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblPartNumber.Name = "lblPartNumber";
            this.lblPartNumber.Size = new System.Drawing.Size(0, 25);
            this.lblPartNumber.TabIndex = 7;
            this.lblPartNumber.Visible = false;
            // 
            // lblPartNumHeader
            // 
            this.lblPartNumHeader.AutoSize = true;
            this.lblPartNumHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPartNumHeader.Location = new System.Drawing.Point(376, 146);
            this.lblPartNumHeader.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblPartNumHeader.Name = "lblPartNumHeader";
            this.lblPartNumHeader.Size = new System.Drawing.Size(140, 26);
            this.lblPartNumHeader.TabIndex = 9;
            this.lblPartNumHeader.Text = "PartNumber";
            this.lblPartNumHeader.Visible = false;
            // 
            // lblSerialHeader
            // 
            this.lblSerialHeader.AutoSize = true;
            this.lblSerialHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSerialHeader.Location = new System.Drawing.Point(192, 144);
            this.lblSerialHeader.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblSerialHeader.Name = "lblSerialHeader";
            this.lblSerialHeader.Size = new System.Drawing.Size(165, 26);
            this.lblSerialHeader.TabIndex = 8;
            this.lblSerialHeader.Text = "Serial Number";
            this.lblSerialHeader.Visible = false;
            // 
            // btnDownLoadCurve
            // 
            this.btnDownLoadCurve.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnDownLoadCurve.Image = global::CurveHandler.Windows.Properties.Resources.Download_Curve;
            this.btnDownLoadCurve.Name = "btnDownLoadCurve";
            this.btnDownLoadCurve.Text = "Down Load Curve";
            // 
            // buttonItem1
            // 
            this.buttonItem1.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem1.Image = global::CurveHandler.Windows.Properties.Resources.Download_Curve;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.Text = "Down Load Curve";
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(596, 215);
            this.btnImport.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(150, 44);
            this.btnImport.TabIndex = 10;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Visible = false;
            this.btnImport.Click += new System.EventHandler(this.BtnImport_Click);
            // 
            // grpFileTypeOption
            // 
            this.grpFileTypeOption.Controls.Add(this.rdSplineOnly);
            this.grpFileTypeOption.Controls.Add(this.rdStandardCurve);
            this.grpFileTypeOption.Location = new System.Drawing.Point(792, 46);
            this.grpFileTypeOption.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.grpFileTypeOption.Name = "grpFileTypeOption";
            this.grpFileTypeOption.Padding = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.grpFileTypeOption.Size = new System.Drawing.Size(400, 150);
            this.grpFileTypeOption.TabIndex = 11;
            this.grpFileTypeOption.TabStop = false;
            this.grpFileTypeOption.Text = "File Type ";
            // 
            // rdSplineOnly
            // 
            this.rdSplineOnly.AutoSize = true;
            this.rdSplineOnly.Location = new System.Drawing.Point(14, 85);
            this.rdSplineOnly.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.rdSplineOnly.Name = "rdSplineOnly";
            this.rdSplineOnly.Size = new System.Drawing.Size(331, 29);
            this.rdSplineOnly.TabIndex = 1;
            this.rdSplineOnly.Text = "Cubic Spline (Model 372 only)";
            this.rdSplineOnly.UseVisualStyleBackColor = true;
            // 
            // rdStandardCurve
            // 
            this.rdStandardCurve.AutoSize = true;
            this.rdStandardCurve.Checked = true;
            this.rdStandardCurve.Location = new System.Drawing.Point(14, 38);
            this.rdStandardCurve.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.rdStandardCurve.Name = "rdStandardCurve";
            this.rdStandardCurve.Size = new System.Drawing.Size(193, 29);
            this.rdStandardCurve.TabIndex = 0;
            this.rdStandardCurve.TabStop = true;
            this.rdStandardCurve.Text = "Standard Curve";
            this.rdStandardCurve.UseVisualStyleBackColor = true;
            // 
            // lblNoFileFound
            // 
            this.lblNoFileFound.AutoSize = true;
            this.lblNoFileFound.ForeColor = System.Drawing.Color.Red;
            this.lblNoFileFound.Location = new System.Drawing.Point(198, 98);
            this.lblNoFileFound.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblNoFileFound.Name = "lblNoFileFound";
            this.lblNoFileFound.Size = new System.Drawing.Size(455, 25);
            this.lblNoFileFound.TabIndex = 12;
            this.lblNoFileFound.Text = "We could not locate a match, please try again.";
            this.lblNoFileFound.Visible = false;
            // 
            // SerialNumberDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1214, 308);
            this.Controls.Add(this.lblNoFileFound);
            this.Controls.Add(this.grpFileTypeOption);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.lblPartNumHeader);
            this.Controls.Add(this.lblSerialHeader);
            this.Controls.Add(this.lblPartNumber);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.lblSensor);
            this.Controls.Add(this.txtSerialNumEntry);
            this.Controls.Add(this.btnSubmitSerial);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.Name = "SerialNumberDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Enter Serial Number";
            this.grpFileTypeOption.ResumeLayout(false);
            this.grpFileTypeOption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
