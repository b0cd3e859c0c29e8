/*
 * Fills a CurveUser with machine identity, configuration values and connection state, and checks
 * whether the network and the remote API can be reached. GetUserInformation reads the MAC address,
 * IP address, user name and app settings, and encrypts the configured API key. It then calls
 * GetApplicationConnection, which posts the encrypted key to the validatekey endpoint. Any
 * exception from that post is treated as the API being unavailable. Network and API failures are
 * recorded through the log4net Logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using CurveHandler.PCL;
using log4net;

namespace CurveHandler.Windows.Services
{
    public class CurveHandlerSecurity : ICurveHandlerSecurity
    {
        private static readonly ILog Logger =
            LogManager.GetLogger(typeof(CurveHandlerUIWindows));

        [DllImport("wininet.dll", SetLastError = true)]
        public static extern int InternetAttemptConnect(uint res);

        [DllImport("wininet.dll", SetLastError = true)]
        public static extern bool InternetGetConnectedState(out int flags,
            int reserved);


        /// <summary>
        /// Calls GetApplicationConnection, so this blocks on a web request. The IP address is the
        /// host's last resolved address, which is its only one on a single-address host.
        /// </summary>
        public CurveUser GetUserInformation()
        {
            var curveUser = new CurveUser();
            // Picks the first interface whose physical address text is not empty; the result is
            // null if no interface has one.
            curveUser.MacAddress = NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()).FirstOrDefault(address => address.Length > 0);
            // Last throws if the host name resolves to no addresses.
            curveUser.IpAddress = Dns.GetHostAddresses(Dns.GetHostName()).Last().ToString();
            curveUser.UserName = Environment.UserName;
            curveUser.NumberOfDownloads = 0;
            // Kept as the raw config string, which is null if the key is missing, and later sent
            // as a form field by GenerateFileRequest.
            curveUser.MaxVCodeRequests = ConfigurationManager.AppSettings["MaxVCodeRequests"];

            var encryptKey = new EncryptKey();

            // This encrypted value is what GenerateFileRequest sends as both the Authorization
            // header and the apikey field.
            var encryptedApiKey = encryptKey.Encrypt(ConfigurationManager.AppSettings["APIKey"]);

            curveUser.ApiKey = encryptedApiKey;
            curveUser.ApiBaseUri = ConfigurationManager.AppSettings["APIBaseURI"];
            curveUser.ApplicationConnection = GetApplicationConnection();
            return curveUser;
        }

        public ApplicationConnection GetApplicationConnection()
        {
            var applicationConnection = new ApplicationConnection();
            var errorList = new List<ErrorMessage>();

           

            // An offline result only adds an error and logs it; the API call below is still
            // attempted, and NetworkIsAvailable keeps its default value.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                errorList.Add(
                    new ErrorMessage
                    {
                        ApplicationInError = "CurveHandler",
                        Error = "The application is offline. Please verify you have an internet connection."
                    });
                Logger.Error("User has no network");
            }
            else
            {
                applicationConnection.NetworkIsAvailable = NetworkInterface.GetIsNetworkAvailable();
            }

           


            try
            {
                var encryptKey = new EncryptKey();

                var encryptedApiKey = encryptKey.Encrypt(ConfigurationManager.AppSettings["APIKey"]);

                using (var client = new System.Net.WebClient())
                {
                    client.Headers[HttpRequestHeader.Authorization] = encryptedApiKey;

                    var values = new System.Collections.Specialized.NameValueCollection
                    {
                        {"apikey", encryptedApiKey}
                    };

                    var serviceUrl = ConfigurationManager.AppSettings["APIBaseURI"] +
                                     "validatekey";
                    
                    // The response body is not read; ApiIsAvailable becomes true whenever
                    // UploadValues returns without throwing, and WebClient throws on error status
                    // codes.
                    var response = client.UploadValues(serviceUrl, "POST", values);
                }

                applicationConnection.ApiIsAvailable = true;
            }
            catch (Exception exception)
            {
                applicationConnection.ApiIsAvailable = false;
                errorList.Add(
                    new ErrorMessage
                    {
                        ApplicationInError = "CurveHandler",
                        Error =
                            "The accompanying PrisaDex API is currently not available. Please contact support."
                    });
                // The error list, including any offline entry added above, is attached to the
                // result only on this failure path.
                applicationConnection.ErrorMessages = errorList;
                Logger.Error(exception.Message, exception);
            }

            return applicationConnection;
        }
    }
}
