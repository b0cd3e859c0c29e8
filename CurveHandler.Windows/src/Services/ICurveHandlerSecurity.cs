using CurveHandler.PCL;

namespace CurveHandler.Windows.Services
{
    /// <summary>
    /// User identity and connection state. Both calls may reach the web service.
    /// </summary>
    public interface ICurveHandlerSecurity
    {
        /// <summary>
        /// Gets the user information for the application.
        /// </summary>
        /// <returns>User Object</returns>
        CurveUser GetUserInformation();

        /// <summary>
        /// Gets the application connection information. Determines whether web service or network is available.
        /// </summary>
        ApplicationConnection GetApplicationConnection();
    }
}
