/*
 * Runs a Windows Forms wizard that loads a temperature sensor curve, from a file or a web request,
 * and writes it into a chosen curve slot on a connected instrument over serial, GPIB or TCP/IP.
 * OpenFile sets CurrentCurve and jumps to the confirm page, where a timer animates the import,
 * rebuilds the instrument list and moves on to instrument selection. Next on that page runs
 * WizInstrumentNext, which connects, reads the ID and calls LoadWritePage to check the model and
 * read the slot names into curveLists. Finish runs OnFinishClick, which maps the chosen slot name
 * to a location, writes the curve and updates the cached slot list. The instrument field,
 * CurrentCurve, curveLists and savedConnection carry state between pages, so a connection and slot
 * list must exist before Finish can write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CurveHandler.PCL;
using CurveHandler.Windows.Services;
using DevComponents.DotNetBar;
using log4net;
using Timer = System.Windows.Forms.Timer;

namespace CurveHandler.Windows
{
	public class CurveHandlerWizard : Form
	{
		/// <summary>
		/// Shared message for every OperationFailedException raised when opening or identifying the
		/// connection fails, so callers see one error type and text.
		/// </summary>
		private const string CannotConnectToInstrument = "Cannot connect to instrument.";
		private static readonly ILog Logger = LogManager.GetLogger(typeof(CurveHandlerUIWindows));
		/// <summary>
		/// User information read once at construction; its ApplicationConnection errors decide
		/// whether web download is offered, and it carries the current curve request to the serial
		/// number dialog.
		/// </summary>
		public readonly CurveUser CurveUser;
		private readonly CurveHandlerSecurity curveHandlerSecurity = new CurveHandlerSecurity();
		private readonly Common common;
		/// <summary>
		/// Persisted connection settings: loaded at startup, rewritten by SaveConnectionSettings,
		/// and its InstrumentName picks the default entry in PopulateInstrumentsComboBox.
		/// </summary>
		private readonly ConnectionConfiguration savedConnection = new ConnectionConfiguration();
		/// <summary>
		/// Slot number chosen on Finish; set before WriteCurveToDevice and read again by
		/// ResetUIControlsAfterCurveWrite.
		/// </summary>
		private int currentCurveLocation;
		/// <summary>
		/// The connected instrument shared by the instrument page, the write page and Finish;
		/// WizInstrumentNext disposes it before reconnecting and clears it on failure.
		/// </summary>
		private Instrument instrument;
		/// <summary>
		/// Slot names read from the instrument; filled by GetCurveNames, shown by
		/// PopulateCurveNameCombo and updated after a write.
		/// </summary>
		private CurveSet curveLists;
		private LabelItem InstrumentComboBoxLabel;
		private ItemContainer itemContainer6;
		private LabelItem labelItem1;
		private ComboBoxItem InstrumentComboBox;
		private RibbonTabItem CurveOperationsTab;
		private StyleManager styleManager1;
		private LabelItem labelItem3;
		private Label label1;
		private Wizard wzMain;
		private Label label2;
		private Label label3;
		private Label label4;
		private WizardPage wizConfirmFile;
		private Label lblPleaseWait;
		private ProgressBar importProgress;
		private WizardPage wizInstruments;
		private WizardPage wizGetFile;
		private Button btnWizDownloadFile;
		private Button btnWizOpenFile;
		private Timer timerImport;
		private Label lblInstrument;
		private ComboBox wizInstrumentComboBox;
		private GroupBox grpConnection;
		private RadioButton rbSerial;
		private RadioButton rbGPIB;
		private RadioButton rbTCPIP;
		private TextBox txtGPIBAddress;
		private ComboBox cmbComPort;
		private ComboBox cmbBaudRate;
		private Label lblComPort;
		private Label lblbaudRate;
		private Label lblGPIBAddress;
		private Label lblIPHostName;
		private TextBox txtIPHostname;
		private Button btnTestConnection;
		private Label ConnectionStatusLabel;
		private WizardPage wizWriteFile;
		private ComboBox cmbCurveNames;
		private Label lblSelectCurve;
		private ProgressBar ProgressBar;
		private LabelX ProgressBarLabel;
		private ProgressBar WriteProgress;
		private LabelX WriteProgressBarLabel;
		private Label label6;
		private Label label5;
		private PictureBox imgLoader;
		private PictureBox imgRetrieve;
		private Label lblConnStatus;
		private Label lblWriteNotice;
		private WizardPage wizWelcome;
		private bool isInError;
		private IContainer components;

		/// <summary>
		/// The order matters: controls must exist before any other step, the COM port list must be
		/// filled before saved settings can match a port, and the instrument list must be filled
		/// before its text is used to configure transports. CurveHandlerWizardLoad repeats the
		/// saved-settings restore when the form loads.
		/// </summary>
		public CurveHandlerWizard()
		{
			InitializeComponent();
			// A zero size leaves no room for a header image.
			wzMain.HeaderImageSize = new Size(0, 0);
			common = new Common();
			CurveUser = curveHandlerSecurity.GetUserInformation();
			PopulateSerialComboBox();
			PopulateInstrumentsComboBox();
			// The reporter starts on the instrument page's bar; WriteCurveToDevice later replaces
			// it.
			ProgressReporter = new WindowsProgressReporter(ProgressBar, ProgressBarLabel);
			// Web download is offered only when the application connection reported no errors.
			// Otherwise the first error is shown in its place.
			btnWizDownloadFile.Enabled = CurveUser.ApplicationConnection.ErrorMessages == null;
			// Checking serial first gives a defined transport before saved flags or instrument
			// limits are applied, and its CheckedChanged handler disables the GPIB and IP fields.
			rbSerial.Checked = true;
			if (!btnWizDownloadFile.Enabled)
			{
				lblConnStatus.Visible = true;
				lblConnStatus.Text = CurveUser.ApplicationConnection.ErrorMessages?.FirstOrDefault()?.Error;
			}
			// With no saved configuration, the transports and baud rates follow the selected
			// instrument. Otherwise the saved values are restored.
			if (!savedConnection.LoadConnectionConfiguration())
			{
				ConfigureUIControlsBasedOnSelectedInstrument();
			}
			else
			{
				PopulateUIControlsFromAppSettings();
			}
		}

		/// <summary>
		/// Null until OpenFile gets a curve from the reader; the timer, the write page and Finish
		/// all read its Name.
		/// </summary>
		public Curve CurrentCurve { get; private set; }
		/// <summary>
		/// Set only when the TCP/IP option changes its checked state.
		/// </summary>
		public string CurrentInstrument { get; private set; }
		public IProgressReporter ProgressReporter { get; private set; }
		/// <summary>
		/// Updated on every page change by OnWizardPageChanged.
		/// </summary>
		public WizardPage CurrentPage { get; private set; }


		/// <summary>
		/// Because the method is async void, it returns to its caller at the first await, so the
		/// caller's try block does not see exceptions raised after that. FileNotFoundException
		/// derives from IOException, so its catch must come first; both disable Next and report the
		/// error.
		/// </summary>
		public async void OpenFile(string curveFilePath)
		{
			var fileReader = new FileReaderWindows();
			try
			{
				CurrentCurve = await fileReader.ReadFromFileAsync(curveFilePath);
				
					// Next is enabled and the page advances only when the reader returned a curve.
					// A null result leaves the page unchanged.
					if (CurrentCurve != null)
					{
						wizGetFile.NextButtonEnabled = eWizardButtonState.True;
						// Selecting the confirm page raises its AfterPageDisplayed event, which
						// starts the import timer because the old page is not the instrument page.
						wzMain.SelectedPage = wizConfirmFile;
					}
				
			}
			catch (FileNotFoundException ex)
			{
				wizGetFile.NextButtonEnabled = eWizardButtonState.False;
				LogAndShowError(ex);
			}
			catch (IOException ex)
			{
				wizGetFile.NextButtonEnabled = eWizardButtonState.False;
				LogAndShowError(ex);
			}
		}

		/// <summary>
		/// The message box is modal, so the log entry is written only after the user dismisses it.
		/// </summary>
		private static void LogAndShowError(Exception ex)
		{
			MessageBox.Show(ex.Message, Properties.Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			Logger.Error(ex.Message, ex);
		}

		/// <summary>
		/// The communicator is built unopened; ConfigureComm opens it.
		/// </summary>
		private static ICommunicator ConfigureTcpComm(string address)
		{
			return new TcpCommWindows(address);
		}

		private static GpibComm ConfigureGPIBComm(string address)
		{
			return new GpibComm(address);
		}

		internal static string GetModelNumberFromIDString(string idString)
		{
			// Returns the three characters right after "MODEL". For an ID reply containing
			// "MODEL123," it returns "123". Callers must confirm "MODEL" is present first, and at
			// least three characters must follow it, or Substring throws
			// ArgumentOutOfRangeException.
			return idString.Substring(idString.IndexOf("MODEL", StringComparison.Ordinal) + 5, 3);
		}

		/// <summary>
		/// The result goes into the shared curveLists field, not a return value, so
		/// PopulateCurveNameCombo and ResetUIControlsAfterCurveWrite can read it later.
		/// </summary>
		private async Task GetCurveNames()
		{
			curveLists = await GetCurveLists();
		}

		#region Event Handlers

		/// <summary>
		/// Also raised when WizardPrompt closes the form after the user declines another curve.
		/// </summary>
		private void OnWizardFormClosed(object sender, FormClosedEventArgs e)
		{
			// Closing the wizard exits the whole application.
			Application.Exit();
		}

		/// <summary>
		/// A null or empty name, as returned when no file is chosen, does nothing.
		/// </summary>
		private void BtnWizOpenFile_Click(object sender, EventArgs e)
		{
			try
			{
				var fileName = common.OpenFileDialog();
				if (!string.IsNullOrEmpty(fileName))
				{
					OpenFile(fileName);
				}
				
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.Error(ex.Message, ex);
			}
		}

		/// <summary>
		/// On a valid request, it stores the request on CurveUser and shows the serial number
		/// dialog modally, passing this form in.
		/// </summary>
		private void BtnWizDownloadFile_Click(object sender, EventArgs e)
		{
			try
			{
				var currentCurveRequest = common.GenerateFileRequest(CurveUser);
				// A null Message means the request was built; any text is shown as the error.
				if (currentCurveRequest.Message == null)
				{
					CurveUser.CurrentCurveRequest = currentCurveRequest;
					var dialog = new SerialNumberDialog(null, this);
					dialog.ShowDialog();
				}
				else
				{
					MessageBox.Show(currentCurveRequest.Message, Properties.Resources.ErrorCaption, MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			catch (Exception ex)
			{
				LogAndShowError(ex);
			}
		}

		private void ImportTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				// Each tick adds 5, so the bar reaches 100 after 20 ticks. The timer keeps the
				// default 100 ms interval, so that takes about two seconds.
				importProgress.Value = importProgress.Value + 5;
				lblPleaseWait.Text = "Please wait processing file: " + CurrentCurve.Name;
				if (importProgress.Value >= 100)
				{
					// The timer is stopped first so no further tick runs while the page is being
					// finished.
					timerImport.Enabled = false;
					wizGetFile.NextButtonEnabled = eWizardButtonState.True;
					wizGetFile.BackButtonEnabled = eWizardButtonState.False;
					wizGetFile.FinishButtonEnabled = eWizardButtonState.True;
					wizGetFile.CancelButtonEnabled = eWizardButtonState.True;
					lblPleaseWait.Text = "Processing complete. Click Next to continue...";
					// Resetting to 0 makes the next import start the bar from empty.
					importProgress.Value = 0;
					// The instrument list depends on whether the loaded curve is a spline, so it
					// is rebuilt once the curve is known.
					PopulateInstrumentsComboBox();
					// Advances from the confirm page to instrument selection.
					wzMain.NavigateNext();
				}
			}
			catch (Exception ex)
			{
				LogAndShowError(ex);
			}
		}

		/// <summary>
		/// Page names are compared in lower case here, unlike the exact-case checks in
		/// OnWizardPageChanged.
		/// </summary>
		private void OnWizardPageChanging(object sender, WizardCancelPageChangeEventArgs e)
		{
			// Moving forward onto file selection disables Next until OpenFile loads a curve.
			if (e.PageChangeSource == eWizardPageChangeSource.NextButton && e.NewPage.Name.ToLower() == "wizgetfile")
			{
				wizGetFile.NextButtonEnabled = eWizardButtonState.False;
			}
		}

		private void OnWizardPageChanged(object sender, WizardPageChangeEventArgs e)
		{
			CurrentPage = e.NewPage;
			// Going Back never leaves the user on the confirm page; they land on file selection
			// and must load the curve again.
			if (e.PageChangeSource == eWizardPageChangeSource.BackButton && e.NewPage.Name == "wizConfirmFile")
			{
				wzMain.SelectedPage = wizGetFile;
			}
			if (e.PageChangeSource == eWizardPageChangeSource.BackButton && e.NewPage.Name == "wizGetFile")
			{
				wzMain.SelectedPage = wizGetFile;
			}
		}

		private void ImportFilePageDisplayed(object sender, WizardPageChangeEventArgs e)
		{
			// The import animation is skipped when arriving from the instrument page, so only a
			// new file load runs it.
			if (e.OldPage.Name.ToLower() != "wizinstruments")
			{
				timerImport.Enabled = true;
				lblPleaseWait.Text = "Please wait...";
				// Next stays disabled on this page; when the bar fills, the timer moves the wizard
				// on with NavigateNext.
				wizConfirmFile.NextButtonEnabled = eWizardButtonState.False;
			}
			

		}

		/// <summary>
		/// Yes exits the whole application; No leaves the wizard on its current page.
		/// </summary>
		private void WizardMain_CancelButtonClick(object sender, CancelEventArgs e)
		{
			var result = MessageBox.Show("Do you wish to cancel this process?", "Smart Mode", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
				Application.Exit();
		}


		/// <summary>
		/// A fresh ConnectionConfiguration looks up the instrument named by the combo text; its
		/// baud list and transport flags then drive the baud combo and the radio buttons. Runs at
		/// startup, on every instrument selection change and after a failed Next.
		/// </summary>
		private void ConfigureUIControlsBasedOnSelectedInstrument()
		{
			try
			{
				var applicationSettings = new ConnectionConfiguration();
				var inst = applicationSettings.PopulateConfigurations(wizInstrumentComboBox.Text);
				PopulateBaudRateCombo(inst.SupportedBauds);
				SetEnabledCommOptions(inst);	
			}

			catch (Exception ex)
			{
				LogAndShowError(ex);
			}
		}

		/// <summary>
		/// Each fallback to serial happens before the option is disabled, so the checked button is
		/// never left disabled.
		/// </summary>
		private void SetEnabledCommOptions(Instrument inst)
		{
			try
			{
				rbTCPIP.Enabled = inst.TcpSupported;
				// If the checked transport is not supported by the new instrument, the selection
				// falls back to serial before the option is disabled.
				if (rbTCPIP.Checked && !inst.TcpSupported)
				{
					rbSerial.Checked = true;
				}

				rbGPIB.Enabled = inst.GPIBSupported;
				if (rbGPIB.Checked && !inst.GPIBSupported)
				{
					rbSerial.Checked = true;
				}
				rbSerial.Enabled = inst.SerialSupported;
			}
			catch (Exception ex)
			{
				LogAndShowError(ex);
			}
		}

		/// <summary>
		/// Ports are listed in the order the system returns them; the first is selected when any
		/// exist, and none leaves no selection.
		/// </summary>
		private void PopulateSerialComboBox()
		{
			foreach (var str in SerialPort.GetPortNames())
				cmbComPort.Items.Add(str);
			if (cmbComPort.Items.Count == 0)
			{
				cmbComPort.SelectedIndex = -1;
			}
			else
			{
				cmbComPort.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Example: with 9600 selected and a new list of 300, 1200 and 9600, 9600 stays selected;
		/// with a new list of 300 and 1200, 1200 is chosen because it is last.
		/// </summary>
		private void PopulateBaudRateCombo(IEnumerable<int> baudList)
		{
			var currentBaud = cmbBaudRate.SelectedItem;
			cmbBaudRate.Items.Clear();
			foreach (var baud in baudList)
				cmbBaudRate.Items.Add(baud);
			// The previous baud rate is kept when the new instrument supports it. Otherwise the
			// last entry is chosen; an empty list gives index -1, which clears the selection.
			if (currentBaud != null && cmbBaudRate.Items.Contains(currentBaud))
			{
				cmbBaudRate.SelectedItem = currentBaud;
			}
			else
			{
				cmbBaudRate.SelectedIndex = cmbBaudRate.Items.Count-1;
			}
		}

		/// <summary>
		/// Each entry is "PrisaDex Model " plus the trimmed model, so a list "123, 456" gives
		/// "PrisaDex Model 123" and "PrisaDex Model 456". Clearing and reselecting raises
		/// SelectedIndexChanged, which reruns the transport and baud setup for the new entry.
		/// </summary>
		private void PopulateInstrumentsComboBox()
		{
			wizInstrumentComboBox.Items.Clear();
			String[] models;

			if (CurrentCurve != null && CurrentCurve.IsSpline)
			{
				models = Properties.Resources.ValidSplineInstruments.Split(',');
			}
			else
			{
				models = Properties.Resources.SupportedInstruments.Split(',');
			}
			
			foreach (var model in models)
				wizInstrumentComboBox.Items.Add("PrisaDex Model " + model.Trim());
			// The saved instrument is restored only if it is in the current list, since the spline
			// list can exclude it. Otherwise the first model is selected.
			if (!string.IsNullOrEmpty(savedConnection?.InstrumentName) && wizInstrumentComboBox.Items.Contains(savedConnection.InstrumentName))
			{
				wizInstrumentComboBox.SelectedIndex = wizInstrumentComboBox.Items.IndexOf(savedConnection.InstrumentName);
			}
			else
			{
				wizInstrumentComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// CheckedChanged fires for both the button being checked and the one being unchecked, so
		/// SetOptionLayout runs twice per switch.
		/// </summary>
		private void RbSerial_CheckedChanged(object sender, EventArgs e)
		{
			var rb = (RadioButton)sender;
			SetOptionLayout(rb);
		}

		private void RbGPIB_CheckedChanged(object sender, EventArgs e)
		{
			var rb = (RadioButton)sender;
			SetOptionLayout(rb);
		}

		private void RbTCPIP_CheckedChanged(object sender, EventArgs e)
		{
			// Records the instrument text whenever TCP/IP is checked or unchecked.
			CurrentInstrument = wizInstrumentComboBox.Text;
			var rb = (RadioButton)sender;
			SetOptionLayout(rb);
		}

		/// <summary>
		/// Worked switch from serial to GPIB: serial unchecking enables the GPIB and IP fields,
		/// then GPIB checking disables IP, COM and baud, leaving only the GPIB address enabled.
		/// </summary>
		private void SetOptionLayout(RadioButton rb)
		{
			// Each branch only changes the fields of the other transports. Checking GPIB disables
			// the IP, COM and baud fields, and unchecking it turns them back on.
			if (rb.Name == rbSerial.Name)
			{
				txtGPIBAddress.Enabled = !rb.Checked;
				txtIPHostname.Enabled = !rb.Checked;
			}
			if (rb.Name == rbGPIB.Name)
			{
				txtIPHostname.Enabled = !rb.Checked;
				cmbComPort.Enabled = !rb.Checked;
				cmbBaudRate.Enabled = !rb.Checked;
			}
			if (rb.Name == rbTCPIP.Name)
			{
				cmbComPort.Enabled = !rb.Checked;
				cmbBaudRate.Enabled = !rb.Checked;
				txtGPIBAddress.Enabled = !rb.Checked;
			}
		}

		private void OnInstrumentSelectChanged(object sender, EventArgs e)
		{
			ConfigureUIControlsBasedOnSelectedInstrument();
		}

		/// <summary>
		/// DoTestConnect runs on a worker task. Settings are saved once it finishes without
		/// throwing, whatever its bool result, and the loader image is hidden on both the success
		/// and error paths.
		/// </summary>
		private async void BtnTestConnection_Click(object sender, EventArgs e)
		{
			
			try
			{
				if (grpConnection.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked) != null)
				{
					imgLoader.Visible = true;
					await Task.Factory.StartNew(DoTestConnect);
					SaveConnectionSettings();
					imgLoader.Visible = false;
				}
				else
				{
					// Reached when no transport in the group is checked; the catch below reports
					// it.
					throw new OperationFailedException("Please connect to an instrument.");
				}
			}
			catch (OperationFailedException ex)
			{
				imgLoader.Visible = false;
				LogAndShowError(ex);
			}
			finally
			{
				// Whatever the test opened is never kept; WizInstrumentNext makes its own
				// connection.
				instrument = null;
			}
		}

		/// <summary>
		/// All fields are saved, including those of unused transports. The baud combo's text comes
		/// from its numeric list because DisableEditing blocks typing.
		/// </summary>
		private void SaveConnectionSettings()
		{
			savedConnection.SerialEnabled = rbSerial.Checked;
			savedConnection.TcpEnabled = rbTCPIP.Checked;
			savedConnection.GPIBEnabled = rbGPIB.Checked;
			savedConnection.InstrumentName = wizInstrumentComboBox.Text;
			savedConnection.ComPort = cmbComPort.Text;
			// An empty baud field, or an empty or non-numeric GPIB field, leaves the previously
			// saved value unchanged.
			if (!string.IsNullOrEmpty(cmbBaudRate.Text))
			{
				savedConnection.BaudRate = int.Parse(cmbBaudRate.Text);
			}
			if (int.TryParse(txtGPIBAddress.Text, out var gpibAddress))
			{
				savedConnection.GPIBAddress = gpibAddress;
			}
			savedConnection.IpAddress = txtIPHostname.Text;
			savedConnection.SaveConnectionConfiguration();
		}

		#endregion Event Handlers

		/// <summary>
		/// With no slot list read yet, the combo is left as it is.
		/// </summary>
		private void PopulateCurveNameCombo()
		{
			if (curveLists != null)
			{
				cmbCurveNames.Items.Clear();
				foreach (var name in curveLists.UserCurveList)
					cmbCurveNames.Items.Add(name);
				// Selecting index 0 requires at least one user curve name; an empty list throws
				// ArgumentOutOfRangeException.
				cmbCurveNames.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Requires a connected instrument, since its communicator is passed to the new
		/// configuration.
		/// </summary>
		private void ChangeSelectedInstrument(string modelNumber)
		{
			// The model found on the wire replaces the chosen one, and the open communicator is
			// reused so no reconnect is needed. Changing the combo selection also reruns the
			// transport and baud setup.
			instrument = InstrumentConfigurator.ConfigureInstrument(modelNumber, instrument.Comm);
			wizInstrumentComboBox.SelectedIndex =
				wizInstrumentComboBox.Items.IndexOf("PrisaDex Model " + modelNumber);
		}

		/// <summary>
		/// Returns true only when the user answers Yes.
		/// </summary>
		internal static bool UserConfirmsNewInstrumentModelNumber(string modelNumber)
		{
			// The prompt is the warning text followed by the detected model number and a question
			// mark.
			var result = MessageBox.Show(Properties.Resources.IncorrectInstrumentWarning + modelNumber + "?",
				Properties.Resources.WarningCaption,
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			return result == DialogResult.Yes;
		}

		/// <summary>
		/// The instrument is disposed when the using block ends. A model mismatch disables Next on
		/// the instrument page and returns false; a reply without "MODEL" throws from
		/// InstrumentIDIsCorrect.
		/// </summary>
		private bool DoTestConnect()
		{
			using (var connectedInstrument = ConnectToInstrument())
			{
				var idString = connectedInstrument.Query(Properties.Resources.InstrumentIDQuery);
				if (!InstrumentIDIsCorrect(idString))
				{
					wizInstruments.NextButtonEnabled = eWizardButtonState.False;
						return false;
				}
				ShowSuccessfulConnectionMessage();
				return true;
			}
		}

		private void ShowSuccessfulConnectionMessage()
		{
			MessageBox.Show(Properties.Resources.SuccessfulConnectionMessage +
			                instrument.Query(Properties.Resources.InstrumentIDQuery));
		}

		/// <summary>
		/// The IOException guarantees "MODEL" is present before GetModelNumberFromIDString runs.
		/// For a reply containing "MODEL123," the extracted "123" is compared with the configured
		/// ModelNum.
		/// </summary>
		private bool InstrumentIDIsCorrect(string idString)
		{
			if (!idString.Contains("MODEL"))
			{
				throw new IOException(Properties.Resources.UnsupportedInstrumentErrorMessage);
			}
			var modelNum = GetModelNumberFromIDString(idString);
			return modelNum.Equals(instrument.ModelNum);
		}

		/// <summary>
		/// IO failures become OperationFailedException with the shared message, so callers catch
		/// one type. FileNotFoundException first shows the driver dialog, and its catch precedes
		/// IOException because it is the subclass. A null combo returns null.
		/// </summary>
		private Instrument ConnectToInstrument()
		{
			Instrument inst = null;
			try
			{
				var comm = ConfigureComm();
				if (wizInstrumentComboBox != null)
				{
					// The instrument is configured from the combo text together with the
					// communicator that is already open.
					inst = InstrumentConfigurator.ConfigureInstrument(wizInstrumentComboBox.Text, comm);
				}
			}
			catch (FileNotFoundException)
			{
				var drvrDlg = new DriverNotFoundDialog();
				drvrDlg.ShowDialog();
				throw new OperationFailedException(CannotConnectToInstrument);
			}
			catch (IOException)
			{
				throw new OperationFailedException(CannotConnectToInstrument);
			}
			return inst;
		}

		/// <summary>
		/// Exactly one branch runs, chosen by the checked transport. Errors from Open go to
		/// ConnectToInstrument, which wraps IO errors.
		/// </summary>
		private ICommunicator ConfigureComm()
		{
			ICommunicator comm;
			if (rbSerial.Checked)
			{
				// Convert.ToString turns a null selection, as when no COM port exists, into an
				// empty string.
				comm = ConfigureSerialComm(Convert.ToString(cmbComPort.SelectedItem));
			}
			else if (rbGPIB.Checked)
			{
				comm = ConfigureGPIBComm(txtGPIBAddress.Text);
			}
			else if (rbTCPIP.Checked)
			{
				comm = ConfigureTcpComm(txtIPHostname.Text);
			}
			else
			{
				// No checked transport means no communicator is opened.
				return null;
			}
			comm.Open();
			return comm;
		}

		/// <summary>
		/// The baud error is an OperationFailedException, which ConnectToInstrument does not catch,
		/// so it reaches the caller unchanged.
		/// </summary>
		private ICommunicator ConfigureSerialComm(string comPort)
		{
			if(cmbBaudRate.Text.Length > 0)
			{
				return new SerialComm(comPort, int.Parse(cmbBaudRate.Text));
			}
			else throw new OperationFailedException("Select baud rate.");
		}

		/// <summary>
		/// Example: with LastUserCurveLoc 60 and LastStandardCurveLoc 20, the bar's maximum is 60.
		/// The set is read on a worker task that reports progress through the same reporter.
		/// </summary>
		private async Task<CurveSet> GetCurveLists()
		{
			// The progress maximum is the higher of the last user and last standard curve
			// locations.
			ProgressReporter.StartProgress(Math.Max(instrument.LastUserCurveLoc, instrument.LastStandardCurveLoc), Properties.Resources.ReadingCurveNamesMessage);
			return await Task<CurveSet>.Factory.StartNew(() => InstrumentConfigurator.GetCurveSet(instrument, ProgressReporter));
		}

		/// <summary>
		/// ConnectToInstrument and GetInstrumentId run before the first await, so their
		/// OperationFailedException sets e.Cancel while the wizard is still inside this handler.
		/// LoadWritePage catches its own errors and moves to another page itself.
		/// </summary>
		private async void WizInstrumentNext(object sender, CancelEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			imgRetrieve.Visible = true;
			try
			{
				// Any earlier connection is released before reconnecting so the port or address is
				// free again.
				instrument?.Dispose();
				instrument = ConnectToInstrument();
				var idString = GetInstrumentId();
				await LoadWritePage(idString);
				// Runs after LoadWritePage returns, including when it reported its own error or
				// the user declined the detected model.
				SaveConnectionSettings();
			}
			catch (OperationFailedException ex)
			{
				// Cancelling keeps the wizard on the instrument page so the user can change the
				// connection.
				e.Cancel = true;
				LogAndShowError(ex);
				instrument?.Dispose();
				instrument = null;
				ConfigureUIControlsBasedOnSelectedInstrument();
			}
			finally
			{
				// Clears the connection progress whether the page loaded or failed.
				ProgressReporter.ResetProgress();
				Cursor.Current = Cursors.Arrow;
			}
		}

		private string GetInstrumentId()
		{
			try
			{
				// The ID query is tried at most twice. An empty reply counts as a failed attempt,
				// and any exception ends the loop and is wrapped.
				for (var i = 0; i < 2; i++)
				{
					var idString = instrument.Query(Properties.Resources.InstrumentIDQuery);
					if (!string.IsNullOrEmpty(idString))
					{
						return idString;
					}
				}
				
				
			}
			catch (Exception e)
			{
				throw new OperationFailedException(CannotConnectToInstrument, e);
			}
			throw new OperationFailedException(CannotConnectToInstrument);
		}

		private async Task LoadWritePage(string idString)
		{
			// Finish stays disabled until the curve slots have been read, and is restored to Auto
			// at the end of the try block.
			wizWriteFile.NextButtonVisible = eWizardButtonState.False;
			wizWriteFile.FinishButtonEnabled = eWizardButtonState.False;
			try
			{
				if (!InstrumentIDIsCorrect(idString))
				{
					var modelNumberFromIDString = GetModelNumberFromIDString(idString);
					// For a spline curve, a different model is accepted only if it appears in the
					// spline-capable list. Otherwise the write is refused before the user is
					// asked.
					if (CurrentCurve != null && CurrentCurve.IsSpline)
					{
						var supportedInstruments =
							Properties.Resources.ValidSplineInstruments.Split(',');
						if (
							!supportedInstruments.Any(modelNum => modelNum.Trim().Equals(modelNumberFromIDString)))
						{
							throw new NotSupportedException("Model " + modelNumberFromIDString + " found instead of Model " +
							                                instrument.ModelNum +
							                                ". This instrument does not support cubic spline curves");
						}
					}
					if (UserConfirmsNewInstrumentModelNumber(modelNumberFromIDString))
					{
						ChangeSelectedInstrument(modelNumberFromIDString);
					}
					else
					{
						// Declining the detected model sends the user back to the confirm page
						// instead of writing.
						wzMain.SelectedPage = wizConfirmFile;
						return;
					}
				}
				
				// Slot names are read only after the model check, from the instrument that
				// ChangeSelectedInstrument may have replaced.
				await GetCurveNames();
				PopulateCurveNameCombo();
				CurveOperationsTab.Select();
				// CurrentCurve must be set here; both names are trimmed before display.
				var message = "Write file: " + CurrentCurve.Name.Trim() + " to device: PrisaDex Model " + instrument.ModelNum.Trim() + ".";
				lblWriteNotice.Text = message;
				lblSelectCurve.Text = "Select Curve Location";
				cmbCurveNames.Enabled = true;
				imgRetrieve.Visible = false;
				wizWriteFile.FinishButtonEnabled = eWizardButtonState.Auto;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				Logger.Error(ex.Message, ex);
				// Set on any failure while preparing the write page.
				isInError = true;
				wzMain.SelectedPage = wizConfirmFile;
			}
		}

		/// <summary>
		/// Finish and Back are disabled before the write starts. The written flag decides whether
		/// the slot list is updated and the completion message shown, and WizardPrompt runs in
		/// every case.
		/// </summary>
		private async void OnFinishClick(object sender, CancelEventArgs e)
		{
			var written = false;
			try
			{
				ProgressReporter.ResetProgress();
				wizWriteFile.FinishButtonEnabled = eWizardButtonState.False;
				wizWriteFile.BackButtonEnabled = eWizardButtonState.False;
				// The target slot number is derived from the selected slot name.
				currentCurveLocation = common.GetLocationByCurveName(cmbCurveNames.SelectedItem.ToString());
				written = await WriteCurveToDevice();
			}
			catch (OperationFailedException ex)
			{
				LogAndShowError(ex);
			}
			catch (IOException ex)
			{
				LogAndShowError(ex);
			}
			finally
			{
				ProgressReporter.ResetProgress();
				// The slot list and the completion message follow a write that went through.
				if (written)
				{
					ResetUIControlsAfterCurveWrite();
					var message = "Curve file " + CurrentCurve.Name.Trim() + " write is complete for device PrisaDex Model " + instrument.ModelNum.Trim() + ".";
					MessageBox.Show(message, "Write Completed", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				WizardPrompt();

			}
		}

		/// <summary>
		/// Returns true only when the async write completes; OperationFailedException and
		/// IOException are reported and give false.
		/// </summary>
		private async Task<bool> WriteCurveToDevice()
		{
			var waiter = new WaiterWindows();
			var instrumentWriter = new InstrumentWriter(waiter, instrument);
			// From here on, progress is reported on the write page's bar instead of the connection
			// page's bar.
			ProgressReporter = new WindowsProgressReporter(WriteProgress, WriteProgressBarLabel);
			// The write progress maximum equals the curve's breakpoint count.
			ProgressReporter.StartProgress(CurrentCurve.NumBreakpoints, Properties.Resources.WritingBreakpointsMessage);
			try
			{
				await instrumentWriter.WriteCurveToInstrumentAsync(CurrentCurve, currentCurveLocation, ProgressReporter);
				return true;
			}
			catch (OperationFailedException ex)
			{
				LogAndShowError(ex);
			}
			catch (IOException ex)
			{
				LogAndShowError(ex);
			}
			return false;
		}

		/// <summary>
		/// Runs only after a write reports success.
		/// </summary>
		private void ResetUIControlsAfterCurveWrite()
		{
			try
			{
				// The cached slot list takes the new curve name, so loading another curve shows
				// the updated name.
				curveLists.OverWriteCurve(currentCurveLocation, CurrentCurve.Name);
			}
			catch (OperationFailedException e)
			{
				LogAndShowError(e);
			}
		}

		/// <summary>
		/// Yes returns to the welcome page and keeps the instrument field; the next Next on the
		/// instrument page disposes it before reconnecting. No closes the form, which exits the
		/// application through OnWizardFormClosed.
		/// </summary>
		private void WizardPrompt()
		{
			var result = MessageBox.Show("Would you like to load another curve file?", "Curve Handler Smart Mode", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (result == DialogResult.Yes)
			{
				wzMain.SelectedPage = wizWelcome;
				wizWelcome.BackButtonVisible = eWizardButtonState.False;
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// The help page path is relative, so it is resolved against the current working directory.
		/// </summary>
		private void Help(object sender, CancelEventArgs e)
		{
			System.Diagnostics.Process.Start(@"Resources\Help\SmartModeHelp\CurveHandlerSmartMode.htm");
		}

		/// <summary>
		/// Repeats the constructor's restore of saved settings or instrument defaults; only
		/// OperationFailedException and IOException are caught.
		/// </summary>
		private void CurveHandlerWizardLoad(object sender, EventArgs e)
		{
			try
			{
				rbSerial.Checked = true;
				if (!savedConnection.LoadConnectionConfiguration())
				{
					ConfigureUIControlsBasedOnSelectedInstrument();
				}
				else
				{
					PopulateUIControlsFromAppSettings();
				}
			}
			catch (OperationFailedException ex)
			{
				LogAndShowError(ex);
			}
			catch (IOException ex)
			{
				LogAndShowError(ex);
			}
		}

		/// <summary>
		/// The GPIB address is formatted with the invariant culture. The COM port and baud rate are
		/// restored only when at least one COM port exists.
		/// </summary>
		private void PopulateUIControlsFromAppSettings()
		{
			try
			{
				txtGPIBAddress.Text = savedConnection.GPIBAddress.ToString(CultureInfo.InvariantCulture);
				txtIPHostname.Text = savedConnection.IpAddress;
				if (cmbComPort.Items.Count > 0)
				{
					cmbComPort.SelectedIndex = 0;
					// The saved COM port is restored only if that port still exists; otherwise the
					// first port stays selected.
					if (!string.IsNullOrEmpty(savedConnection.ComPort) && cmbComPort.Items.IndexOf(savedConnection.ComPort) > 0)
					{
						cmbComPort.SelectedIndex = cmbComPort.Items.IndexOf(savedConnection.ComPort);
					}
					cmbBaudRate.SelectedItem = savedConnection.BaudRate;
				}
				// Checking a radio button unchecks the others in the same group, so the saved
				// flags are applied one after another.
				rbSerial.Checked = savedConnection.SerialEnabled;
				rbTCPIP.Checked = savedConnection.TcpEnabled;
				rbGPIB.Checked = savedConnection.GPIBEnabled;
			}
			catch (OperationFailedException ex)
			{
				LogAndShowError(ex);
			}
			catch (IOException ex)
			{
				LogAndShowError(ex);
			}
		}
		private void DisableEditing(object sender, KeyPressEventArgs e)
		{
			// Marking every key press handled keeps these combo boxes to list choices only.
			e.Handled = true;
		}

		/// <summary>
		/// Disposes the designer container, which owns the style manager and the import timer.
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
		/// Builds the five wizard pages in order (welcome, get file, confirm, instruments, write)
		/// and wires the handlers: page changing and changed, Next on the instrument page, Finish
		/// on the write page, the confirm page's display event, the timer tick, the radio buttons,
		/// the KeyPress blocks on the combos, and form load and close. The timer keeps its default
		/// interval, and the test connection button starts hidden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new ComponentResourceManager(typeof(CurveHandlerWizard));
			InstrumentComboBoxLabel = new LabelItem();
			itemContainer6 = new ItemContainer();
			labelItem1 = new LabelItem();
			InstrumentComboBox = new ComboBoxItem();
			CurveOperationsTab = new RibbonTabItem();
			styleManager1 = new StyleManager(components);
			labelItem3 = new LabelItem();
			label1 = new Label();
			wzMain = new Wizard();
			wizWelcome = new WizardPage();
			label2 = new Label();
			label3 = new Label();
			label4 = new Label();
			wizGetFile = new WizardPage();
			lblConnStatus = new Label();
			btnWizDownloadFile = new Button();
			btnWizOpenFile = new Button();
			wizConfirmFile = new WizardPage();
			lblPleaseWait = new Label();
			importProgress = new ProgressBar();
			wizInstruments = new WizardPage();
			imgLoader = new PictureBox();
			grpConnection = new GroupBox();
			label6 = new Label();
			label5 = new Label();
			ProgressBarLabel = new LabelX();
			ProgressBar = new ProgressBar();
			ConnectionStatusLabel = new Label();
			txtIPHostname = new TextBox();
			lblIPHostName = new Label();
			lblGPIBAddress = new Label();
			lblbaudRate = new Label();
			lblComPort = new Label();
			cmbBaudRate = new ComboBox();
			cmbComPort = new ComboBox();
			txtGPIBAddress = new TextBox();
			rbTCPIP = new RadioButton();
			rbGPIB = new RadioButton();
			rbSerial = new RadioButton();
			lblInstrument = new Label();
			wizInstrumentComboBox = new ComboBox();
			btnTestConnection = new Button();
			wizWriteFile = new WizardPage();
			lblWriteNotice = new Label();
			imgRetrieve = new PictureBox();
			WriteProgressBarLabel = new LabelX();
			WriteProgress = new ProgressBar();
			lblSelectCurve = new Label();
			cmbCurveNames = new ComboBox();
			timerImport = new Timer(components);
			wzMain.SuspendLayout();
			wizWelcome.SuspendLayout();
			wizGetFile.SuspendLayout();
			wizConfirmFile.SuspendLayout();
			wizInstruments.SuspendLayout();
			((ISupportInitialize)imgLoader).BeginInit();
			grpConnection.SuspendLayout();
			wizWriteFile.SuspendLayout();
			((ISupportInitialize)imgRetrieve).BeginInit();
			SuspendLayout();
			// 
			// InstrumentComboBoxLabel
			// 
			InstrumentComboBoxLabel.Name = "InstrumentComboBoxLabel";
			InstrumentComboBoxLabel.Text = "Instrument:";
			// 
			// itemContainer6
			// 
			itemContainer6.BackgroundStyle.CornerType = eCornerType.Square;
			itemContainer6.Name = "itemContainer6";
			itemContainer6.SubItems.AddRange(new BaseItem[] { labelItem1, InstrumentComboBox });
			itemContainer6.TitleStyle.CornerType = eCornerType.Square;
			itemContainer6.VerticalItemAlignment = eVerticalItemsAlignment.Middle;
			// 
			// labelItem1
			// 
			labelItem1.Name = "labelItem1";
			labelItem1.Text = "Instrument:";
			// 
			// InstrumentComboBox
			// 
			InstrumentComboBox.ComboWidth = 185;
			InstrumentComboBox.DropDownHeight = 106;
			InstrumentComboBox.Name = "InstrumentComboBox";
			InstrumentComboBox.Text = "comboBoxItem1";
			// 
			// CurveOperationsTab
			// 
			CurveOperationsTab.Checked = true;
			CurveOperationsTab.Name = "CurveOperationsTab";
			CurveOperationsTab.Text = "Curve Operations";
			// 
			// styleManager1
			// 
			styleManager1.ManagerColorTint = Color.Transparent;
			styleManager1.ManagerStyle = eStyle.Metro;
			styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(Color.FromArgb(241, 241, 241), Color.FromArgb(84, 118, 163));
			// 
			// labelItem3
			// 
			labelItem3.Name = "labelItem3";
			labelItem3.Text = "labelItem3";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(13, 13);
			label1.Name = "label1";
			label1.Size = new Size(103, 13);
			label1.TabIndex = 0;
			label1.Text = "Please Select a File:";
			// 
			// wzMain
			// 
			wzMain.BackColor = SystemColors.Control;
			wzMain.CancelButtonText = "Cancel";
			wzMain.Cursor = Cursors.Default;
			wzMain.Dock = DockStyle.Fill;
			wzMain.FinishButtonTabIndex = 3;
			wzMain.FooterStyle.BackColor = SystemColors.Control;
			wzMain.FooterStyle.BackColorGradientAngle = 90;
			wzMain.FooterStyle.BorderBottomWidth = 1;
			wzMain.FooterStyle.BorderColor = SystemColors.Control;
			wzMain.FooterStyle.BorderLeftWidth = 1;
			wzMain.FooterStyle.BorderRightWidth = 1;
			wzMain.FooterStyle.BorderTop = eStyleBorderType.Etched;
			wzMain.FooterStyle.BorderTopColor = SystemColors.Control;
			wzMain.FooterStyle.BorderTopWidth = 1;
			wzMain.FooterStyle.CornerType = eCornerType.Square;
			wzMain.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
			wzMain.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
			wzMain.ForeColor = SystemColors.ControlText;
			wzMain.HeaderCaptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			wzMain.HeaderDescriptionFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			wzMain.HeaderDescriptionIndent = 16;
			wzMain.HeaderImageVisible = false;
			wzMain.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
			wzMain.HeaderStyle.BackColorGradientAngle = 90;
			wzMain.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
			wzMain.HeaderStyle.BorderBottomWidth = 1;
			wzMain.HeaderStyle.BorderColor = SystemColors.Control;
			wzMain.HeaderStyle.BorderLeftWidth = 1;
			wzMain.HeaderStyle.BorderRightWidth = 1;
			wzMain.HeaderStyle.BorderTopWidth = 1;
			wzMain.HeaderStyle.CornerType = eCornerType.Square;
			wzMain.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
			wzMain.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
			wzMain.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			wzMain.Location = new Point(0, 0);
			wzMain.Name = "wzMain";
			wzMain.Size = new Size(609, 319);
			wzMain.TabIndex = 1;
			wzMain.WizardPages.AddRange(new WizardPage[] { wizWelcome, wizGetFile, wizConfirmFile, wizInstruments, wizWriteFile });
			wzMain.CancelButtonClick += WizardMain_CancelButtonClick;
			wzMain.HelpButtonClick += Help;
			wzMain.WizardPageChanging += OnWizardPageChanging;
			wzMain.WizardPageChanged += OnWizardPageChanged;
			// 
			// wizWelcome
			// 
			wizWelcome.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			wizWelcome.BackButtonVisible = eWizardButtonState.False;
			wizWelcome.BackColor = Color.White;
			wizWelcome.ColorSchemeStyle = eDotNetBarStyle.Office2010;
			wizWelcome.Controls.Add(label2);
			wizWelcome.Controls.Add(label3);
			wizWelcome.Controls.Add(label4);
			wizWelcome.FormCaption = "Curve Handler";
			wizWelcome.HelpButtonEnabled = eWizardButtonState.Auto;
			wizWelcome.HelpButtonVisible = eWizardButtonState.Auto;
			wizWelcome.InteriorPage = false;
			wizWelcome.Location = new Point(0, 0);
			wizWelcome.Name = "wizWelcome";
			wizWelcome.Size = new Size(609, 273);
			wizWelcome.Style.BackColor = Color.White;
			wizWelcome.Style.BackgroundImage = Properties.Resources.WizardSplashImg;
			wizWelcome.Style.BackgroundImagePosition = eStyleBackgroundImage.TopLeft;
			wizWelcome.Style.BorderBottom = eStyleBorderType.Double;
			wizWelcome.Style.CornerType = eCornerType.Square;
			wizWelcome.StyleMouseDown.CornerType = eCornerType.Square;
			wizWelcome.StyleMouseOver.CornerType = eCornerType.Square;
			wizWelcome.TabIndex = 10;
			wizWelcome.HelpButtonClick += Help;
			// 
			// label2
			// 
			label2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			label2.BackColor = Color.Transparent;
			label2.Font = new Font("Tahoma", 16F);
			label2.Location = new Point(210, 18);
			label2.Name = "label2";
			label2.Size = new Size(385, 66);
			label2.TabIndex = 0;
			label2.Text = "Load a temperature sensor curve";
			// 
			// label3
			// 
			label3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			label3.BackColor = Color.Transparent;
			label3.Location = new Point(210, 100);
			label3.Name = "label3";
			label3.Size = new Size(384, 141);
			label3.TabIndex = 1;
			label3.Text = "Curve Handler will guide you through the process of loading a temperature sensor curve to a PrisaDex temperature instrument";
			// 
			// label4
			// 
			label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			label4.BackColor = Color.Transparent;
			label4.Location = new Point(210, 250);
			label4.Name = "label4";
			label4.Size = new Size(120, 13);
			label4.TabIndex = 2;
			label4.Text = "To continue, click Next.";
			// 
			// wizGetFile
			// 
			wizGetFile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			wizGetFile.ColorSchemeStyle = eDotNetBarStyle.Office2010;
			wizGetFile.Controls.Add(lblConnStatus);
			wizGetFile.Controls.Add(btnWizDownloadFile);
			wizGetFile.Controls.Add(btnWizOpenFile);
			wizGetFile.FormCaption = "Curve Handler";
			wizGetFile.Location = new Point(7, 72);
			wizGetFile.Name = "wizGetFile";
			wizGetFile.PageDescription = "Select how you would like to import the file that will be written to the instrument.";
			wizGetFile.PageTitle = "Curve File Import";
			wizGetFile.Size = new Size(595, 189);
			wizGetFile.Style.CornerType = eCornerType.Square;
			wizGetFile.StyleMouseDown.CornerType = eCornerType.Square;
			wizGetFile.StyleMouseOver.CornerType = eCornerType.Square;
			wizGetFile.TabIndex = 13;
			// 
			// lblConnStatus
			// 
			lblConnStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblConnStatus.ForeColor = Color.Red;
			lblConnStatus.Location = new Point(293, 103);
			lblConnStatus.MinimumSize = new Size(200, 50);
			lblConnStatus.Name = "lblConnStatus";
			lblConnStatus.Size = new Size(245, 104);
			lblConnStatus.TabIndex = 14;
			lblConnStatus.TextAlign = ContentAlignment.MiddleLeft;
			lblConnStatus.Visible = false;
			// 
			// btnWizDownloadFile
			// 
			btnWizDownloadFile.BackgroundImage = Properties.Resources.Download_Curve1;
			btnWizDownloadFile.BackgroundImageLayout = ImageLayout.None;
			btnWizDownloadFile.ImageAlign = ContentAlignment.MiddleRight;
			btnWizDownloadFile.Location = new Point(296, 57);
			btnWizDownloadFile.Name = "btnWizDownloadFile";
			btnWizDownloadFile.Size = new Size(141, 43);
			btnWizDownloadFile.TabIndex = 6;
			btnWizDownloadFile.Text = "Download from Web";
			btnWizDownloadFile.TextAlign = ContentAlignment.MiddleRight;
			btnWizDownloadFile.UseVisualStyleBackColor = true;
			btnWizDownloadFile.Click += BtnWizDownloadFile_Click;
			// 
			// btnWizOpenFile
			// 
			btnWizOpenFile.BackgroundImage = Properties.Resources.import2;
			btnWizOpenFile.BackgroundImageLayout = ImageLayout.None;
			btnWizOpenFile.Location = new Point(108, 57);
			btnWizOpenFile.Name = "btnWizOpenFile";
			btnWizOpenFile.Size = new Size(141, 43);
			btnWizOpenFile.TabIndex = 5;
			btnWizOpenFile.Text = "Import from File";
			btnWizOpenFile.TextAlign = ContentAlignment.MiddleRight;
			btnWizOpenFile.UseVisualStyleBackColor = true;
			btnWizOpenFile.Click += BtnWizOpenFile_Click;
			// 
			// wizConfirmFile
			// 
			wizConfirmFile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			wizConfirmFile.ColorSchemeStyle = eDotNetBarStyle.Office2010;
			wizConfirmFile.Controls.Add(lblPleaseWait);
			wizConfirmFile.Controls.Add(importProgress);
			wizConfirmFile.FormCaption = "Curve Handler";
			wizConfirmFile.HelpButtonVisible = eWizardButtonState.False;
			wizConfirmFile.Location = new Point(7, 72);
			wizConfirmFile.Name = "wizConfirmFile";
			wizConfirmFile.PageDescription = "Please wait while load the file";
			wizConfirmFile.PageTitle = "Import Curve Files";
			wizConfirmFile.Size = new Size(595, 189);
			wizConfirmFile.Style.CornerType = eCornerType.Square;
			wizConfirmFile.StyleMouseDown.CornerType = eCornerType.Square;
			wizConfirmFile.StyleMouseOver.CornerType = eCornerType.Square;
			wizConfirmFile.TabIndex = 11;
			wizConfirmFile.AfterPageDisplayed += ImportFilePageDisplayed;
			// 
			// lblPleaseWait
			// 
			lblPleaseWait.AutoSize = true;
			lblPleaseWait.Location = new Point(67, 34);
			lblPleaseWait.MinimumSize = new Size(50, 0);
			lblPleaseWait.Name = "lblPleaseWait";
			lblPleaseWait.Size = new Size(76, 13);
			lblPleaseWait.TabIndex = 1;
			lblPleaseWait.Text = "Please Wait....";
			lblPleaseWait.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// importProgress
			// 
			importProgress.Location = new Point(70, 50);
			importProgress.Name = "importProgress";
			importProgress.Size = new Size(452, 23);
			importProgress.TabIndex = 0;
			// 
			// wizInstruments
			// 
			wizInstruments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			wizInstruments.ColorSchemeStyle = eDotNetBarStyle.Office2010;
			wizInstruments.Controls.Add(imgLoader);
			wizInstruments.Controls.Add(grpConnection);
			wizInstruments.Controls.Add(lblInstrument);
			wizInstruments.Controls.Add(wizInstrumentComboBox);
			wizInstruments.Controls.Add(btnTestConnection);
			wizInstruments.FormCaption = "Curve Handler";
			wizInstruments.Location = new Point(7, 72);
			wizInstruments.Name = "wizInstruments";
			wizInstruments.PageDescription = "Select an instrument from the list provided";
			wizInstruments.PageTitle = "Instrument Selection";
			wizInstruments.Size = new Size(595, 189);
			wizInstruments.Style.CornerType = eCornerType.Square;
			wizInstruments.StyleMouseDown.CornerType = eCornerType.Square;
			wizInstruments.StyleMouseOver.CornerType = eCornerType.Square;
			wizInstruments.TabIndex = 12;
			wizInstruments.NextButtonClick += WizInstrumentNext;
			// 
			// imgLoader
			// 
			imgLoader.BackColor = Color.Transparent;
			imgLoader.Image = (Image)resources.GetObject("imgLoader.Image");
			imgLoader.Location = new Point(433, 10);
			imgLoader.Name = "imgLoader";
			imgLoader.Size = new Size(25, 22);
			imgLoader.TabIndex = 13;
			imgLoader.TabStop = false;
			imgLoader.Visible = false;
			// 
			// grpConnection
			// 
			grpConnection.Controls.Add(label6);
			grpConnection.Controls.Add(label5);
			grpConnection.Controls.Add(ProgressBarLabel);
			grpConnection.Controls.Add(ProgressBar);
			grpConnection.Controls.Add(ConnectionStatusLabel);
			grpConnection.Controls.Add(txtIPHostname);
			grpConnection.Controls.Add(lblIPHostName);
			grpConnection.Controls.Add(lblGPIBAddress);
			grpConnection.Controls.Add(lblbaudRate);
			grpConnection.Controls.Add(lblComPort);
			grpConnection.Controls.Add(cmbBaudRate);
			grpConnection.Controls.Add(cmbComPort);
			grpConnection.Controls.Add(txtGPIBAddress);
			grpConnection.Controls.Add(rbTCPIP);
			grpConnection.Controls.Add(rbGPIB);
			grpConnection.Controls.Add(rbSerial);
			grpConnection.Location = new Point(3, 38);
			grpConnection.Name = "grpConnection";
			grpConnection.Size = new Size(587, 166);
			grpConnection.TabIndex = 2;
			grpConnection.TabStop = false;
			// 
			// label6
			// 
			label6.BackColor = SystemColors.ActiveCaptionText;
			label6.BorderStyle = BorderStyle.Fixed3D;
			label6.Location = new Point(364, 10);
			label6.Name = "label6";
			label6.Size = new Size(2, 120);
			label6.TabIndex = 17;
			// 
			// label5
			// 
			label5.BackColor = SystemColors.ActiveCaptionText;
			label5.BorderStyle = BorderStyle.Fixed3D;
			label5.Location = new Point(142, 10);
			label5.Name = "label5";
			label5.Size = new Size(2, 120);
			label5.TabIndex = 2;
			// 
			// ProgressBarLabel
			// 
			ProgressBarLabel.BackgroundStyle.CornerType = eCornerType.Square;
			ProgressBarLabel.Location = new Point(184, 143);
			ProgressBarLabel.Name = "ProgressBarLabel";
			ProgressBarLabel.Size = new Size(118, 17);
			ProgressBarLabel.TabIndex = 16;
			ProgressBarLabel.Visible = false;
			// 
			// ProgressBar
			// 
			ProgressBar.Location = new Point(308, 143);
			ProgressBar.Name = "ProgressBar";
			ProgressBar.Size = new Size(273, 17);
			ProgressBar.TabIndex = 15;
			ProgressBar.Visible = false;
			// 
			// ConnectionStatusLabel
			// 
			ConnectionStatusLabel.AutoSize = true;
			ConnectionStatusLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			ConnectionStatusLabel.Location = new Point(385, 70);
			ConnectionStatusLabel.Name = "ConnectionStatusLabel";
			ConnectionStatusLabel.Size = new Size(0, 13);
			ConnectionStatusLabel.TabIndex = 2;
			// 
			// txtIPHostname
			// 
			txtIPHostname.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			txtIPHostname.AutoCompleteSource = AutoCompleteSource.RecentlyUsedList;
			txtIPHostname.Location = new Point(455, 42);
			txtIPHostname.Name = "txtIPHostname";
			txtIPHostname.Size = new Size(126, 20);
			txtIPHostname.TabIndex = 11;
			// 
			// lblIPHostName
			// 
			lblIPHostName.AutoSize = true;
			lblIPHostName.Location = new Point(382, 46);
			lblIPHostName.Name = "lblIPHostName";
			lblIPHostName.Size = new Size(73, 13);
			lblIPHostName.TabIndex = 10;
			lblIPHostName.Text = "IP/Hostname:";
			// 
			// lblGPIBAddress
			// 
			lblGPIBAddress.AutoSize = true;
			lblGPIBAddress.Location = new Point(201, 46);
			lblGPIBAddress.Name = "lblGPIBAddress";
			lblGPIBAddress.Size = new Size(76, 13);
			lblGPIBAddress.TabIndex = 9;
			lblGPIBAddress.Text = "GPIB Address:";
			// 
			// lblbaudRate
			// 
			lblbaudRate.AutoSize = true;
			lblbaudRate.Location = new Point(6, 75);
			lblbaudRate.Name = "lblbaudRate";
			lblbaudRate.Size = new Size(61, 13);
			lblbaudRate.TabIndex = 8;
			lblbaudRate.Text = "Baud Rate:";
			lblbaudRate.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblComPort
			// 
			lblComPort.AutoSize = true;
			lblComPort.Location = new Point(10, 46);
			lblComPort.Name = "lblComPort";
			lblComPort.Size = new Size(56, 13);
			lblComPort.TabIndex = 7;
			lblComPort.Text = "COM Port:";
			lblComPort.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// cmbBaudRate
			// 
			cmbBaudRate.FormattingEnabled = true;
			cmbBaudRate.Location = new Point(69, 70);
			cmbBaudRate.Name = "cmbBaudRate";
			cmbBaudRate.Size = new Size(64, 21);
			cmbBaudRate.TabIndex = 6;
			cmbBaudRate.KeyPress += DisableEditing;
			// 
			// cmbComPort
			// 
			cmbComPort.FormattingEnabled = true;
			cmbComPort.Location = new Point(69, 42);
			cmbComPort.Name = "cmbComPort";
			cmbComPort.Size = new Size(64, 21);
			cmbComPort.TabIndex = 5;
			cmbComPort.KeyPress += DisableEditing;
			// 
			// txtGPIBAddress
			// 
			txtGPIBAddress.Location = new Point(280, 42);
			txtGPIBAddress.Name = "txtGPIBAddress";
			txtGPIBAddress.Size = new Size(64, 20);
			txtGPIBAddress.TabIndex = 3;
			// 
			// rbTCPIP
			// 
			rbTCPIP.AutoSize = true;
			rbTCPIP.Location = new Point(383, 20);
			rbTCPIP.Name = "rbTCPIP";
			rbTCPIP.Size = new Size(61, 17);
			rbTCPIP.TabIndex = 2;
			rbTCPIP.Text = "TCP/IP";
			rbTCPIP.UseVisualStyleBackColor = true;
			rbTCPIP.CheckedChanged += RbTCPIP_CheckedChanged;
			// 
			// rbGPIB
			// 
			rbGPIB.AutoSize = true;
			rbGPIB.Location = new Point(201, 19);
			rbGPIB.Name = "rbGPIB";
			rbGPIB.Size = new Size(50, 17);
			rbGPIB.TabIndex = 1;
			rbGPIB.Text = "GPIB";
			rbGPIB.UseVisualStyleBackColor = true;
			rbGPIB.CheckedChanged += RbGPIB_CheckedChanged;
			// 
			// rbSerial
			// 
			rbSerial.AutoSize = true;
			rbSerial.Checked = true;
			rbSerial.Location = new Point(7, 20);
			rbSerial.Name = "rbSerial";
			rbSerial.Size = new Size(51, 17);
			rbSerial.TabIndex = 0;
			rbSerial.TabStop = true;
			rbSerial.Text = "Serial";
			rbSerial.UseVisualStyleBackColor = true;
			rbSerial.CheckedChanged += RbSerial_CheckedChanged;
			// 
			// lblInstrument
			// 
			lblInstrument.AutoSize = true;
			lblInstrument.Location = new Point(-3, 14);
			lblInstrument.Name = "lblInstrument";
			lblInstrument.Size = new Size(64, 13);
			lblInstrument.TabIndex = 1;
			lblInstrument.Text = "Instruments:";
			// 
			// wizInstrumentComboBox
			// 
			wizInstrumentComboBox.BackColor = SystemColors.Window;
			wizInstrumentComboBox.FormattingEnabled = true;
			wizInstrumentComboBox.Location = new Point(63, 11);
			wizInstrumentComboBox.Name = "wizInstrumentComboBox";
			wizInstrumentComboBox.Size = new Size(235, 21);
			wizInstrumentComboBox.TabIndex = 0;
			wizInstrumentComboBox.SelectedIndexChanged += OnInstrumentSelectChanged;
			wizInstrumentComboBox.KeyPress += DisableEditing;
			// 
			// btnTestConnection
			// 
			btnTestConnection.Location = new Point(311, 10);
			btnTestConnection.Name = "btnTestConnection";
			btnTestConnection.Size = new Size(105, 23);
			btnTestConnection.TabIndex = 12;
			btnTestConnection.Text = "Test Connection";
			btnTestConnection.UseVisualStyleBackColor = true;
			btnTestConnection.Visible = false;
			btnTestConnection.Click += BtnTestConnection_Click;
			// 
			// wizWriteFile
			// 
			wizWriteFile.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			wizWriteFile.ColorSchemeStyle = eDotNetBarStyle.Office2010;
			wizWriteFile.Controls.Add(lblWriteNotice);
			wizWriteFile.Controls.Add(imgRetrieve);
			wizWriteFile.Controls.Add(WriteProgressBarLabel);
			wizWriteFile.Controls.Add(WriteProgress);
			wizWriteFile.Controls.Add(lblSelectCurve);
			wizWriteFile.Controls.Add(cmbCurveNames);
			wizWriteFile.FormCaption = "Curve Handler";
			wizWriteFile.Location = new Point(7, 72);
			wizWriteFile.Name = "wizWriteFile";
			wizWriteFile.PageDescription = "Select curve location to overwrite ";
			wizWriteFile.PageTitle = "Write Curve to Instrument";
			wizWriteFile.Size = new Size(595, 189);
			wizWriteFile.Style.CornerType = eCornerType.Square;
			wizWriteFile.StyleMouseDown.CornerType = eCornerType.Square;
			wizWriteFile.StyleMouseOver.CornerType = eCornerType.Square;
			wizWriteFile.TabIndex = 14;
			wizWriteFile.FinishButtonClick += OnFinishClick;
			// 
			// lblWriteNotice
			// 
			lblWriteNotice.AutoSize = true;
			lblWriteNotice.Location = new Point(177, 31);
			lblWriteNotice.Name = "lblWriteNotice";
			lblWriteNotice.Size = new Size(0, 13);
			lblWriteNotice.TabIndex = 6;
			// 
			// imgRetrieve
			// 
			imgRetrieve.Image = Properties.Resources.loader;
			imgRetrieve.Location = new Point(427, 52);
			imgRetrieve.Name = "imgRetrieve";
			imgRetrieve.Size = new Size(27, 18);
			imgRetrieve.TabIndex = 5;
			imgRetrieve.TabStop = false;
			imgRetrieve.Visible = false;
			// 
			// WriteProgressBarLabel
			// 
			WriteProgressBarLabel.BackgroundStyle.CornerType = eCornerType.Square;
			WriteProgressBarLabel.Location = new Point(59, 78);
			WriteProgressBarLabel.Name = "WriteProgressBarLabel";
			WriteProgressBarLabel.Size = new Size(112, 23);
			WriteProgressBarLabel.TabIndex = 4;
			// 
			// WriteProgress
			// 
			WriteProgress.Location = new Point(177, 77);
			WriteProgress.Name = "WriteProgress";
			WriteProgress.Size = new Size(243, 23);
			WriteProgress.TabIndex = 3;
			WriteProgress.Visible = false;
			// 
			// lblSelectCurve
			// 
			lblSelectCurve.AutoSize = true;
			lblSelectCurve.Location = new Point(62, 53);
			lblSelectCurve.Name = "lblSelectCurve";
			lblSelectCurve.Size = new Size(91, 13);
			lblSelectCurve.TabIndex = 2;
			lblSelectCurve.Text = "Retrieving Curves";
			// 
			// cmbCurveNames
			// 
			cmbCurveNames.Enabled = false;
			cmbCurveNames.FormattingEnabled = true;
			cmbCurveNames.Location = new Point(177, 50);
			cmbCurveNames.Name = "cmbCurveNames";
			cmbCurveNames.Size = new Size(243, 21);
			cmbCurveNames.TabIndex = 1;
			// 
			// timerImport
			// 
			timerImport.Tick += ImportTimer_Tick;
			// 
			// CurveHandlerWizard
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(609, 319);
			Controls.Add(wzMain);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			Name = "CurveHandlerWizard";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Curve Handler";
			FormClosed += OnWizardFormClosed;
			Load += CurveHandlerWizardLoad;
			wzMain.ResumeLayout(false);
			wizWelcome.ResumeLayout(false);
			wizGetFile.ResumeLayout(false);
			wizConfirmFile.ResumeLayout(false);
			wizConfirmFile.PerformLayout();
			wizInstruments.ResumeLayout(false);
			wizInstruments.PerformLayout();
			((ISupportInitialize)imgLoader).EndInit();
			grpConnection.ResumeLayout(false);
			grpConnection.PerformLayout();
			wizWriteFile.ResumeLayout(false);
			wizWriteFile.PerformLayout();
			((ISupportInitialize)imgRetrieve).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
