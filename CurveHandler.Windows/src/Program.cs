/*
 * Starts the Windows Forms application. It loads the log4net configuration, sets visual styles and
 * text rendering, and hooks handlers for unhandled exceptions on the UI thread and in the
 * AppDomain. It then runs the message loop on a CurveHandlerLauncher form. Both handlers show the
 * same error box and log the exception, but only the AppDomain handler then exits the application.
 */
using System;
using System.Windows.Forms;
using log4net;
using log4net.Config;

namespace CurveHandler.Windows
{
    public static class Program
    {
        private const string UnhandledExceptionErrorMessage = "An unhandled exception occurred.  The application must shut down.";
        private const string UnhandledExceptionCaption = "Error";
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Program));

        [STAThread]
        public static void Main()
        {
            XmlConfigurator.Configure();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += ApplicationThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            // This must run before any form is created, so it comes before Application.Run.
            // CatchException routes UI-thread exceptions to ThreadException.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.Run(new CurveHandlerLauncher());
        }

        /// <summary>
        /// This handles exceptions raised on the UI thread. The application keeps running after the
        /// message box is closed.
        /// </summary>
        private static void ApplicationThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            MessageBox.Show(UnhandledExceptionErrorMessage, UnhandledExceptionCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Logger.Error(UnhandledExceptionErrorMessage, e.Exception);
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(UnhandledExceptionErrorMessage, UnhandledExceptionCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Logger.Error(UnhandledExceptionErrorMessage, (Exception)e.ExceptionObject);
            Application.Exit();
        }
    }
}
