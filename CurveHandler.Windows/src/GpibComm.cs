namespace CurveHandler.Windows
{
    using System;

    using CurveHandler.PCL;

    using NationalInstruments.NI4882;

    using Device = NationalInstruments.NI4882.Device;

    /// <summary>
    /// Handles communication with the instrument.
    /// </summary>
    public class GpibComm : ICommunicator, IDisposable
    {
        /// <summary>
        /// LHString terminating character.
        /// </summary>
        private const string Terminator = "\r\n";

        /// <summary>
        /// Connection error message.
        /// </summary>
        private const string ConnectionError = "Unable to connect to the instrument.";

        /// <summary>
        /// Communication error message.
        /// </summary>
        private const string CommunicationError = "Unable to communicate with the instrument.";

        /// <summary>
        /// Invalid GPIB address error message.
        /// </summary>
        private const string InvalidGPIBAddressError =
            "Unable to connect to the instrument, Invalid GPIB address";

        /// <summary>
        /// Initializes a new instance of the <see cref="GpibComm"/> class.
        /// </summary>
        /// <param name="address">The GPIB address.</param>
        /// <exception cref="OperationFailedException">If the given address is an invalid GPIB address.</exception>
        public GpibComm(string address)
        {
            try
            {
                // Accepts only decimal text from 0 to 255, so "abc" gives FormatException and
                // "300" gives OverflowException. A value such as "200" parses here and is checked
                // against the bus only when Open builds the Device.
                this.Address = byte.Parse(address);
            }
            catch (FormatException e)
            {
                throw new OperationFailedException(InvalidGPIBAddressError, e);
            }
            catch (OverflowException e)
            {
                throw new OperationFailedException(InvalidGPIBAddressError, e);
            }
        }

        /// <summary>
        /// Gets or sets the GPIB Device interface.
        /// </summary>
        public Device NiDevice { get; set; }

        /// <summary>
        /// Gets or sets the GPIB address.
        /// </summary>
        public byte Address { get; set; }

        /// <summary>
        /// Opens the GPIB line.
        /// </summary>
        /// <exception cref="OperationFailedException">Thrown when GPIB error occurs.</exception>
        public void Open()
        {
            try
            {
                // Board 0 and secondary address 0 are fixed, and only the primary address varies.
                // Each I/O call may wait up to 10 s before failing.
                this.NiDevice = new Device(0, this.Address, 0, TimeoutValue.T10s);
            }
            catch (ArgumentException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (DllNotFoundException e)
            {
                // DllNotFoundException and EntryPointNotFoundException come from the native
                // NI-488.2 library being absent or not matching. Every failure gets the same
                // message, and the inner exception keeps the real cause.
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (EntryPointNotFoundException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (GpibException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (InvalidOperationException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
        }

        /// <summary>
        /// Closes the GPIB line.
        /// </summary>
        public void Close()
        {
            // Disposes the Device. NiDevice still refers to it afterwards, so Open must run again
            // before further I/O.
            this.Dispose();
        }

        /// <summary>
        /// Reads from the GPIB line.
        /// </summary>
        /// <returns>The output of the GPIB line.</returns>
        /// <exception cref="OperationFailedException">Thrown when a GPIB error occurs.</exception>
        public string Read()
        {
            try
            {
                // Requires Open to have run, because NiDevice is null until then.
                return this.NiDevice.ReadString();
            }
            catch (ArgumentException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (DllNotFoundException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (EntryPointNotFoundException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (GpibException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (InvalidOperationException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
        }

        /// <summary>
        /// Writes to the GPIB line.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <exception cref="OperationFailedException">Thrown when a GPIB error occurs.</exception>
        public void Write(string command)
        {
            try
            {
                // Trim drops any line ending the caller added, so exactly one CRLF is sent. For
                // example, "CRVHDR?21 \n" becomes "CRVHDR?21\r\n".
                this.NiDevice.Write(command.Trim() + Terminator);
            }
            catch (ArgumentException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (DllNotFoundException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (EntryPointNotFoundException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (GpibException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
            catch (InvalidOperationException e)
            {
                throw new OperationFailedException(CommunicationError, e);
            }
        }

        /// <summary>
        /// Query the instrument.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>The response from the instrument.</returns>
        public string Query(string command)
        {
            // If the write throws, no read is attempted. The reply is whatever the device sends
            // next.
            this.Write(command);
            return this.Read();
        }

        /// <summary>
        /// Releases all resources used by GPIB port.
        /// </summary>
        public void Dispose()
        {
            // Before Open, NiDevice is null and this does nothing.
            this.NiDevice?.Dispose();
        }
    }
}
