using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CurveHandler.PCL;

namespace CurveHandler.Windows {
    /// <summary>
    /// Connection settings for one instrument: which link types are enabled, the model name, serial
    /// port and baud rate, GPIB address and IP address. The settings are persisted as XML in the
    /// user's local application data folder.
    /// </summary>
    public class ConnectionConfiguration {
        public bool SerialEnabled {
            get {
                return serialEnabled;
            }

            set {
                // The change flag is raised only when the new value differs from the current one,
                // so assigning an unchanged value leaves a later save skipped.
                if (value != serialEnabled) {
                    serialEnabled = value;
                    connectionConfigurationChanged = true;
                }
            }
        }

        public bool GPIBEnabled {
            get {
                return gpibEnabled;
            }

            set {
                if (value != gpibEnabled) {
                    gpibEnabled = value;
                    connectionConfigurationChanged = true;
                }
            }
        }

        public bool TcpEnabled {
            get {
                return tcpEnabled;
            }

            set {
                if (value != tcpEnabled) {
                    tcpEnabled = value;
                    connectionConfigurationChanged = true;
                }
            }
        }

        public string InstrumentName {
            get {
                return instrumentName;
            }

            set {
                // String != compares contents, so assigning an equal string does not count as a
                // change, while going between null and text does.
                if (value != instrumentName) {
                    instrumentName = value;
                    connectionConfigurationChanged = true;
                }
            }
        }

        public string ComPort {
            get {
                return comPort;
            }

            set {
                if (value != comPort) {
                    comPort = value;
                    connectionConfigurationChanged = true;
                }
            }
        }

        public int BaudRate {
            get {
                return baudRate;
            }

            set {
                if (value != baudRate) {
                    baudRate = value;
                    connectionConfigurationChanged = true;
                }
            }
        }

        public int GPIBAddress {
            get {
                return gpibAddress;
            }

            set {
                if (value != gpibAddress) {
                    gpibAddress = value;
                    connectionConfigurationChanged = true;
                }
            }
        }

        public string IpAddress {
            get {
                return instrumentIpAddress;
            }

            set {
                if (value != instrumentIpAddress) {
                    instrumentIpAddress = value;
                    connectionConfigurationChanged = true;
                }
            }
        }

        /// <summary>
        /// The instrument described by the settings file of the named model, with no link attached.
        /// </summary>
        public Instrument PopulateConfigurations(string instrumentName) {
            return InstrumentConfigurator.ConfigureInstrument(instrumentName, null);
        }

        public bool SaveConnectionConfiguration() {
            StreamWriter writer = null;

            // Nothing is written unless a setter recorded a change. The flag is not cleared
            // afterwards, so every later call writes again and returns true.
            if (connectionConfigurationChanged) {
                try {
                    // XmlSerializer writes only the public read/write properties, so the private
                    // change flag is not part of the saved file.
                    XmlSerializer serializer = new XmlSerializer(typeof(ConnectionConfiguration));

                    // Passing false overwrites any existing file instead of appending to it. This
                    // is the same path LoadConnectionConfiguration reads from.
                    writer = new StreamWriter(Application.LocalUserAppDataPath + @"\CurveHandlerSettings.config", false);

                    serializer.Serialize(writer, this);
                }
                catch (InvalidOperationException e) {
                    MessageBox.Show(e.Message, ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Error(e.Message, e);
                }
                finally {
                    // The writer is still null if the StreamWriter constructor threw, so it is
                    // only closed when it was actually opened.
                    if (writer != null) {
                        writer.Close();
                    }
                }
            }

            return connectionConfigurationChanged;
        }


        public bool LoadConnectionConfiguration() {
            FileStream fileStream = null;
            bool loaded = false;

            try {
                XmlSerializer deserializer = new XmlSerializer(typeof(ConnectionConfiguration));

                FileInfo configFile = new FileInfo(Application.LocalUserAppDataPath + @"\CurveHandlerSettings.config");

                // A missing file is not an error: the method returns false and the current values
                // stay as they were.
                if (configFile.Exists) {
                    fileStream = configFile.OpenRead();
                    // Deserializing builds a separate temporary instance through the public
                    // setters, so that instance's change flag may be set, but this object's flag
                    // is not.
                    ConnectionConfiguration savedConfiguration = (ConnectionConfiguration)deserializer.Deserialize(fileStream);

                    // Values are copied into the backing fields rather than through the
                    // properties, so loading never marks this object as changed and does not
                    // trigger a save on its own.
                    serialEnabled = savedConfiguration.SerialEnabled;
                    gpibEnabled = savedConfiguration.GPIBEnabled;
                    tcpEnabled = savedConfiguration.TcpEnabled;
                    instrumentName = savedConfiguration.InstrumentName;
                    comPort = savedConfiguration.ComPort;
                    baudRate = savedConfiguration.BaudRate;
                    gpibAddress = savedConfiguration.GPIBAddress;
                    instrumentIpAddress = savedConfiguration.IpAddress;
                    // Set only after every value has been copied, so true means the whole saved
                    // configuration was applied.
                    loaded = true;
                }
            }
            catch (InvalidOperationException e) {
                MessageBox.Show(e.Message, ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(e.Message, e);
            }
            finally {
                if (fileStream != null) {
                    fileStream.Close();
                }
            }

            return loaded;
        }

        private const string ErrorCaption = "Error";
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(ConnectionConfiguration));

        /// <summary>
        /// Dirty flag raised by any setter that changes a value and read by
        /// SaveConnectionConfiguration. No code here resets it.
        /// </summary>
        private bool connectionConfigurationChanged = false;

        private bool serialEnabled = false;
        private bool gpibEnabled = false;
        private bool tcpEnabled = false;

        private string instrumentName;

        private string comPort;
        /// <summary>
        /// Stays 0 until it is set or loaded, as does gpibAddress.
        /// </summary>
        private int baudRate;

        private int gpibAddress;

        private string instrumentIpAddress;
    }
}
