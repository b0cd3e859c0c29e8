/*
 * Plain data holder for one curve request, referenced from CurveUser.CurrentCurveRequest.
 */
namespace CurveHandler.PCL {
    public class RequestingUser {
        public int UserId { get; set; }
        public string Name { get; set; }
        public string LocalTime { get; set; }
        public string VerificationCode { get; set; }
        public string Message { get; set; }
    }
}
