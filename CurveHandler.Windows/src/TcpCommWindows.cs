/*
 * Provides a line-based text channel to an instrument over TCP on fixed port 7777. Open resolves
 * the host, connects the socket and wraps it in a NetworkStream with a writer and a reader. Open
 * must run before Write, Read or Query, because those use the properties it sets. Socket, I/O and
 * format errors become OperationFailedException with a user-facing message. Dispose releases
 * whatever Open managed to create.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CurveHandler.PCL;

namespace CurveHandler.Windows
{
    public class TcpCommWindows : ICommunicator, IDisposable
    {
        private const string ConnectionError = "Unable to connect to the instrument.";
        private const string CommunicationError = "Unable to communicate with the instrument.";
        private const string InvalidIpAddressError = "Unable to connect to the instrument, invalid IP address.";
        private const int Port = 7777;
        private readonly string hostName;

        public TcpCommWindows(string hostName)
        {
            this.hostName = hostName;
        }

        public NetworkStream Stream { get; set; }
        public StreamWriter Writer { get; set; }
        public StreamReader Reader{ get; set; }
        public Socket TcpSocket { get; set; }

        public void Open()
        {
            try
            {
                TcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // GetHostAddresses accepts either a host name or an IP literal and may return
                // several addresses.
                var ipHostInfo = Dns.GetHostAddresses(hostName);
                // This Connect overload tries the resolved addresses in turn until one succeeds.
                TcpSocket.Connect(ipHostInfo, Port);
                Stream = new NetworkStream(TcpSocket);
                Writer = new StreamWriter(Stream);
                Reader = new StreamReader(Stream);
            }
            catch (SocketException ex)
            {
                throw new OperationFailedException(ConnectionError, ex);
            }
            catch (IOException ex)
            {
                throw new OperationFailedException(ConnectionError, ex);
            }
            catch (FormatException ex)
            {
                throw new OperationFailedException(InvalidIpAddressError, ex);
            }
        }

        public void Close()
        {
            TcpSocket.Close();
        }

        public string Read()
        {
            try
            {
                // ReadLine blocks until a full line arrives, and returns null once the remote end
                // has closed the stream.
                return Reader.ReadLine();
            }
            catch (IOException ex)
            {
                throw new OperationFailedException(CommunicationError, ex);
            }
        }

        /// <summary>
        /// Sends one command line and returns the next line received, so it assumes every reply is
        /// a single line.
        /// </summary>
        public string Query(string command)
        {
            Write(command);
            return Read();
        }

        public void Write(string command)
        {
            try
            {
                Writer.WriteLine(command);
                // StreamWriter buffers its output. Without Flush the command may never reach the
                // instrument, and a following Read would wait.
                Writer.Flush();
            }
            catch (IOException ex)
            {
                throw new OperationFailedException(CommunicationError, ex);
            }
        }

        /// <summary>
        /// The null-conditional calls let this work when Open never ran or failed partway.
        /// </summary>
        public void Dispose()
        {
            Stream?.Dispose();
            Writer?.Dispose();
            Reader?.Dispose();
            TcpSocket?.Dispose();
        }
    }
}
