/*
 * Transport contract that Instrument forwards its Write, Read and Query calls to.
 */
using System;

namespace CurveHandler.PCL {
    public interface ICommunicator : IDisposable {
        void Open();
        void Close();
        string Read();
        string Query(string command);
        void Write(string command);
    }
}
