namespace CurveHandler.Windows
{
    using System;
    using System.IO.Ports;

    using CurveHandler.PCL;

    /// <summary>
    /// Handles communication with the instrument.
    /// </summary>
    public class SerialComm : ICommunicator, IDisposable
    {
        /// <summary>
        /// Baud rate of serial communication.
        /// </summary>
        private const int Baud = 57600;

        /// <summary>
        /// Connection error message.
        /// </summary>
        private const string ConnectionError = "Unable to connect to the instrument.";

        /// <summary>
        /// Communication error message.
        /// </summary>
        private const string CommunicationError = "Unable to communicate with the instrument.";

        /// <summary>
        /// The serial port.
        /// </summary>
        private readonly SerialPort port;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialComm"/> class.
        /// </summary>
        /// <exception cref="OperationFailedException">Thrown when the port is already open by another process, or the given name is invalid</exception>
        /// <param name="portId">The port id.</param>
        public SerialComm(string portId)
        {
            try
            {
                // 7 data bits, odd parity, one stop bit and no handshake must match the
                // instrument's serial settings, or replies are garbled or time out. Reads wait at
                // most 2000 ms.
                this.port = new SerialPort(portId)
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
            catch (ArgumentException e)
            {
                // The port is not opened here. A busy or missing port fails later in Open.
                throw new OperationFailedException(ConnectionError, e);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialComm"/> class.
        /// </summary>
        /// <exception cref="OperationFailedException">Thrown when the port is already open by another process, or the given name is invalid</exception>
        /// <param name="portId">The port id.</param>
        /// <param name="baud">The baud rate</param>
        public SerialComm(string portId, int baud)
        {
            try
            {
                // Same settings as the other constructor except for the caller's baud rate. Keep
                // the two in step.
                this.port = new SerialPort(portId)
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
            catch (ArgumentException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
        }

        /// <summary>
        /// Opens the serial port.
        /// </summary>
        /// <exception cref="OperationFailedException">Thrown when the serial port is already open or connection error occurs</exception>
        public void Open()
        {
            try
            {
                this.port.Open();
                // Discarding input stops bytes left from earlier traffic being read as the first
                // reply.
                this.port.DiscardInBuffer();
                this.port.DiscardOutBuffer();
            }
            catch (ArgumentOutOfRangeException e)
            {
                // Must stay before the ArgumentException catch. It derives from ArgumentException,
                // so the reverse order does not compile.
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (ArgumentException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (UnauthorizedAccessException e)
            {
                // Raised when another process already holds the port.
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (System.IO.IOException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
        }

        /// <summary>
        /// Closes the serial port, if it is open.
        /// </summary>
        public void Close()
        {
            this.port.Close();
        }

        /// <summary>
        /// Reads from the serial port.
        /// </summary>
        /// <returns>The output of the serial port.</returns>
        /// <exception cref="OperationFailedException">Thrown when a communication error occurs.</exception>
        public string Read()
        {
            try
            {
                // ReadLine blocks until the NewLine string, "\n" by default, arrives. Trim then
                // removes the trailing "\r", so "+1.234\r\n" returns "+1.234". No line within 2000
                // ms raises TimeoutException.
                return this.port.ReadLine().Trim();
            }
            catch (InvalidOperationException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (TimeoutException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (System.IO.IOException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
        }

        /// <summary>
        /// Writes to the serial port.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <exception cref="OperationFailedException">Thrown when a communication error occurs.</exception>
        public void Write(string command)
        {
            try
            {
                // WriteLine appends the port's NewLine, "\n" by default. The command is not
                // trimmed here, unlike in GpibComm.Write.
                this.port.WriteLine(command);
            }
            catch (InvalidOperationException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (TimeoutException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (ArgumentNullException e)
            {
                // Raised when command is null.
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (System.IO.IOException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
        }

        /// <summary>
        /// Query the serial port.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>The response from the instrument.</returns>
        /// <exception cref="OperationFailedException">Thrown when a communication error occurs.</exception>
        public string Query(string command)
        {
            this.Write(command);
            return this.Read();
        }

        /// <summary>
        /// Releases all resources used by Serial Port.
        /// </summary>
        public void Dispose()
        {
            // Closes the port if it is open.
            this.port?.Dispose();
        }
    }
}
