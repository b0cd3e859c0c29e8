// Stand-in for the NI-488.2 GPIB driver library (not served by any registry): only the members
// that GpibComm calls. The "bus" is the instrument simulator reached over loopback; the endpoint
// comes from the NI4882_BUS environment variable (host:port), 127.0.0.1:7778 by default.
using System;
using System.IO;
using System.Net.Sockets;

namespace NationalInstruments.NI4882
{
    public enum TimeoutValue
    {
        None = 0,
        T1s = 11,
        T3s = 12,
        T10s = 13,
        T30s = 14
    }

    public class GpibException : Exception
    {
        public GpibException(string message) : base(message) { }
        public GpibException(string message, Exception inner) : base(message, inner) { }
    }

    /// <summary>
    /// A device on board <c>boardNumber</c> at a primary address. Opening it asks the bus for a
    /// listener at that address; with none there it fails as a real bus does, with GpibException.
    /// </summary>
    public class Device : IDisposable
    {
        private readonly TcpClient client;
        private readonly StreamReader reader;
        private readonly StreamWriter writer;

        public Device(int boardNumber, byte primaryAddress, byte secondaryAddress, TimeoutValue timeoutValue)
        {
            string endpoint = Environment.GetEnvironmentVariable("NI4882_BUS");
            if (string.IsNullOrEmpty(endpoint)) endpoint = "127.0.0.1:7778";
            int colon = endpoint.LastIndexOf(':');
            try
            {
                client = new TcpClient(endpoint.Substring(0, colon), int.Parse(endpoint.Substring(colon + 1)));
                int milliseconds = timeoutValue == TimeoutValue.T1s ? 1000 : timeoutValue == TimeoutValue.T3s ? 3000 : timeoutValue == TimeoutValue.T30s ? 30000 : 10000;
                client.ReceiveTimeout = milliseconds;
                var stream = client.GetStream();
                reader = new StreamReader(stream);
                writer = new StreamWriter(stream) { AutoFlush = true };
                writer.WriteLine("ADDR " + boardNumber + "," + primaryAddress + "," + secondaryAddress);
                if (reader.ReadLine() != "OK")
                {
                    throw new GpibException("No listener at GPIB address " + primaryAddress + ".");
                }
            }
            catch (Exception e) when (e is SocketException || e is IOException)
            {
                throw new GpibException("GPIB board " + boardNumber + " is not reachable.", e);
            }
        }

        public void Write(string data)
        {
            try
            {
                writer.Write(data);
            }
            catch (IOException e)
            {
                throw new GpibException("Write to the device failed.", e);
            }
        }

        public string ReadString()
        {
            try
            {
                string line = reader.ReadLine();
                if (line == null) throw new GpibException("The device did not answer.");
                return line;
            }
            catch (IOException e)
            {
                throw new GpibException("Read from the device timed out.", e);
            }
        }

        public void Dispose()
        {
            client?.Close();
        }
    }
}
