/*
 * Drives the advanced-mode window through its controls, reaching private grid handlers by
 * reflection. The tests cover opening, downloading, editing, saving, connecting, reading, writing
 * and clearing. The helpers set up each step: Open and Connect return only once their conditions
 * hold, so the assertions after them see finished work. ChooseSlot and the other dialog handlers
 * must be set before the button that opens the dialog is pressed. Tests that reach the instrument
 * must connect first, and grid edits need an opened curve. Instrument state is checked through the
 * shared stands fixture, which keeps slot contents between tests in the collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CurveHandler.PCL;
using CurveHandler.Windows;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace CurveHandler.Tests
{
    /// <summary>The advanced-mode window, driven through its own buttons, grid and dialogs.</summary>
    [Collection("stands")]
    public class AdvancedModeTests
    {
        /// <summary>
        /// Injected by xUnit because the class belongs to the "stands" collection. The write test
        /// sends CRVPT? and CRVHDR? queries to its Instrument to see what actually landed in a
        /// slot.
        /// </summary>
        private readonly Stands stands;

        public AdvancedModeTests(Stands stands) { this.stands = stands; }

        /// <summary>
        /// Show, not ShowDialog, so the test keeps running with the window open.
        /// </summary>
        private static CurveHandlerUIWindows ShowWindow()
        {
            var window = new CurveHandlerUIWindows();
            window.Show();
            return window;
        }

        private static void Press(CurveHandlerUIWindows window, string name)
        {
            Ui.Field<ToolStripButton>(window, name).PerformClick();
        }

        private static void Open(CurveHandlerUIWindows window, string file)
        {
            // A failed read keeps CurrentCurve as it was, so the message count is the only way
            // this wait ends for a bad file.
            var previous = window.CurrentCurve;
            window.OpenFile(file);
            Ui.Until(() => window.CurrentCurve != previous || Ui.Messages.Count > 0);
        }

        private static void Connect(CurveHandlerUIWindows window, string transport, string address)
        {
            // Any transport other than "TCP" selects the GPIB radio button and address box.
            Ui.Field<ComboBox>(window, "InstrumentComboBox").SelectedItem = "PrisaDex Model 372";
            Ui.Field<RadioButton>(window, transport == "TCP" ? "TcpRadioButton" : "GpibRadioButton").Checked = true;
            Ui.Field<TextBox>(window, transport == "TCP" ? "IpAddressTextBox" : "GpibAddressTextBox").Text = address;
            Ui.Field<Button>(window, "ConnectButton").PerformClick();
            // Both outcomes end the wait once the progress bar is hidden: a failure leaves a
            // message, and a success enables the Read button.
            Ui.Until(() => !Ui.Field<ProgressBar>(window, "ProgressBar").Visible && (Ui.Messages.Count > 0 || Ui.Field<ToolStripButton>(window, "ReadButton").Enabled));
        }

        /// <summary>Answers the slot dialog with the given slot, and every dialog after it alike.</summary>
        private static void ChooseSlot(string slot)
        {
            Ui.OnDialog = form =>
            {
                // The slot text must match a combo item exactly, number and name together, such as
                // "26 - User Curve".
                Ui.Field<ComboBoxEx>(form, "CurveNamesComboBox").SelectedItem = slot;
                Ui.Field<ButtonX>(form, "OKButton").PerformClick();
            };
        }

        /// <summary>Reads a file off the UI thread, whose context the reader's await would need.</summary>
        private static Curve ReadFile(string file)
        {
            // Task.Run takes the Func<Task<Curve>> overload, so Result is the curve itself. The
            // await inside then runs on pool threads, and blocking here does not deadlock the UI
            // thread. A failed read surfaces as an AggregateException.
            return System.Threading.Tasks.Task.Run(() => new FileReaderWindows().ReadFromFileAsync(file)).Result;
        }

        private static void Grid(BreakpointGridView grid, string method, params object[] args)
        {
            // Looks up a non-public instance method by name only, so the named handler must not be
            // overloaded. The arguments are passed boxed, as the reflected signature expects.
            typeof(BreakpointGridView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, args);
        }

        [Fact]
        public void OpenShowsTheHeaderAndBreakpointsAndABadFileItsError()
        {
            Ui.Run(() =>
            {
                var window = ShowWindow();
                // The standard .340 file fills all five header boxes and the grid; the test
                // expects 2.6 as the sensor value in row 3.
                Open(window, Files.Copy("standard/X100001.340"));
                Assert.Equal("CX-1050-SD", Ui.Field<TextBox>(window, "CurveNameTextBox").Text);
                Assert.Equal("X100001", Ui.Field<TextBox>(window, "SerialNumberTextBox").Text);
                Assert.Equal("Log Ohms", Ui.Field<TextBox>(window, "UnitsTextBox").Text);
                Assert.Equal("325.000", Ui.Field<TextBox>(window, "LimitTextBox").Text);
                Assert.Equal("Negative", Ui.Field<TextBox>(window, "CoefficientTextBox").Text);
                var grid = Ui.Field<BreakpointGridView>(window, "BreakpointGrid");
                Assert.Equal(6, grid.Rows.Count);
                Assert.Equal(2.6, grid.Rows[3].Cells[1].Value);

                // A file holding only a header line cannot be read, and the window keeps the curve
                // it already had.
                Open(window, Files.Write("bad.curve", "Sensor Model:\tX\r\n"));
                Assert.StartsWith("An error occured while trying to read from the file.", Ui.Messages.Single());
                Assert.Equal("CX-1050-SD", window.CurrentCurve.Name);
            });
        }

        [Fact]
        public void DownloadOpensTheCurveFoundBySerialNumber()
        {
            Ui.Run(() =>
            {
                var window = ShowWindow();
                Ui.OnDialog = form =>
                {
                    // The serial number goes in first, Submit looks it up, and Import loads the
                    // curve it found.
                    Ui.Field<TextBox>(form, "txtSerialNumEntry").Text = "D100002";
                    Ui.Click(form, "btnSubmitSerial");
                    Ui.Click(form, "btnImport");
                };
                Press(window, "DownloadButton");
                Ui.Until(() => window.CurrentCurve != null);
                Assert.Equal("D100002", window.CurrentCurve.SerialNumber);
                Assert.Equal(5, Ui.Field<BreakpointGridView>(window, "BreakpointGrid").Rows.Count);
            });
        }

        [Fact]
        public void GridEditsChangeTheCurveAndItsChecksShowOnTheRow()
        {
            Ui.Run(() =>
            {
                var window = ShowWindow();
                Open(window, Files.Copy("standard/X100001.340"));
                var grid = Ui.Field<BreakpointGridView>(window, "BreakpointGrid");

                // Escape in a temperature cell keeps the row's own sensor, after a sensor edit in
                // another row as before any.
                var sensors = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value).ToList();
                // Column 1 holds the sensor value, column 2 the temperature, and column 0 the add
                // or delete button.
                grid.CurrentCell = grid.Rows[2].Cells[2];
                grid.BeginEdit(true);
                Grid(grid, "ProcessDialogKey", Keys.Escape);
                grid.CurrentCell = grid.Rows[1].Cells[1];
                grid.BeginEdit(true);
                grid.CurrentCell = grid.Rows[3].Cells[2];
                grid.BeginEdit(true);
                Grid(grid, "ProcessDialogKey", Keys.Escape);
                Assert.Equal(sensors, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));

                // Row 0 takes a new point: clicking its column-0 button adds the point, so the
                // grid grows from 6 to 7 rows and 1.5 becomes Breakpoints[0].
                grid.Rows[0].Cells[1].Value = "1.5";
                grid.Rows[0].Cells[2].Value = "400";
                Grid(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, 0));
                Ui.Until(() => grid.Rows.Count == 7);
                Assert.Equal(1.5, window.CurrentCurve.Breakpoints[0].Sensor);

                grid.CurrentCell = grid.Rows[2].Cells[2];
                grid.Rows[2].Cells[2].Value = "330";
                // DataGridViewCellEventArgs takes the column first, then the row. The test expects
                // the edit in grid row 2 to land on Breakpoints[1], one index below the row.
                Grid(grid, "OnRowValidated", new DataGridViewCellEventArgs(2, 2));
                Ui.Until(() => window.CurrentCurve.Breakpoints[1].Temperature == 330);

                int dialogs = 0;
                // Ticking the box on the first confirmation means the second delete asks nothing,
                // hence the one-dialog count.
                Ui.OnDialog = form =>
                {
                    dialogs++;
                    Ui.Field<CheckBox>(form, "DoNotShowAgainCheckBox").Checked = true;
                    Ui.Field<ButtonX>(form, "OKButton").PerformClick();
                };
                // Row 1 is deleted twice: first the 1.5 just added, then the first original point,
                // leaving 2.1, 2.6, 3.1, 3.6.
                Grid(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, 1));
                Ui.Until(() => grid.Rows.Count == 6);
                Grid(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, 1));
                Ui.Until(() => grid.Rows.Count == 5);
                Assert.Equal(1, dialogs);
                Assert.Equal(new[] { 2.1, 2.6, 3.1, 3.6 }, window.CurrentCurve.Breakpoints.Select(b => b.Sensor));

                var row = grid.Rows[0];
                // The temperature is set to 10 so that only the sign of -1 fails the check; each
                // case after this changes one cell.
                row.Cells[1].Value = "-1";
                row.Cells[2].Value = "10";
                Assert.False(grid.ValidateRow(row));
                Assert.Equal("Negative numbers not allowed", row.ErrorText);
                row.Cells[1].Value = null;
                Assert.False(grid.ValidateRow(row));
                Assert.Equal("No data in sensor unit column", row.ErrorText);
                row.Cells[1].Value = "0";
                row.Cells[2].Value = "0";
                Assert.False(grid.ValidateRow(row));
                Assert.StartsWith("All zeros not allowed", row.ErrorText);

                // The grid edits above are unsaved, so opening another file asks first. The test
                // declines to save, so the new curve loads and the prompt is the only message.
                Ui.Answer = "No";
                Open(window, Files.Copy("standard/D100002.curve"));
                Ui.Until(() => window.CurrentCurve.Name == "DT-670-SD");
                Assert.Equal("You have unsaved changes. Do you want to save your current changes?", Ui.Messages.Single());
            });
        }

        [Fact]
        public void SaveKeepsTheFilesFormatAndSaveAsTakesTheNamesExtension()
        {
            Ui.Run(() =>
            {
                var window = ShowWindow();
                var file = Files.Copy("standard/X100001.340");
                Open(window, file);
                var grid = Ui.Field<BreakpointGridView>(window, "BreakpointGrid");
                grid.Rows[0].Cells[1].Value = "1.5";
                grid.Rows[0].Cells[2].Value = "400";
                Grid(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, 0));
                // Seven rows hold six breakpoints, since row 0 is the entry row.
                Ui.Until(() => grid.Rows.Count == 7);

                Press(window, "SaveButton");
                // The saved .340 must list six breakpoints, one more than the file had, and the
                // added point at 400 must read back first.
                Ui.Until(() => File.ReadAllText(file).Contains("Number of Breakpoints:   6"));
                var saved = ReadFile(file);
                Assert.Equal(400, saved.Breakpoints[0].Temperature);

                var copy = Path.ChangeExtension(file, ".curve");
                Ui.OnDialog = form =>
                {
                    // Fills the file-name box of the save dialog, its only editable combo, then
                    // presses Save; '&' is stripped from the text because it marks a mnemonic.
                    Ui.All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = copy;
                    Ui.All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                };
                Press(window, "SaveAsButton");
                Ui.Until(() => File.Exists(copy) && new FileInfo(copy).Length > 0);
                // A .curve name gives the tab-separated header, although the curve came from a
                // .340 file.
                Assert.StartsWith("Sensor Model:\tCX-1050-SD", File.ReadAllText(copy));
                Assert.Equal(6, ReadFile(copy).NumBreakpoints);
            });
        }

        [Fact]
        public void ConnectReportsTheModelAndAFailedConnectionStaysNotConnected()
        {
            Ui.Run(() =>
            {
                var window = ShowWindow();
                var status = Ui.Field<Label>(window, "ConnectionStatusLabel");
                // GPIB address 5 fails, leaving the status unchanged and Read disabled.
                Connect(window, "GPIB", "5");
                Assert.Equal("Unable to connect to the instrument.", Ui.Messages.Single());
                Assert.Equal("Not connected", status.Text);
                Assert.False(Ui.Field<ToolStripButton>(window, "ReadButton").Enabled);

                // Cleared so that the empty check covers only the TCP attempt.
                Ui.Messages.Clear();
                Connect(window, "TCP", "127.0.0.1");
                Assert.Empty(Ui.Messages);
                Assert.Equal("Connected to Model 372", status.Text);
                window.Hide();

                // A new window starts with the last transport, address and instrument used, so
                // these choices outlive the window that made them.
                var next = ShowWindow();
                Assert.True(Ui.Field<RadioButton>(next, "TcpRadioButton").Checked);
                Assert.Equal("127.0.0.1", Ui.Field<TextBox>(next, "IpAddressTextBox").Text);
                Assert.Equal("PrisaDex Model 372", Ui.Field<ComboBox>(next, "InstrumentComboBox").Text);
            });
        }

        [Fact]
        public void ReadShowsTheChosenSlotAndAStandardCurveReadOnly()
        {
            Ui.Run(() =>
            {
                var window = ShowWindow();
                Connect(window, "GPIB", "12");
                ChooseSlot("1 - DT-470");
                Press(window, "ReadButton");
                var grid = Ui.Field<BreakpointGridView>(window, "BreakpointGrid");
                Ui.Until(() => window.CurrentCurve != null);
                Assert.Equal(6, grid.Rows.Count);
                Assert.Equal(0.09062, grid.Rows[1].Cells[1].Value);
                Assert.Equal(4.2, grid.Rows[5].Cells[2].Value);
                // A curve read from the instrument is shown read-only, with the add or delete
                // column hidden and the title marked.
                Assert.True(grid.ReadOnly);
                Assert.False(grid.Columns[0].Visible);
                Assert.EndsWith("READ ONLY", window.Text);

                // With AllowUserToAddRows off, the new-row placeholder stays out of Rows.Count.
                // Rebuild called with true hides column 0 on a fresh grid too, so the hiding comes
                // from Rebuild.
                var newGrid = new BreakpointGridView { AllowUserToAddRows = false };
                newGrid.Rebuild(new SilentProgress(), window.CurrentCurve, true);
                Assert.Equal(6, newGrid.Rows.Count);
                Assert.False(newGrid.Columns[0].Visible);

                // Opening a file brings back the editable layout and the file's own five rows.
                Open(window, Files.Copy("standard/D100002.curve"));
                Assert.Equal(5, grid.Rows.Count);
                Assert.True(grid.Columns[0].Visible);
            });
        }

        [Fact]
        public void WriteAsksBeforeOverwritingAndClearEmptiesTheSlot()
        {
            Ui.Run(() =>
            {
                // Answers yes to any question during the writes and the clear below.
                Ui.Answer = "Yes";
                var window = ShowWindow();
                Open(window, Files.Copy("standard/X100001.340"));
                Connect(window, "TCP", "127.0.0.1");
                ChooseSlot("26 - User Curve");
                Press(window, "WriteButton");
                var progressBar = Ui.Field<ProgressBar>(window, "ProgressBar");
                // The fifth point of slot 26 must hold 3.6 and 2, the file's last breakpoint, and
                // the progress bar must be gone before the header is checked.
                Ui.Until(() => stands.Instrument.Execute("CRVPT?26,5") == "3.6,2,0" && !progressBar.Visible);
                Assert.StartsWith("CX-1050-SD,X100001,4,", stands.Instrument.Execute("CRVHDR?26"));
                Assert.Empty(Ui.Messages);

                // After the write, the slot is listed under the written curve's name, so writing
                // again meets an occupied slot.
                ChooseSlot("26 - CX-1050-SD");
                Press(window, "WriteButton");
                Ui.Until(() => Ui.Messages.Count > 0);
                // Waits for the progress bar as well, so that the assertion runs after the write
                // has ended.
                Ui.Until(() => !progressBar.Visible);
                Assert.StartsWith("The instrument already has a curve saved", Ui.Messages.Single());

                Ui.Messages.Clear();
                Press(window, "ClearButton");
                // Clearing restores the "User Curve" header and zeroes the points; point 1 reads
                // "0,0,0".
                Ui.Until(() => stands.Instrument.Execute("CRVHDR?26").StartsWith("User Curve"));
                Assert.Equal("Do you really want to clear selected curve(s)?", Ui.Messages.Single());
                Assert.Equal("0,0,0", stands.Instrument.Execute("CRVPT?26,1"));
            });
        }
    }
}
