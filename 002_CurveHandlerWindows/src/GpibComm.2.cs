#region Imports

using System;
using CurveHandler.PCL;
using NationalInstruments.NI4882;
using Device = NationalInstruments.NI4882.Device;

#endregion

namespace CurveHandler.Windows
{
    /// <summary>
    /// GPIB transport for the instrument. Every driver or bus failure is rethrown as
    /// OperationFailedException, so callers need to handle just one exception type.
    /// </summary>
    public class GpibComm : ICommunicator
    {
        /// <summary>
        /// Appended to every outgoing command. Callers pass bare commands with no line ending.
        /// </summary>
        private const string Terminator = "\r\n";
        private const string ConnectionError = "Unable to connect to the instrument.";
        private const string CommunicationError = "Unable to communicate with the instrument.";
        private const string InvalidGPIBAddressError = "Unable to connect to the instrument, Invalid GPIB address";

        /// <summary>
        /// The address text has to parse as a byte in the range 0 to 255. Text that is not a
        /// number, or that is out of range, such as "300", raises OperationFailedException with the
        /// invalid-address message.
        /// </summary>
        public GpibComm(string address)
        {
            try
            {
                Address = byte.Parse(address);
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
        
        public Device NiDevice { get; set; }

        public byte Address { get; set; }

        public void Open()
        {
            try
            {
                // The device is created on board 0 with secondary address 0 and a 10 second
                // timeout. A missing driver DLL shows up here as DllNotFoundException or
                // EntryPointNotFoundException.
                NiDevice = new Device(0, Address, 0, TimeoutValue.T10s);

            }
            catch (ArgumentException e)
            {
                throw new OperationFailedException(ConnectionError, e);
            }
            catch (DllNotFoundException e)
            {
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
        /// Close disposes the device, so the same object has to be reopened through Open before it
        /// is used again.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        public string Read()
        {
            try
            {
                return NiDevice.ReadString();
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

        public void Write(string command)
        {
            try
            {
                // Whitespace is trimmed so the command does not end up with a doubled line ending,
                // for example "CRVHDR? 21\n" is sent as "CRVHDR? 21\r\n".
                NiDevice.Write(command.Trim() + Terminator);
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
        /// Write and read are a single exchange. A read with no write before it blocks until the 10
        /// second timeout.
        /// </summary>
        public string Query(string command)
        {
            Write(command);
            return Read();
        }

        public void Dispose()
        {
            if (NiDevice != null)
            {
                NiDevice.Dispose();
            }
        }
    }
}
