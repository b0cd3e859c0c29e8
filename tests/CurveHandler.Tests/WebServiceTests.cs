/*
 * Calls the web service held by the Stands fixture, once for the verification-code limit and once
 * with the service stopped. With the service stopped, the test checks how the main window and the
 * wizard report it.
 */
using System;
using CurveHandler.Windows;
using CurveHandler.Windows.Services;
using Xunit;

namespace CurveHandler.Tests
{
    /// <summary>The program's web calls against the curve web service stand-in.</summary>
    [Collection("stands")]
    public class WebServiceTests
    {
        private readonly Stands stands;

        public WebServiceTests(Stands stands) { this.stands = stands; }

        [Fact]
        public void VerificationCodeIsIssuedUpToTheUsersLimit()
        {
            var user = new CurveHandlerSecurity().GetUserInformation();
            // A new unique user name starts the request count at zero, so earlier runs against the
            // shared service don't use up the limit.
            user.UserName = "limit-" + Guid.NewGuid().ToString("N");
            // With a limit of "2", the first two requests each get a code and the third gets only
            // a refusal message.
            user.MaxVCodeRequests = "2";
            var common = new Common();

            var first = common.GenerateFileRequest(user);
            Assert.Null(first.Message);
            // A code is exactly six digits, such as "042917".
            Assert.Matches("^[0-9]{6}$", first.VerificationCode);
            Assert.NotNull(common.GenerateFileRequest(user).VerificationCode);

            var third = common.GenerateFileRequest(user);
            Assert.Null(third.VerificationCode);
            Assert.Contains("No more verification codes", third.Message);
        }

        [Fact]
        public void StoppedServiceIsReportedAndDisablesWebDownload()
        {
            // The service is restarted in finally, even if an assertion fails, so later tests in
            // the collection find it running.
            stands.Web.Stop();
            try
            {
                Ui.Run(() =>
                {
                    var window = new CurveHandlerUIWindows();
                    var connection = window.CurveUser.ApplicationConnection;
                    // The window checks the API while it is being built, so constructing it after
                    // the stop is enough to see the failure; no click is needed.
                    Assert.False(connection.ApiIsAvailable);
                    Assert.Contains("API is currently not available", connection.ErrorMessages[0].Error);
                    Assert.False(Ui.Field<System.Windows.Forms.ToolStripButton>(window, "DownloadButton").Enabled);
                    // The first error text is shown unchanged in the status label, and the same
                    // text appears on the wizard's connection label.
                    Assert.Equal(connection.ErrorMessages[0].Error, Ui.Field<System.Windows.Forms.ToolStripLabel>(window, "ApiStatusLabel").Text);

                    var wizard = new CurveHandlerWizard();
                    Assert.False(Ui.Field<System.Windows.Forms.Button>(wizard, "btnWizDownloadFile").Enabled);
                    Assert.Equal(connection.ErrorMessages[0].Error, Ui.Field<System.Windows.Forms.Label>(wizard, "lblConnStatus").Text);
                });
            }
            finally
            {
                stands.StartWeb();
            }
        }
    }
}
