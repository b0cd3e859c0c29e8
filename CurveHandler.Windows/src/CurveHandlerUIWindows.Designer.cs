namespace CurveHandler.Windows
{
    public partial class CurveHandlerUIWindows
    {
        private System.Windows.Forms.ToolStripButton OpenButton;
        private System.Windows.Forms.ToolStripButton DownloadButton;
        private System.Windows.Forms.ToolStripButton SaveButton;
        private System.Windows.Forms.ToolStripButton SaveAsButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ReadButton;
        private System.Windows.Forms.ToolStripButton WriteButton;
        private System.Windows.Forms.ToolStripButton ClearButton;
        private System.Windows.Forms.ToolStripLabel ApiStatusLabel;
        private System.Windows.Forms.ToolStrip MainToolStrip;
        private System.Windows.Forms.Label CurveNameLabel;
        private System.Windows.Forms.TextBox CurveNameTextBox;
        private System.Windows.Forms.Label SerialNumberLabel;
        private System.Windows.Forms.TextBox SerialNumberTextBox;
        private System.Windows.Forms.Label UnitsLabel;
        private System.Windows.Forms.TextBox UnitsTextBox;
        private System.Windows.Forms.Label LimitLabel;
        private System.Windows.Forms.TextBox LimitTextBox;
        private System.Windows.Forms.Label CoefficientLabel;
        private System.Windows.Forms.TextBox CoefficientTextBox;
        private System.Windows.Forms.GroupBox HeaderGroupBox;
        private System.Windows.Forms.Label InstrumentLabel;
        private System.Windows.Forms.ComboBox InstrumentComboBox;
        private System.Windows.Forms.RadioButton SerialRadioButton;
        private System.Windows.Forms.RadioButton GpibRadioButton;
        private System.Windows.Forms.RadioButton TcpRadioButton;
        private System.Windows.Forms.Label ComPortLabel;
        private System.Windows.Forms.ComboBox ComPortComboBox;
        private System.Windows.Forms.Label BaudRateLabel;
        private System.Windows.Forms.ComboBox BaudRateComboBox;
        private System.Windows.Forms.Label GpibAddressLabel;
        private System.Windows.Forms.TextBox GpibAddressTextBox;
        private System.Windows.Forms.Label IpAddressLabel;
        private System.Windows.Forms.TextBox IpAddressTextBox;
        private System.Windows.Forms.Button ConnectButton;
        private System.Windows.Forms.Label ConnectionStatusLabel;
        private System.Windows.Forms.GroupBox ConnectionGroupBox;
        private CurveHandler.Windows.BreakpointGridView BreakpointGrid;
        private DevComponents.DotNetBar.LabelX ProgressBarLabel;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private System.ComponentModel.IContainer components = null;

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
            this.OpenButton = new System.Windows.Forms.ToolStripButton();
            this.DownloadButton = new System.Windows.Forms.ToolStripButton();
            this.SaveButton = new System.Windows.Forms.ToolStripButton();
            this.SaveAsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ReadButton = new System.Windows.Forms.ToolStripButton();
            this.WriteButton = new System.Windows.Forms.ToolStripButton();
            this.ClearButton = new System.Windows.Forms.ToolStripButton();
            this.ApiStatusLabel = new System.Windows.Forms.ToolStripLabel();
            this.MainToolStrip = new System.Windows.Forms.ToolStrip();
            this.CurveNameLabel = new System.Windows.Forms.Label();
            this.CurveNameTextBox = new System.Windows.Forms.TextBox();
            this.SerialNumberLabel = new System.Windows.Forms.Label();
            this.SerialNumberTextBox = new System.Windows.Forms.TextBox();
            this.UnitsLabel = new System.Windows.Forms.Label();
            this.UnitsTextBox = new System.Windows.Forms.TextBox();
            this.LimitLabel = new System.Windows.Forms.Label();
            this.LimitTextBox = new System.Windows.Forms.TextBox();
            this.CoefficientLabel = new System.Windows.Forms.Label();
            this.CoefficientTextBox = new System.Windows.Forms.TextBox();
            this.HeaderGroupBox = new System.Windows.Forms.GroupBox();
            this.InstrumentLabel = new System.Windows.Forms.Label();
            this.InstrumentComboBox = new System.Windows.Forms.ComboBox();
            this.SerialRadioButton = new System.Windows.Forms.RadioButton();
            this.GpibRadioButton = new System.Windows.Forms.RadioButton();
            this.TcpRadioButton = new System.Windows.Forms.RadioButton();
            this.ComPortLabel = new System.Windows.Forms.Label();
            this.ComPortComboBox = new System.Windows.Forms.ComboBox();
            this.BaudRateLabel = new System.Windows.Forms.Label();
            this.BaudRateComboBox = new System.Windows.Forms.ComboBox();
            this.GpibAddressLabel = new System.Windows.Forms.Label();
            this.GpibAddressTextBox = new System.Windows.Forms.TextBox();
            this.IpAddressLabel = new System.Windows.Forms.Label();
            this.IpAddressTextBox = new System.Windows.Forms.TextBox();
            this.ConnectButton = new System.Windows.Forms.Button();
            this.ConnectionStatusLabel = new System.Windows.Forms.Label();
            this.ConnectionGroupBox = new System.Windows.Forms.GroupBox();
            this.BreakpointGrid = new CurveHandler.Windows.BreakpointGridView();
            this.ProgressBarLabel = new DevComponents.DotNetBar.LabelX();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.MainToolStrip.SuspendLayout();
            this.HeaderGroupBox.SuspendLayout();
            this.ConnectionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BreakpointGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // OpenButton
            // 
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Text = "Open";
            this.OpenButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_Click);
            // 
            // DownloadButton
            // 
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Text = "Download from Web";
            this.DownloadButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Text = "Save";
            this.SaveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SaveButton.Enabled = false;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // SaveAsButton
            // 
            this.SaveAsButton.Name = "SaveAsButton";
            this.SaveAsButton.Text = "Save As";
            this.SaveAsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SaveAsButton.Enabled = false;
            this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // ReadButton
            // 
            this.ReadButton.Name = "ReadButton";
            this.ReadButton.Text = "Read from Instrument";
            this.ReadButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ReadButton.Enabled = false;
            this.ReadButton.Click += new System.EventHandler(this.ReadButton_Click);
            // 
            // WriteButton
            // 
            this.WriteButton.Name = "WriteButton";
            this.WriteButton.Text = "Write to Instrument";
            this.WriteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.WriteButton.Enabled = false;
            this.WriteButton.Click += new System.EventHandler(this.WriteButton_Click);
            // 
            // ClearButton
            // 
            this.ClearButton.Name = "ClearButton";
            this.ClearButton.Text = "Clear Instrument Curve";
            this.ClearButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ClearButton.Enabled = false;
            this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // ApiStatusLabel
            // 
            this.ApiStatusLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ApiStatusLabel.ForeColor = System.Drawing.Color.Red;
            this.ApiStatusLabel.Name = "ApiStatusLabel";
            // 
            // MainToolStrip
            // 
            this.MainToolStrip.Name = "MainToolStrip";
            this.MainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.MainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.OpenButton, this.DownloadButton, this.SaveButton, this.SaveAsButton, this.toolStripSeparator1, this.ReadButton, this.WriteButton, this.ClearButton, this.ApiStatusLabel });
            // 
            // CurveNameLabel
            // 
            this.CurveNameLabel.AutoSize = true;
            this.CurveNameLabel.Location = new System.Drawing.Point(10, 27);
            this.CurveNameLabel.Name = "CurveNameLabel";
            this.CurveNameLabel.Text = "Name:";
            // 
            // CurveNameTextBox
            // 
            this.CurveNameTextBox.Location = new System.Drawing.Point(110, 24);
            this.CurveNameTextBox.Name = "CurveNameTextBox";
            this.CurveNameTextBox.ReadOnly = true;
            this.CurveNameTextBox.Size = new System.Drawing.Size(205, 20);
            // 
            // SerialNumberLabel
            // 
            this.SerialNumberLabel.AutoSize = true;
            this.SerialNumberLabel.Location = new System.Drawing.Point(10, 55);
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            this.SerialNumberLabel.Text = "Serial Number:";
            // 
            // SerialNumberTextBox
            // 
            this.SerialNumberTextBox.Location = new System.Drawing.Point(110, 52);
            this.SerialNumberTextBox.Name = "SerialNumberTextBox";
            this.SerialNumberTextBox.ReadOnly = true;
            this.SerialNumberTextBox.Size = new System.Drawing.Size(205, 20);
            // 
            // UnitsLabel
            // 
            this.UnitsLabel.AutoSize = true;
            this.UnitsLabel.Location = new System.Drawing.Point(10, 83);
            this.UnitsLabel.Name = "UnitsLabel";
            this.UnitsLabel.Text = "Units:";
            // 
            // UnitsTextBox
            // 
            this.UnitsTextBox.Location = new System.Drawing.Point(110, 80);
            this.UnitsTextBox.Name = "UnitsTextBox";
            this.UnitsTextBox.ReadOnly = true;
            this.UnitsTextBox.Size = new System.Drawing.Size(205, 20);
            // 
            // LimitLabel
            // 
            this.LimitLabel.AutoSize = true;
            this.LimitLabel.Location = new System.Drawing.Point(10, 111);
            this.LimitLabel.Name = "LimitLabel";
            this.LimitLabel.Text = "SetPoint Limit:";
            // 
            // LimitTextBox
            // 
            this.LimitTextBox.Location = new System.Drawing.Point(110, 108);
            this.LimitTextBox.Name = "LimitTextBox";
            this.LimitTextBox.ReadOnly = true;
            this.LimitTextBox.Size = new System.Drawing.Size(205, 20);
            // 
            // CoefficientLabel
            // 
            this.CoefficientLabel.AutoSize = true;
            this.CoefficientLabel.Location = new System.Drawing.Point(10, 139);
            this.CoefficientLabel.Name = "CoefficientLabel";
            this.CoefficientLabel.Text = "Coefficient:";
            // 
            // CoefficientTextBox
            // 
            this.CoefficientTextBox.Location = new System.Drawing.Point(110, 136);
            this.CoefficientTextBox.Name = "CoefficientTextBox";
            this.CoefficientTextBox.ReadOnly = true;
            this.CoefficientTextBox.Size = new System.Drawing.Size(205, 20);
            // 
            // HeaderGroupBox
            // 
            this.HeaderGroupBox.Location = new System.Drawing.Point(8, 32);
            this.HeaderGroupBox.Name = "HeaderGroupBox";
            this.HeaderGroupBox.Size = new System.Drawing.Size(330, 172);
            this.HeaderGroupBox.Text = "Curve";
            this.HeaderGroupBox.Controls.Add(this.CurveNameLabel);
            this.HeaderGroupBox.Controls.Add(this.CurveNameTextBox);
            this.HeaderGroupBox.Controls.Add(this.SerialNumberLabel);
            this.HeaderGroupBox.Controls.Add(this.SerialNumberTextBox);
            this.HeaderGroupBox.Controls.Add(this.UnitsLabel);
            this.HeaderGroupBox.Controls.Add(this.UnitsTextBox);
            this.HeaderGroupBox.Controls.Add(this.LimitLabel);
            this.HeaderGroupBox.Controls.Add(this.LimitTextBox);
            this.HeaderGroupBox.Controls.Add(this.CoefficientLabel);
            this.HeaderGroupBox.Controls.Add(this.CoefficientTextBox);
            // 
            // InstrumentLabel
            // 
            this.InstrumentLabel.AutoSize = true;
            this.InstrumentLabel.Location = new System.Drawing.Point(10, 27);
            this.InstrumentLabel.Name = "InstrumentLabel";
            this.InstrumentLabel.Text = "Instrument:";
            // 
            // InstrumentComboBox
            // 
            this.InstrumentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InstrumentComboBox.Location = new System.Drawing.Point(90, 24);
            this.InstrumentComboBox.Name = "InstrumentComboBox";
            this.InstrumentComboBox.Size = new System.Drawing.Size(200, 21);
            this.InstrumentComboBox.SelectedIndexChanged += new System.EventHandler(this.OnInstrumentSelectChanged);
            // 
            // SerialRadioButton
            // 
            this.SerialRadioButton.AutoSize = true;
            this.SerialRadioButton.Location = new System.Drawing.Point(10, 56);
            this.SerialRadioButton.Name = "SerialRadioButton";
            this.SerialRadioButton.Text = "Serial";
            this.SerialRadioButton.CheckedChanged += new System.EventHandler(this.OnTransportChanged);
            // 
            // GpibRadioButton
            // 
            this.GpibRadioButton.AutoSize = true;
            this.GpibRadioButton.Location = new System.Drawing.Point(140, 56);
            this.GpibRadioButton.Name = "GpibRadioButton";
            this.GpibRadioButton.Text = "GPIB";
            this.GpibRadioButton.CheckedChanged += new System.EventHandler(this.OnTransportChanged);
            // 
            // TcpRadioButton
            // 
            this.TcpRadioButton.AutoSize = true;
            this.TcpRadioButton.Location = new System.Drawing.Point(270, 56);
            this.TcpRadioButton.Name = "TcpRadioButton";
            this.TcpRadioButton.Text = "TCP/IP";
            this.TcpRadioButton.CheckedChanged += new System.EventHandler(this.OnTransportChanged);
            // 
            // ComPortLabel
            // 
            this.ComPortLabel.AutoSize = true;
            this.ComPortLabel.Location = new System.Drawing.Point(10, 89);
            this.ComPortLabel.Name = "ComPortLabel";
            this.ComPortLabel.Text = "COM Port:";
            // 
            // ComPortComboBox
            // 
            this.ComPortComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComPortComboBox.Location = new System.Drawing.Point(70, 86);
            this.ComPortComboBox.Name = "ComPortComboBox";
            this.ComPortComboBox.Size = new System.Drawing.Size(60, 21);
            // 
            // BaudRateLabel
            // 
            this.BaudRateLabel.AutoSize = true;
            this.BaudRateLabel.Location = new System.Drawing.Point(10, 117);
            this.BaudRateLabel.Name = "BaudRateLabel";
            this.BaudRateLabel.Text = "Baud:";
            // 
            // BaudRateComboBox
            // 
            this.BaudRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BaudRateComboBox.Location = new System.Drawing.Point(70, 114);
            this.BaudRateComboBox.Name = "BaudRateComboBox";
            this.BaudRateComboBox.Size = new System.Drawing.Size(60, 21);
            // 
            // GpibAddressLabel
            // 
            this.GpibAddressLabel.AutoSize = true;
            this.GpibAddressLabel.Location = new System.Drawing.Point(140, 89);
            this.GpibAddressLabel.Name = "GpibAddressLabel";
            this.GpibAddressLabel.Text = "Address:";
            // 
            // GpibAddressTextBox
            // 
            this.GpibAddressTextBox.Location = new System.Drawing.Point(195, 86);
            this.GpibAddressTextBox.Name = "GpibAddressTextBox";
            this.GpibAddressTextBox.Size = new System.Drawing.Size(50, 20);
            // 
            // IpAddressLabel
            // 
            this.IpAddressLabel.AutoSize = true;
            this.IpAddressLabel.Location = new System.Drawing.Point(270, 89);
            this.IpAddressLabel.Name = "IpAddressLabel";
            this.IpAddressLabel.Text = "Host:";
            // 
            // IpAddressTextBox
            // 
            this.IpAddressTextBox.Location = new System.Drawing.Point(305, 86);
            this.IpAddressTextBox.Name = "IpAddressTextBox";
            this.IpAddressTextBox.Size = new System.Drawing.Size(90, 20);
            // 
            // ConnectButton
            // 
            this.ConnectButton.Location = new System.Drawing.Point(305, 138);
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(90, 25);
            this.ConnectButton.Text = "Connect";
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
            // 
            // ConnectionStatusLabel
            // 
            this.ConnectionStatusLabel.Location = new System.Drawing.Point(10, 143);
            this.ConnectionStatusLabel.Name = "ConnectionStatusLabel";
            this.ConnectionStatusLabel.Size = new System.Drawing.Size(290, 20);
            // 
            // ConnectionGroupBox
            // 
            this.ConnectionGroupBox.Location = new System.Drawing.Point(346, 32);
            this.ConnectionGroupBox.Name = "ConnectionGroupBox";
            this.ConnectionGroupBox.Size = new System.Drawing.Size(406, 172);
            this.ConnectionGroupBox.Text = "Instrument Connection";
            this.ConnectionGroupBox.Controls.Add(this.InstrumentLabel);
            this.ConnectionGroupBox.Controls.Add(this.InstrumentComboBox);
            this.ConnectionGroupBox.Controls.Add(this.SerialRadioButton);
            this.ConnectionGroupBox.Controls.Add(this.GpibRadioButton);
            this.ConnectionGroupBox.Controls.Add(this.TcpRadioButton);
            this.ConnectionGroupBox.Controls.Add(this.ComPortLabel);
            this.ConnectionGroupBox.Controls.Add(this.ComPortComboBox);
            this.ConnectionGroupBox.Controls.Add(this.BaudRateLabel);
            this.ConnectionGroupBox.Controls.Add(this.BaudRateComboBox);
            this.ConnectionGroupBox.Controls.Add(this.GpibAddressLabel);
            this.ConnectionGroupBox.Controls.Add(this.GpibAddressTextBox);
            this.ConnectionGroupBox.Controls.Add(this.IpAddressLabel);
            this.ConnectionGroupBox.Controls.Add(this.IpAddressTextBox);
            this.ConnectionGroupBox.Controls.Add(this.ConnectButton);
            this.ConnectionGroupBox.Controls.Add(this.ConnectionStatusLabel);
            // 
            // BreakpointGrid
            // 
            this.BreakpointGrid.AllowUserToAddRows = false;
            this.BreakpointGrid.AllowUserToDeleteRows = false;
            this.BreakpointGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.BreakpointGrid.Location = new System.Drawing.Point(8, 212);
            this.BreakpointGrid.Name = "BreakpointGrid";
            this.BreakpointGrid.Size = new System.Drawing.Size(744, 310);
            this.BreakpointGrid.BreakpointTableChanged += new CurveHandler.Windows.BreakpointGridView.BreakpointTableChangedEventHandler(this.OnBreakpointTableChanged);
            // 
            // ProgressBarLabel
            // 
            this.ProgressBarLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ProgressBarLabel.Location = new System.Drawing.Point(8, 530);
            this.ProgressBarLabel.Name = "ProgressBarLabel";
            this.ProgressBarLabel.Size = new System.Drawing.Size(420, 20);
            // 
            // ProgressBar
            // 
            this.ProgressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.ProgressBar.Location = new System.Drawing.Point(432, 530);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(320, 20);
            this.ProgressBar.Visible = false;
            // 
            // CurveHandlerUIWindows
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 558);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.ProgressBarLabel);
            this.Controls.Add(this.BreakpointGrid);
            this.Controls.Add(this.ConnectionGroupBox);
            this.Controls.Add(this.HeaderGroupBox);
            this.Controls.Add(this.MainToolStrip);
            this.Icon = global::CurveHandler.Windows.Properties.Resources.PrisadexLogo;
            this.MinimumSize = new System.Drawing.Size(776, 420);
            this.Name = "CurveHandlerUIWindows";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Curve Handler";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.MainToolStrip.ResumeLayout(false);
            this.MainToolStrip.PerformLayout();
            this.HeaderGroupBox.ResumeLayout(false);
            this.HeaderGroupBox.PerformLayout();
            this.ConnectionGroupBox.ResumeLayout(false);
            this.ConnectionGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BreakpointGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
