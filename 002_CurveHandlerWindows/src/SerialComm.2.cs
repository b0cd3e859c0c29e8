#region Imports

using System;
using System.IO.Ports;
using CurveHandler.PCL;

#endregion

namespace CurveHandler.Windows
{
    /// <summary>
    /// Serial transport using 7 data bits, odd parity, 1 stop bit and no handshake. Failures are
    /// rethrown as OperationFailedException.
    /// </summary>
    public class SerialComm : ICommunicator
    {
        private const int Baud = 57600;
        private const string ConnectionError = "Unable to connect to the instrument.";
        private const string CommunicationError = "Unable to communicate with the instrument.";

        private readonly SerialPort port;

        public SerialComm(string portId)
        {
            try
            {
                // These port settings have to match the instrument's serial settings or replies
                // come back garbled. With a 2000 ms read timeout, a silent instrument surfaces as
                // TimeoutException in Read.
                port = new SerialPort(portId)
                {
                    BaudRate = Baud,
                    DataBits = 7,
                    StopBits = StopBits.One,
                    Parity = Parity.Odd,
                    ReadBufferSize = 512,
                    ReadTimeout = 2000,
                    Handshake = Handshake.None
                };                
            }
            catch (FormatException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
        }

        /// <summary>
        /// Same settings as the default constructor, but with a caller-chosen baud rate in place of
        /// 57600.
        /// </summary>
        public SerialComm(string portId, int baud)
        {
            try
            {
                port = new SerialPort(portId)
                {
                    BaudRate = baud,
                    DataBits = 7,
                    StopBits = StopBits.One,
                    Parity = Parity.Odd,
                    ReadBufferSize = 512,
                    ReadTimeout = 2000,
                    Handshake = Handshake.None
                };
            }
            catch (FormatException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
        }

        public void Open()
        {
            try
            {
                port.Open();
                // Bytes left over from earlier traffic are discarded, so the first Read does not
                // return a stale reply.
                port.DiscardInBuffer();
                port.DiscardOutBuffer();
            }
            catch (UnauthorizedAccessException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (ArgumentOutOfRangeException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (ArgumentException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (System.IO.IOException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
        }

        public void Close()
        {
            port.Close();
        }

        public string Read()
        {
            try
            {
                // ReadLine waits for the port's NewLine. Trim removes any leftover carriage return
                // or spaces around the reply.
                return port.ReadLine().Trim();
            }
            catch (System.IO.IOException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (InvalidOperationException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (TimeoutException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
        }

        public void Write(string command)
        {
            try
            {
                // WriteLine adds the port's NewLine itself, so command should not end with a
                // terminator of its own.
                port.WriteLine(command);
            }
            catch (System.IO.IOException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (ArgumentNullException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (InvalidOperationException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (TimeoutException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
        }

        /// <summary>
        /// A reply that takes longer than the read timeout raises OperationFailedException.
        /// </summary>
        public string Query(string command)
        {
            Write(command);
            return Read();
        }
    }
}
