#region Imports

using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using CurveHandler.PCL;
using log4net;

#endregion

namespace CurveHandler.Windows
{
    /// <summary>
    /// Builds an Instrument from its settings file and reads the curve tables through the
    /// instrument's communicator.
    /// </summary>
    public class InstrumentConfigurator
    {
        #region Private Fields

        private const string CurveHeaderQuery = "CRVHDR?";
        private const string BreakpointQuery = "CRVPT?";
        private const string ErrorCaption = "Error";

        private static readonly ILog Logger =
            LogManager.GetLogger(typeof(InstrumentConfigurator));

        #endregion

        #region Public Methods

        public static Instrument ConfigureInstrument(string name, ICommunicator comm)
        {
            // The settings file is chosen by the last three characters of the name. A name shorter
            // than three characters throws ArgumentOutOfRangeException.
            var prefix = name.Substring(name.Length - 3);
            var configFileLocation = "InstrumentSettingsFiles//" + prefix +
                                    Properties.Resources.InstrumentSettingsFileName;
            // FileMode.Open throws if the settings file is missing. The stream is disposed by the
            // using block below.
            var fs = new FileStream(configFileLocation, FileMode.Open);
            Instrument instrument;
            using (fs)
            {
                var ser = new DataContractSerializer(typeof(Instrument));
                instrument = (Instrument)ser.ReadObject(fs);
            }
            // The communicator is not part of the serialized settings, so it is attached after
            // loading.
            instrument.Comm = comm;
            return instrument;
        }

        public static CurveSet GetCurveSet(Instrument instrument, IProgressReporter progressReporter)
        {
            var curveSet = new CurveSet();
            // Standard curves are read before user curves. Progress is reported with the curve
            // location, so the reporter's range has to cover both location ranges.
            GetStandardCurveSet(instrument, curveSet, progressReporter);
            GetUserCurveSet(instrument, curveSet, progressReporter);
            return curveSet;
        }

        private static void GetUserCurveSet(Instrument instrument, CurveSet curveSet, IProgressReporter progressReporter)
        {
            for (var i = instrument.FirstUserCurveLoc; i <= instrument.LastUserCurveLoc; i++)
            {
                var headers = instrument.Query(CurveHeaderQuery + i).Split(',');
                var name = headers[0].Trim();
                curveSet.AddUserCurve(i, name);
                // A user curve is always listed. It is added to the non-empty set only when its
                // first breakpoint is not zero.
                if (!HasNoBreakpoints(instrument, i))
                {
                    curveSet.AddNonEmptyUserCurve(i, name);
                }
                progressReporter.Progress.Report(i);
            }
        }

        private static void GetStandardCurveSet(Instrument instrument, CurveSet curveSet, IProgressReporter progressReporter)
        {
            // A first location of 0 means the instrument has no standard curves.
            if (instrument.FirstStandardCurveLoc == 0)
            {
                return;
            }

            for (var i = instrument.FirstStandardCurveLoc; i <= instrument.LastStandardCurveLoc; i++)
            {
                var headers = instrument.Query(CurveHeaderQuery + i).Split(',');
                var name = headers[0].Trim();
                // Headers named "Reserved" are skipped so they do not appear as standard curves.
                if (!name.Equals("Reserved"))
                {
                    curveSet.AddStandardCurve(i, name);
                }
                progressReporter.Progress.Report(i);
            }
        }

        /// <summary>
        /// Only breakpoint 1 is checked, and a curve whose first point is zero counts as empty.
        /// After a communication failure the error is shown and logged, and the method returns
        /// false, so the curve is treated as non-empty.
        /// </summary>
        private static bool HasNoBreakpoints(Instrument instrument, int curveLoc)
        {
            try
            {
                var result = instrument.Query(BreakpointQuery + curveLoc + "," + 1);
                var points = result.Split(',');
                var breakpoint = new Breakpoint
                {
                    Sensor = double.Parse(points[0]),
                    Temperature = double.Parse(points[1])
                };
                return breakpoint.IsZero();
            }
            catch (OperationFailedException exception)
            {
                MessageBox.Show(exception.Message, ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(exception.Message, exception);
            }
            return false;
        }
        #endregion
    }
}
