/*
 * Opens the launcher on the UI thread through Ui.Run and checks that it finds the web API
 * available with no errors. It then clicks each mode button and checks that the matching window is
 * a visible open form.
 */
using System.Linq;
using System.Windows.Forms;
using CurveHandler.Windows;
using Xunit;

namespace CurveHandler.Tests
{
    [Collection("stands")]
    public class LauncherTests
    {
        public LauncherTests(Stands stands) { }

        [Fact]
        public void LauncherChecksTheApiAndItsButtonsOpenBothModes()
        {
            Ui.Run(() =>
            {
                var launcher = new CurveHandlerLauncher();
                launcher.Show();
                Assert.True(launcher.CurveUser.ApplicationConnection.ApiIsAvailable);
                Assert.Null(launcher.CurveUser.ApplicationConnection.ErrorMessages);

                Ui.Click(launcher, "btnWizard");
                // The wizard button hides the launcher, so it is shown again before the advanced
                // button is clicked.
                Assert.False(launcher.Visible);
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is CurveHandlerWizard && f.Visible);

                launcher.Show();
                Ui.Click(launcher, "btnAdvanced");
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is CurveHandlerUIWindows && f.Visible);
            });
        }
    }
}
