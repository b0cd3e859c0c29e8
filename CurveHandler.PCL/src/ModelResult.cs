/*
 * Pairs a model string with an integer count.
 */
namespace CurveHandler.PCL {
    public class ModelResult {
        public string Model { get; set; }
        public int Count { get; set; }
    }
}
