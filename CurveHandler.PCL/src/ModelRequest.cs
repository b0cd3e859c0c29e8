/*
 * Plain data holder for a curve request keyed by serial number and verification code, carrying the
 * curve file as bytes and as text along with its name, type and part number.
 */
namespace CurveHandler.PCL {
    public class ModelRequest {
        public string SerialNumber { get; set; }
        public string VerificationCode { get; set; }
        public string EmailAddress { get; set; }
        public string Message { get; set; }
        public string FileType { get; set; }
        public byte[] CurveFileBytes { get; set; }
        public string CurveFileText { get; set; }
        public string PartNumber { get; set; }
        public string CurveFileName { get; set; }
    }
}
