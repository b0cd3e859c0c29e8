/*
 * Pairs an error text with the application that raised it.
 */
namespace CurveHandler.PCL {
    public class ErrorMessage {
        public string ApplicationInError { get; set; }
        public string Error { get; set; }
    }
}
