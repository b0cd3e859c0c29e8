/*
 * Bundles per-user session data: the current curve request, the requested calibration report, a
 * temporary file path, API key and base URI settings, a request limit and connection status. Other
 * code fills and reads it.
 */
namespace CurveHandler.PCL {
    public class CurveUser  {
        public string IpAddress { get; set; }
        public string UserName{ get; set; }
        public int NumberOfDownloads { get; set; }
        public string MacAddress { get; set; }
        public RequestingUser CurrentCurveRequest { get; set; }
        public CalibrationReport FileRequested { get; set; }
        public string FileTempPath { get; set; }
        public string ApiKey { get; set; }
        public string ApiBaseUri { get; set; }
        public string MaxVCodeRequests { get; set; }
        public ApplicationConnection ApplicationConnection { get; set; }
    }
}
