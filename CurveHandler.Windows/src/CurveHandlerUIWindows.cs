/*
 * Keeps one curve open for editing and at most one connected instrument, together with the curve
 * names read from that instrument. The constructor fills the connection controls from the saved
 * configuration. Connect then opens a communicator, checks the instrument's ID and reads its curve
 * names on a background task, which enables the instrument buttons. Curves arrive from a file or
 * from an instrument slot through ShowCurve, which clears the dirty flag. Grid edits are applied
 * back to CurrentCurve and set the flag, and CurrentCurveMayBeReplaced checks it before any other
 * curve replaces the current one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CurveHandler.PCL;
using CurveHandler.Windows.Properties;
using CurveHandler.Windows.Services;
using log4net;

namespace CurveHandler.Windows
{
    /// <summary>
    /// Advanced mode: open, download, edit and save a curve file, and read, write and clear curves
    /// on an instrument.
    /// </summary>
    public partial class CurveHandlerUIWindows : Form
    {
        /// <summary>
        /// Shown by ClearButton_Click instead of the slot dialog when no user slot holds a curve.
        /// </summary>
        private const string NoUserCurvesMessage = "The instrument holds no user curves to clear.";
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CurveHandlerUIWindows));
        private readonly CurveHandlerSecurity curveHandlerSecurity = new CurveHandlerSecurity();
        private readonly Common common = new Common();
        /// <summary>
        /// Loaded once in the constructor and used to look up each model's capabilities. It is
        /// written back only after a connection succeeds.
        /// </summary>
        private readonly ConnectionConfiguration savedConnection = new ConnectionConfiguration();
        /// <summary>
        /// Drives ProgressBar and ProgressBarLabel, and is shared by connecting, reading, writing
        /// and grid rebuilds.
        /// </summary>
        private readonly IProgressReporter progressReporter;
        /// <summary>
        /// Stays null until a connect attempt completes, and curveSet is filled before this is set.
        /// The Read, Write and Clear handlers rely on both being non-null, which holds because
        /// ReportConnectionStatus enables those buttons only then.
        /// </summary>
        private Instrument instrument;
        private CurveSet curveSet;
        /// <summary>
        /// Set by grid edits and cleared by ShowCurve or a successful save.
        /// </summary>
        private bool curveIsDirty;
        /// <summary>
        /// Once the user ticks the box in the delete dialog, deletions stop asking for the rest of
        /// this window's life.
        /// </summary>
        private bool doNotAskBeforeDeletingPoints;

        public CurveHandlerUIWindows()
        {
            // Must run first, because every later step uses the controls it creates.
            InitializeComponent();
            // The grid's columns must exist before any Rebuild fills rows.
            BreakpointGrid.AddStandardColumnsToDataGridView();
            CurveUser = curveHandlerSecurity.GetUserInformation();
            progressReporter = new WindowsProgressReporter(ProgressBar, ProgressBarLabel);
            // Web download is offered only when the API check reported no errors; otherwise the
            // first error is shown in its place.
            DownloadButton.Enabled = CurveUser.ApplicationConnection.ErrorMessages == null;
            if (!DownloadButton.Enabled)
            {
                ApiStatusLabel.Text = CurveUser.ApplicationConnection.ErrorMessages.FirstOrDefault()?.Error;
            }
            // Ports are listed only once, so a port added later appears only in a new window.
            foreach (var port in SerialPort.GetPortNames())
            {
                ComPortComboBox.Items.Add(port);
            }
            // The resource is a comma-separated list whose entries are trimmed before the prefix
            // is added. For example, "A, B" gives two entries built from "A" and "B".
            foreach (var model in Resources.SupportedInstruments.Split(','))
            {
                InstrumentComboBox.Items.Add("PrisaDex Model " + model.Trim());
            }
            savedConnection.LoadConnectionConfiguration();
            // IndexOf returns -1 when no name was saved or the name is no longer listed, and
            // Math.Max then picks the first entry. Setting SelectedIndex runs
            // OnInstrumentSelectChanged, which fills the baud list before the baud restore below.
            int saved = InstrumentComboBox.Items.IndexOf(savedConnection.InstrumentName ?? string.Empty);
            InstrumentComboBox.SelectedIndex = Math.Max(saved, 0);
            GpibAddressTextBox.Text = savedConnection.GPIBAddress.ToString(CultureInfo.InvariantCulture);
            IpAddressTextBox.Text = savedConnection.IpAddress;
            // The saved port is restored only if it is still present on this machine.
            if (ComPortComboBox.Items.Contains(savedConnection.ComPort ?? string.Empty))
            {
                ComPortComboBox.SelectedItem = savedConnection.ComPort;
            }
            // If the chosen model does not offer the saved baud rate, the default picked by
            // OnInstrumentSelectChanged stays selected.
            if (BaudRateComboBox.Items.Contains(savedConnection.BaudRate))
            {
                BaudRateComboBox.SelectedItem = savedConnection.BaudRate;
            }
            // Each change to Checked runs OnTransportChanged, which enables the matching inputs.
            // Serial is used when neither of the other transports was saved.
            GpibRadioButton.Checked = savedConnection.GPIBEnabled;
            TcpRadioButton.Checked = savedConnection.TcpEnabled;
            SerialRadioButton.Checked = !GpibRadioButton.Checked && !TcpRadioButton.Checked;
            // No instrument exists yet, so this shows the not-connected text and disables the
            // instrument buttons.
            ReportConnectionStatus();
        }

        public CurveUser CurveUser { get; private set; }

        /// <summary>
        /// Null until the first curve is shown. The Save buttons start disabled and are enabled
        /// only by ShowCurve, so SaveCurve always finds a curve.
        /// </summary>
        public Curve CurrentCurve { get; private set; }

        /// <summary>
        /// Reads the curve file and shows it; a file the reader rejects shows the reader's error.
        /// </summary>
        public async void OpenFile(string path)
        {
            // Unsaved edits are saved or discarded before the file is read, and a cancel leaves
            // the current curve untouched. Only IOException is caught here.
            if (!await CurrentCurveMayBeReplaced())
            {
                return;
            }
            try
            {
                var curve = await new FileReaderWindows().ReadFromFileAsync(path);
                ShowCurve(curve, false);
            }
            catch (IOException ex)
            {
                LogAndShowError(ex);
            }
        }

        private static void LogAndShowError(Exception ex)
        {
            // Shown to the user first, then logged with its stack.
            MessageBox.Show(ex.Message, Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Logger.Error(ex.Message, ex);
        }

        /// <summary>
        /// Asks to save unsaved changes first; false when the user cancels or the save fails.
        /// </summary>
        private async Task<bool> CurrentCurveMayBeReplaced()
        {
            if (!curveIsDirty)
            {
                return true;
            }
            var answer = MessageBox.Show(Resources.SaveChangesPrompt, Resources.WarningCaption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // && binds tighter than ||. No gives true without saving, Yes gives the result of a
            // plain save, and Cancel gives false.
            return answer == DialogResult.No || answer == DialogResult.Yes && await SaveCurve(false);
        }

        /// <summary>
        /// The only place a curve becomes current. readOnly is true for standard slots read from an
        /// instrument, and it is passed on to the grid and shown in the title.
        /// </summary>
        private void ShowCurve(Curve curve, bool readOnly)
        {
            CurrentCurve = curve;
            curveIsDirty = false;
            CurveNameTextBox.Text = curve.Name;
            SerialNumberTextBox.Text = curve.SerialNumber;
            UnitsTextBox.Text = curve.GetUnitsType();
            LimitTextBox.Text = curve.Limit;
            CoefficientTextBox.Text = curve.GetCoefficientType();
            // Curves read from an instrument have no Filename, so the title shows their Name
            // instead.
            Text = "Curve Handler - " + (curve.Filename ?? curve.Name) + (readOnly ? " " + Resources.ReadOnlyTitleText : string.Empty);
            SaveButton.Enabled = SaveAsButton.Enabled = true;
            // Write needs both a curve and a connection, matching the rule in
            // ReportConnectionStatus.
            WriteButton.Enabled = instrument != null;
            BreakpointGrid.Rebuild(progressReporter, curve, readOnly);
        }

        /// <summary>
        /// Applies each grid change to CurrentCurve, using the grid's row index. A cancelled delete
        /// returns before the dirty flag is set and before the rebuild, so the curve stays
        /// unchanged.
        /// </summary>
        private void OnBreakpointTableChanged(object sender, BreakpointEventArgs e)
        {
            switch (e.EventType)
            {
                case BreakpointEventArgs.BreakpointTableEventType.BreakpointAdded:
                    CurrentCurve.AddBreakpoint(e.Breakpoint);
                    break;
                case BreakpointEventArgs.BreakpointTableEventType.BreakpointEdited:
                    CurrentCurve.EditBreakPoint(e.BreakpointIndex, e.Breakpoint);
                    break;
                case BreakpointEventArgs.BreakpointTableEventType.BreakpointDeleted:
                    if (!doNotAskBeforeDeletingPoints)
                    {
                        using (var dialog = new DeletePointConfirmationDialog())
                        {
                            if (dialog.ShowDialog(this) != DialogResult.OK)
                            {
                                return;
                            }
                            doNotAskBeforeDeletingPoints = dialog.DoNotAskAgain;
                        }
                    }
                    CurrentCurve.DeleteBreakpoint(e.BreakpointIndex);
                    break;
            }
            curveIsDirty = true;
            // Edits can change the coefficient type, so it is recomputed from the curve after
            // every change.
            CoefficientTextBox.Text = CurrentCurve.GetCoefficientType();
            // The grid is rebuilt once its own event handling has finished.
            BeginInvoke(new Action(() => BreakpointGrid.Rebuild(progressReporter, CurrentCurve, false)));
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            // An empty or null name means the dialog was cancelled.
            var fileName = common.OpenFileDialog();
            if (!string.IsNullOrEmpty(fileName))
            {
                OpenFile(fileName);
            }
        }

        private void DownloadButton_Click(object sender, EventArgs e)
        {
            var currentCurveRequest = common.GenerateFileRequest(CurveUser);
            // A non-null Message means no request could be made. The request is stored on
            // CurveUser before the modal serial-number dialog opens.
            if (currentCurveRequest.Message == null)
            {
                CurveUser.CurrentCurveRequest = currentCurveRequest;
                new SerialNumberDialog(this, null).ShowDialog(this);
            }
            else
            {
                MessageBox.Show(currentCurveRequest.Message, Resources.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private async void SaveButton_Click(object sender, EventArgs e)
        {
            await SaveCurve(false);
        }

        private async void SaveAsButton_Click(object sender, EventArgs e)
        {
            await SaveCurve(true);
        }

        /// <summary>
        /// Writes the curve to its file, asking for a name first when it has none or for Save As;
        /// the extension of the name decides the format.
        /// </summary>
        private async Task<bool> SaveCurve(bool askForName)
        {
            // Save on a curve with no file name behaves like Save As. The dialog starts with the
            // current name, if there is one.
            if (askForName || CurrentCurve.Filename == null)
            {
                using (var dialog = new SaveFileDialog { Filter = Resources.SaveFileDialogFilter, FileName = CurrentCurve.Filename ?? string.Empty })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    CurrentCurve.Filename = dialog.FileName;
                }
            }
            try
            {
                await new FileWriterWindows().WriteToFileAsync(CurrentCurve);
                curveIsDirty = false;
                // A successful save also drops any read-only suffix from the title.
                Text = "Curve Handler - " + CurrentCurve.Filename;
                return true;
            }
            catch (IOException ex)
            {
                LogAndShowError(ex);
                return false;
            }
        }

        private void OnInstrumentSelectChanged(object sender, EventArgs e)
        {
            try
            {
                // Gets the selected model's supported bauds and transports, then rebuilds the baud
                // list while keeping the previous choice if it is still offered.
                var inst = savedConnection.PopulateConfigurations(InstrumentComboBox.Text);
                var baudRate = BaudRateComboBox.SelectedItem;
                BaudRateComboBox.Items.Clear();
                foreach (var baud in inst.SupportedBauds)
                {
                    BaudRateComboBox.Items.Add(baud);
                }
                BaudRateComboBox.SelectedItem = baudRate;
                // When the previous baud is not in the new list, the last entry is selected. An
                // empty list leaves no selection.
                if (BaudRateComboBox.SelectedIndex < 0)
                {
                    BaudRateComboBox.SelectedIndex = BaudRateComboBox.Items.Count - 1;
                }
                SerialRadioButton.Enabled = inst.SerialSupported;
                GpibRadioButton.Enabled = inst.GPIBSupported;
                TcpRadioButton.Enabled = inst.TcpSupported;
                // && binds tighter than ||. If the checked transport is GPIB or TCP/IP and the new
                // model lacks it, selection falls back to Serial.
                if (!inst.GPIBSupported && GpibRadioButton.Checked || !inst.TcpSupported && TcpRadioButton.Checked)
                {
                    SerialRadioButton.Checked = true;
                }
            }
            catch (IOException ex)
            {
                LogAndShowError(ex);
            }
        }

        private void OnTransportChanged(object sender, EventArgs e)
        {
            // A radio change fires for both the unchecked and the checked button, and each run
            // enables only the inputs of the transport now checked.
            ComPortComboBox.Enabled = BaudRateComboBox.Enabled = SerialRadioButton.Checked;
            GpibAddressTextBox.Enabled = GpibRadioButton.Checked;
            IpAddressTextBox.Enabled = TcpRadioButton.Checked;
        }

        /// <summary>
        /// Connects over the chosen transport, checks the instrument's ID against the chosen model
        /// and reads its curve names.
        /// </summary>
        private async void ConnectButton_Click(object sender, EventArgs e)
        {
            // The old connection is dropped before the new attempt, so a failed attempt leaves the
            // window disconnected with its instrument buttons disabled.
            instrument?.Dispose();
            instrument = null;
            curveSet = null;
            ReportConnectionStatus();
            ICommunicator comm = null;
            try
            {
                if (SerialRadioButton.Checked)
                {
                    comm = new SerialComm(ComPortComboBox.Text, Convert.ToInt32(BaudRateComboBox.SelectedItem));
                }
                else if (GpibRadioButton.Checked)
                {
                    comm = new GpibComm(GpibAddressTextBox.Text);
                }
                else
                {
                    comm = new TcpCommWindows(IpAddressTextBox.Text);
                }
                comm.Open();
                var connected = InstrumentConfigurator.ConfigureInstrument(InstrumentComboBox.Text, comm);
                var idString = connected.Query(Resources.InstrumentIDQuery) ?? string.Empty;
                // A reply without "MODEL" is treated as unsupported. The IOException goes to the
                // catch below, which closes the communicator.
                if (!idString.Contains("MODEL"))
                {
                    throw new IOException(Resources.UnsupportedInstrumentErrorMessage);
                }
                var modelNumber = CurveHandlerWizard.GetModelNumberFromIDString(idString);
                // When the reported model differs from the chosen one, declining closes the link
                // and returns, though the finally block still runs. Accepting reconfigures the
                // same link for the reported model and selects it in the combo box, which
                // refreshes the baud and transport options.
                if (!modelNumber.Equals(connected.ModelNum))
                {
                    if (!CurveHandlerWizard.UserConfirmsNewInstrumentModelNumber(modelNumber))
                    {
                        comm.Dispose();
                        return;
                    }
                    connected = InstrumentConfigurator.ConfigureInstrument(modelNumber, comm);
                    InstrumentComboBox.SelectedItem = "PrisaDex Model " + modelNumber;
                }
                // The progress maximum is the higher of the last user slot and the last standard
                // slot.
                progressReporter.StartProgress(Math.Max(connected.LastUserCurveLoc, connected.LastStandardCurveLoc), Resources.ReadingCurveNamesMessage);
                // Curve names are read on a pool thread so the window stays responsive. instrument
                // is set only after the read completes, so the instrument buttons stay disabled
                // meanwhile.
                curveSet = await Task.Factory.StartNew(() => InstrumentConfigurator.GetCurveSet(connected, progressReporter));
                instrument = connected;
                // Settings are saved only after a connection fully succeeds.
                SaveConnectionSettings();
            }
            catch (Exception ex) when (ex is OperationFailedException || ex is IOException || ex is FormatException || ex is ArgumentException)
            {
                // The communicator is closed only on failure. On success it stays open for the
                // connected instrument.
                comm?.Dispose();
                LogAndShowError(ex);
            }
            finally
            {
                // Runs on every path, including the early return when the user declines the model
                // change.
                progressReporter.ResetProgress();
                ReportConnectionStatus();
            }
        }

        /// <summary>
        /// Decides which instrument buttons are enabled from the connection state and CurrentCurve.
        /// </summary>
        private void ReportConnectionStatus()
        {
            ConnectionStatusLabel.Text = instrument == null
                ? Resources.CurveHandlerUIWindows_ReportConnectionStatus_Not_connected
                : string.Format(Resources.CurveHandlerUIWindows_ReportConnectionStatus_Connected_to__Model_, "Model " + instrument.ModelNum);
            ReadButton.Enabled = ClearButton.Enabled = instrument != null;
            WriteButton.Enabled = instrument != null && CurrentCurve != null;
        }

        private void SaveConnectionSettings()
        {
            savedConnection.SerialEnabled = SerialRadioButton.Checked;
            savedConnection.GPIBEnabled = GpibRadioButton.Checked;
            savedConnection.TcpEnabled = TcpRadioButton.Checked;
            savedConnection.InstrumentName = InstrumentComboBox.Text;
            savedConnection.ComPort = ComPortComboBox.Text;
            savedConnection.BaudRate = Convert.ToInt32(BaudRateComboBox.SelectedItem);
            int gpibAddress;
            // A GPIB address that does not parse as an integer keeps the previously saved value.
            if (int.TryParse(GpibAddressTextBox.Text, out gpibAddress))
            {
                savedConnection.GPIBAddress = gpibAddress;
            }
            savedConnection.IpAddress = IpAddressTextBox.Text;
            savedConnection.SaveConnectionConfiguration();
        }

        /// <summary>
        /// Lets the user pick one of the given slots; -1 when cancelled.
        /// </summary>
        private int ChooseCurveLocation(IReadOnlyList<string> curveNames, out string curveName)
        {
            curveName = null;
            using (var dialog = new CurveNamesDialog())
            {
                dialog.PopulateCurveNameComboBox(curveNames);
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return -1;
                }
                curveName = dialog.SelectedCurve;
                // The slot number is derived from the chosen name by common, not from the position
                // in the list.
                return common.GetLocationByCurveName(curveName);
            }
        }

        private async void ReadButton_Click(object sender, EventArgs e)
        {
            string curveName;
            // Both standard and user slots are offered. The slot is chosen before the save prompt,
            // so cancelling the dialog never triggers a save.
            int location = ChooseCurveLocation(curveSet.StandardCurveList.Concat(curveSet.UserCurveList).ToList(), out curveName);
            if (location < 0 || !await CurrentCurveMayBeReplaced())
            {
                return;
            }
            try
            {
                // The point count is unknown before the read, so the maximum possible count is
                // used.
                progressReporter.StartProgress(InstrumentReader.MaxCurvePoints, Resources.ReadingBreakpointsMessage);
                var curve = await new InstrumentReader(instrument).ReadCurveFromInstrumentAsync(location, progressReporter);
                progressReporter.ResetProgress();
                // A slot inside the standard range opens read-only. For example, with a standard
                // range of 1 to 20, slot 5 is read-only and slot 21 is editable.
                ShowCurve(curve, location >= instrument.FirstStandardCurveLoc && location <= instrument.LastStandardCurveLoc);
            }
            catch (Exception ex) when (ex is OperationFailedException || ex is IOException || ex is FormatException)
            {
                progressReporter.ResetProgress();
                LogAndShowError(ex);
            }
        }

        private async void WriteButton_Click(object sender, EventArgs e)
        {
            string curveName;
            // Writes are offered only for user slots.
            int location = ChooseCurveLocation(curveSet.UserCurveList, out curveName);
            if (location < 0)
            {
                return;
            }
            // The overwrite warning appears only when the chosen slot currently holds a curve.
            if (curveSet.NonEmptyUserCurveList.Contains(curveName)
                && MessageBox.Show(Resources.OverWriteCurveWarning, Resources.WarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                progressReporter.StartProgress(CurrentCurve.NumBreakpoints, Resources.WritingBreakpointsMessage);
                await new InstrumentWriter(new WaiterWindows(), instrument).WriteCurveToInstrumentAsync(CurrentCurve, location, progressReporter);
                // The local name list is updated so later dialogs show the new name without
                // reading the instrument again.
                curveSet.OverWriteCurve(location, CurrentCurve.Name);
            }
            catch (Exception ex) when (ex is OperationFailedException || ex is IOException)
            {
                LogAndShowError(ex);
            }
            finally
            {
                progressReporter.ResetProgress();
            }
        }

        private async void ClearButton_Click(object sender, EventArgs e)
        {
            // Stops before the dialog when there is nothing to clear.
            if (curveSet.NonEmptyUserCurveList.Count == 0)
            {
                MessageBox.Show(NoUserCurvesMessage, Resources.WarningCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string curveName;
            // Only user slots that hold a curve are offered.
            int location = ChooseCurveLocation(curveSet.NonEmptyUserCurveList, out curveName);
            if (location < 0
                || MessageBox.Show(Resources.DeleteCurveConfirmation, Resources.WarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                await new InstrumentWriter(new WaiterWindows(), instrument).DeleteCurveFromInstrumentAsync(location, progressReporter);
                // The local list changes only after the instrument confirms the deletion.
                curveSet.DeleteCurve(location);
            }
            catch (Exception ex) when (ex is OperationFailedException || ex is IOException)
            {
                LogAndShowError(ex);
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the advanced window exits the whole application.
            instrument?.Dispose();
            Application.Exit();
        }
    }
}
