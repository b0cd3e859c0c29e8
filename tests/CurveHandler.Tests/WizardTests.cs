/*
 * Drives Smart Mode as a user would, through its wizard pages, buttons, fields and dialogs,
 * against the shared instrument and web service. Most tests reach the instruments page with
 * WizardOnInstrumentsPage and pick a model, transport and address with ChooseConnection. They then
 * press Next or Finish and use Ui.Until to wait for the page or control that signals the
 * asynchronous step has ended. Ui.Answer sets the reply to confirmation prompts, and the text of
 * each message shown ends up in Ui.Messages, which the tests check in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CurveHandler.PCL;
using CurveHandler.Windows;
using DevComponents.DotNetBar;
using Xunit;

namespace CurveHandler.Tests
{
    /// <summary>Smart Mode, driven through its own pages and buttons.</summary>
    [Collection("stands")]
    public class WizardTests
    {
        private readonly Stands stands;

        public WizardTests(Stands stands) { this.stands = stands; }

        /// <summary>
        /// Fetches a wizard page by its field name so tests can compare it with CurrentPage by
        /// reference.
        /// </summary>
        private static WizardPage Page(CurveHandlerWizard wizard, string name) => Ui.Field<WizardPage>(wizard, name);

        private static Button WizardButton(CurveHandlerWizard wizard, string name)
        {
            // The navigation buttons sit inside the wzMain control, not on the form, so every
            // child control is searched. Single throws if no button, or more than one, has the
            // name.
            return Ui.All(Ui.Field<Wizard>(wizard, "wzMain")).OfType<Button>().Single(b => b.Name == name);
        }

        /// <summary>Shows the wizard and loads the file, up to the instruments page.</summary>
        private static CurveHandlerWizard WizardOnInstrumentsPage(string curveFile)
        {
            var wizard = new CurveHandlerWizard();
            wizard.Show();
            // Next on the welcome page leads to the file page, which is where OpenFile is
            // accepted.
            WizardButton(wizard, "buttonNext").PerformClick();
            wizard.OpenFile(curveFile);
            // Loading the file and moving on do not finish at once, so this waits until the
            // instruments page is current.
            Ui.Until(() => wizard.CurrentPage == Page(wizard, "wizInstruments"));
            return wizard;
        }

        /// <summary>
        /// The model is given as its number only, for example "372". A transport of "TCP" picks the
        /// TCP radio button and the hostname box, and any other value picks GPIB and the GPIB
        /// address box.
        /// </summary>
        private static void ChooseConnection(CurveHandlerWizard wizard, string model, string transport, string address)
        {
            Ui.Field<ComboBox>(wizard, "wizInstrumentComboBox").SelectedItem = "PrisaDex Model " + model;
            Ui.Field<RadioButton>(wizard, transport == "TCP" ? "rbTCPIP" : "rbGPIB").Checked = true;
            Ui.Field<TextBox>(wizard, transport == "TCP" ? "txtIPHostname" : "txtGPIBAddress").Text = address;
        }

        [Fact]
        public void ImportedFileLeadsToTheInstrumentsPageAndABadFileStays()
        {
            Ui.Run(() =>
            {
                var wizard = new CurveHandlerWizard();
                wizard.Show();
                WizardButton(wizard, "buttonNext").PerformClick();
                Assert.Same(Page(wizard, "wizGetFile"), wizard.CurrentPage);
                // Next stays disabled until a valid file has been loaded.
                Assert.False(WizardButton(wizard, "buttonNext").Enabled);

                // A file that doesn't parse gives a format message and leaves the wizard on the
                // file page.
                wizard.OpenFile(Files.Write("bad.340", "not a curve"));
                Ui.Until(() => Ui.Messages.Count > 0);
                Assert.Contains("not in the correct format", Ui.Messages[0]);
                Assert.Same(Page(wizard, "wizGetFile"), wizard.CurrentPage);

                wizard.OpenFile(Files.Copy("spline/X100001.curve"));
                Ui.Until(() => wizard.CurrentPage == Page(wizard, "wizInstruments"));
                Assert.True(wizard.CurrentCurve.IsSpline);
                // After a spline file is loaded, only one model is offered.
                Assert.Equal(new object[] { "PrisaDex Model 372" }, Ui.Field<ComboBox>(wizard, "wizInstrumentComboBox").Items.Cast<object>());
            });
        }

        [Fact]
        public void DownloadFindsTheCurveBySerialNumberAndRecordsIt()
        {
            Ui.Run(() =>
            {
                var wizard = new CurveHandlerWizard();
                wizard.Show();
                WizardButton(wizard, "buttonNext").PerformClick();
                bool noMatchShown = false;
                // The dialog handler runs the serial-number dialog through three submits in order.
                // An empty entry gives a message, an unknown serial shows the no-file label, and
                // "X100001" is then found and imported.
                Ui.OnDialog = form =>
                {
                    var dialog = (SerialNumberDialog)form;
                    var serialNumber = Ui.Field<TextBox>(dialog, "txtSerialNumEntry");
                    serialNumber.Text = "";
                    Ui.Click(dialog, "btnSubmitSerial");
                    serialNumber.Text = "NO-SUCH-SERIAL";
                    Ui.Click(dialog, "btnSubmitSerial");
                    // Read right after the unknown serial is submitted, because the next submit
                    // could hide the label again.
                    noMatchShown = Ui.Field<Label>(dialog, "lblNoFileFound").Visible;
                    serialNumber.Text = "X100001";
                    Ui.Click(dialog, "btnSubmitSerial");
                    Ui.Click(dialog, "btnImport");
                };
                Ui.Click(wizard, "btnWizDownloadFile");
                Ui.Until(() => wizard.CurrentCurve != null);

                Assert.StartsWith("Please enter a valid serial number", Ui.Messages[0]);
                Assert.True(noMatchShown);
                Assert.Equal("X100001", wizard.CurrentCurve.SerialNumber);
                // The web service has to record a download keyed by the serial, with the
                // verification code of the wizard's current request.
                Assert.Contains(stands.Web.Downloads, d => d.Key == "X100001" && d.Value == wizard.CurveUser.CurrentCurveRequest.VerificationCode);
            });
        }

        [Fact]
        public void TransportOptionsFollowTheModelAndTheChoiceIsRestored()
        {
            Ui.Run(() =>
            {
                var wizard = WizardOnInstrumentsPage(Files.Copy("standard/X100001.340"));
                // For Model 211 with GPIB, the TCP and serial-port controls are disabled and only
                // the GPIB address box is usable.
                ChooseConnection(wizard, "211", "GPIB", "12");
                Assert.False(Ui.Field<RadioButton>(wizard, "rbTCPIP").Enabled);
                Assert.False(Ui.Field<TextBox>(wizard, "txtIPHostname").Enabled);
                Assert.False(Ui.Field<ComboBox>(wizard, "cmbComPort").Enabled);
                Assert.True(Ui.Field<TextBox>(wizard, "txtGPIBAddress").Enabled);

                ChooseConnection(wizard, "372", "TCP", "127.0.0.1");
                Assert.False(Ui.Field<TextBox>(wizard, "txtGPIBAddress").Enabled);
                WizardButton(wizard, "buttonNext").PerformClick();
                // Once the curve-name list is enabled, the connection has been made; this is the
                // point after which the choice is expected to be remembered.
                Ui.Until(() => Ui.Field<ComboBox>(wizard, "cmbCurveNames").Enabled);
                wizard.Dispose();

                // A new wizard that reaches the instruments page has to show the model, transport
                // and host used before.
                var next = WizardOnInstrumentsPage(Files.Copy("standard/X100001.340"));
                Assert.Equal("PrisaDex Model 372", Ui.Field<ComboBox>(next, "wizInstrumentComboBox").Text);
                Assert.True(Ui.Field<RadioButton>(next, "rbTCPIP").Checked);
                Assert.Equal("127.0.0.1", Ui.Field<TextBox>(next, "txtIPHostname").Text);
            });
        }

        [Fact]
        public void NextConnectsListsTheUserSlotsAndRefusesAWrongAddress()
        {
            Ui.Run(() =>
            {
                var wizard = WizardOnInstrumentsPage(Files.Copy("standard/X100001.340"));
                ChooseConnection(wizard, "372", "TCP", "127.0.0.2");
                WizardButton(wizard, "buttonNext").PerformClick();
                Assert.Equal("Unable to connect to the instrument.", Ui.Messages.Single());
                Assert.Same(Page(wizard, "wizInstruments"), wizard.CurrentPage);

                Ui.Messages.Clear();
                // Emptying the port list and choosing serial gives the same error, so a serial
                // choice with no port also stays put.
                Ui.Field<ComboBox>(wizard, "cmbComPort").Items.Clear();
                Ui.Field<RadioButton>(wizard, "rbSerial").Checked = true;
                WizardButton(wizard, "buttonNext").PerformClick();
                Assert.Equal("Unable to connect to the instrument.", Ui.Messages.Single());
                Assert.Same(Page(wizard, "wizInstruments"), wizard.CurrentPage);

                ChooseConnection(wizard, "372", "GPIB", "12");
                WizardButton(wizard, "buttonNext").PerformClick();
                Assert.Same(Page(wizard, "wizWriteFile"), wizard.CurrentPage);
                Ui.Until(() => Ui.Field<ComboBox>(wizard, "cmbCurveNames").Enabled);
                var slots = Ui.Field<ComboBox>(wizard, "cmbCurveNames").Items.Cast<string>().ToList();
                // The list holds only user slots, beginning at slot 21. StartsWith("1 - ") doesn't
                // match "21 - ", so the last check only excludes standard slot 1.
                Assert.Equal(39, slots.Count);
                Assert.StartsWith("21 - ", slots[0]);
                Assert.DoesNotContain(slots, slot => slot.StartsWith("1 - "));
            });
        }

        [Fact]
        public void AnotherModelIsAskedAboutAndRefusedForASplineCurve()
        {
            Ui.Run(() =>
            {
                // The answer "Yes" accepts the question about switching to the model that was
                // actually found.
                Ui.Answer = "Yes";
                var wizard = WizardOnInstrumentsPage(Files.Copy("standard/X100001.340"));
                ChooseConnection(wizard, "340", "GPIB", "12");
                WizardButton(wizard, "buttonNext").PerformClick();
                Ui.Until(() => Ui.Field<ComboBox>(wizard, "cmbCurveNames").Enabled);
                // The device at GPIB 12 on the default bus is a Model 372, so choosing 340 brings
                // a prompt, and after the "Yes" the model box shows Model 372.
                Assert.EndsWith("Continue with Model 372?", Ui.Messages.Single());
                Assert.Equal("PrisaDex Model 372", Ui.Field<ComboBox>(wizard, "wizInstrumentComboBox").Text);
                wizard.Dispose();
                Ui.Messages.Clear();

                // On the second bus, address 12 answers as a Model 340. A spline curve can't go
                // there, so the wizard refuses and returns to the confirm page.
                Environment.SetEnvironmentVariable("NI4882_BUS", Stands.SecondBus);
                try
                {
                    var splineWizard = WizardOnInstrumentsPage(Files.Copy("spline/X100001.curve"));
                    ChooseConnection(splineWizard, "372", "GPIB", "12");
                    WizardButton(splineWizard, "buttonNext").PerformClick();
                    Assert.Contains("Model 340 found instead of Model 372. This instrument does not support cubic spline curves", Ui.Messages.Single());
                    Assert.Same(Page(splineWizard, "wizConfirmFile"), splineWizard.CurrentPage);
                }
                finally
                {
                    // Cleared even if an assertion fails, so later tests use the default bus.
                    Environment.SetEnvironmentVariable("NI4882_BUS", null);
                }
            });
        }

        [Fact]
        public void FinishWritesTheCurveToTheChosenSlotAndOffersAnother()
        {
            Ui.Run(() =>
            {
                Ui.Answer = "Yes";
                var wizard = WizardOnInstrumentsPage(Files.Copy("standard/D100002.curve"));
                ChooseConnection(wizard, "372", "TCP", "127.0.0.1");
                WizardButton(wizard, "buttonNext").PerformClick();
                var slots = Ui.Field<ComboBox>(wizard, "cmbCurveNames");
                Ui.Until(() => slots.Enabled);
                // Slot 24 is picked by its list text while it still holds the default name.
                slots.SelectedItem = "24 - User Curve";
                WizardButton(wizard, "buttonFinish").PerformClick();
                Ui.Until(() => wizard.CurrentPage == Page(wizard, "wizWelcome"));

                Assert.Equal("Curve file DT-670-SD write is complete for device PrisaDex Model 372.", Ui.Messages[0]);
                Assert.Equal("Would you like to load another curve file?", Ui.Messages[1]);
                // The curve is checked on the instrument itself: the header begins with the file's
                // name and serial, and breakpoint 3 reads back as shown.
                Assert.StartsWith("DT-670-SD,D100002,2,", stands.Instrument.Execute("CRVHDR?24"));
                Assert.Equal("1.02,77,0", stands.Instrument.Execute("CRVPT?24,3"));
                var curveLists = Ui.Field<CurveSet>(wizard, "curveLists");
                // The wizard's own curve lists are refreshed after the write and now show slot 24
                // under the new name.
                Assert.Contains("24 - DT-670-SD", curveLists.NonEmptyUserCurveList);

                var failing = WizardOnInstrumentsPage(Files.Copy("standard/X100001.340"));
                ChooseConnection(failing, "372", "TCP", "127.0.0.1");
                WizardButton(failing, "buttonNext").PerformClick();
                Ui.Until(() => Ui.Field<ComboBox>(failing, "cmbCurveNames").Enabled);
                // Closing the connection after the slots have loaded makes the write at Finish
                // fail.
                Ui.Field<Instrument>(failing, "instrument").Comm.Close();
                Ui.Messages.Clear();
                WizardButton(failing, "buttonFinish").PerformClick();
                Ui.Until(() => failing.CurrentPage == Page(failing, "wizWelcome"));
                // The two messages must match exactly, in order: a failed write shows the error
                // and no completion message, then still offers another file and returns to the
                // welcome page.
                Assert.Equal(new[] { "Unable to communicate with the instrument.", "Would you like to load another curve file?" }, Ui.Messages);
            });
        }

        [Fact]
        public void CancelAsksBeforeItEndsAndHelpHasItsPage()
        {
            Ui.Run(() =>
            {
                var wizard = new CurveHandlerWizard();
                wizard.Show();
                Ui.Answer = "No";
                // Answering "No" to the cancel question keeps the wizard open; "Yes" then hides
                // it.
                WizardButton(wizard, "buttonCancel").PerformClick();
                Assert.Equal("Do you wish to cancel this process?", Ui.Messages.Single());
                Assert.True(wizard.Visible);

                Ui.Answer = "Yes";
                WizardButton(wizard, "buttonCancel").PerformClick();
                Assert.False(wizard.Visible);
            });
            // Checks on disk that the Smart Mode help page is present under the fixture's folder.
            Assert.True(File.Exists(Path.Combine(Stands.Folder, "Resources", "Help", "SmartModeHelp", "CurveHandlerSmartMode.htm")));
        }
    }
}
