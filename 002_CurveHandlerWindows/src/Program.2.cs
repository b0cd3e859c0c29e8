using System;
using System.Windows.Forms;
using log4net.Config;

namespace CurveHandler.Windows
{
    public static class Program
    {
        private const string UnhandledExceptionErrorMessage = "An unhandled exception occurred.  The application must shut down.";
        private const string UnhandledExceptionCaption = "Error";

        [STAThread]
        public static void Main()
        {
            // Configure log4net first so the Logger used by the exception handlers below can
            // already write.
            XmlConfigurator.Configure();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ThreadException += ApplicationThreadException;
            // Catches exceptions from non-UI threads; the runtime still ends the process once this
            // handler returns.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            // Must be called before any window is created, so before Application.Run; otherwise it
            // throws. CatchException sends UI-thread exceptions to ApplicationThreadException.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            Application.Run(new CurveHandlerUIWindows());
        }

        private static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            MessageBox.Show(UnhandledExceptionErrorMessage, UnhandledExceptionCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Logger.Error(UnhandledExceptionErrorMessage, e.Exception);

            Application.Exit();
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(UnhandledExceptionErrorMessage, UnhandledExceptionCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Logger.Error(UnhandledExceptionErrorMessage, (Exception) e.ExceptionObject);

            Application.Exit();
        }

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(Program));
    }
}
