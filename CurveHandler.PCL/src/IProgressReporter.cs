/*
 * Progress sink used by the reader and writer; StartProgress sets the maximum and status text.
 */
using System;

namespace CurveHandler.PCL {
    public interface IProgressReporter {
        IProgress<int> Progress { get; }
        string StatusMessage { set; }
        void StartProgress(int maxValue, string statusMessage);
        void ResetProgress();
    }
}
