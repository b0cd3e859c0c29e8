using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CurveHandler.PCL;

namespace CurveHandler.Windows
{
    public class TcpCommWindows : ICommunicator
    {
        private const string ConnectionError = @"Unable to connect to the instrument.";
        private const string CommunicationError = @"Unable to communicate with the instrument.";
        private const string InvalidIpAddressError = "Unable to connect to the instrument, invalid IP address.";
        private const int Port = 7777;

        private readonly string hostName;

        public TcpCommWindows(string hostName)
        {
            this.hostName = hostName;
        }

        public NetworkStream Stream { get; set; }
        public StreamWriter Writer { get; set; }
        public StreamReader Reader { get; set; }
        public Socket TcpSocket { get; set; }

        /// <summary>
        /// Must succeed before Read, Write, Query or Close, which all use the objects created here.
        /// </summary>
        public void Open()
        {
            try
            {
                TcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Accepts either a host name or a literal address string.
                var ipAddresses = Dns.GetHostAddresses(hostName);

                // Tries each resolved address in turn on the fixed instrument port.
                TcpSocket.Connect(ipAddresses, Port);

                Stream = new NetworkStream(TcpSocket);
                Writer = new StreamWriter(Stream);
                Reader = new StreamReader(Stream);
            }
            catch(SocketException e)
            {
                // Socket and I/O failures are wrapped so callers only need to handle
                // OperationFailedException.
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (IOException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (FormatException e)
            {
                throw new OperationFailedException(InvalidIpAddressError, e);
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
                // Returns null when the instrument closes the connection.
                return Reader.ReadLine();
            }
            catch (IOException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
        }

        public string Query(string command)
        {
            Write(command);
            // Assumes the instrument answers each command with exactly one line; the reply must be
            // read before the next command is written.
            return Read();
        }

        public void Write(string command)
        {
            try
            {
                Writer.WriteLine(command);
                // StreamWriter buffers output, so without Flush the command never reaches the
                // instrument and Read blocks.
                Writer.Flush();
            }
            catch (IOException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
        }
    }
}
