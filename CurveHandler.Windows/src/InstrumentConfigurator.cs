namespace CurveHandler.Windows
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using CurveHandler.PCL;
    using CurveHandler.Windows.Properties;

    /// <summary>
    /// Handles configuring curves with the instrument settings file.
    /// </summary>
    public class InstrumentConfigurator
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(
            typeof(InstrumentConfigurator));

        /// <summary>
        /// The curve header query.
        /// </summary>
        private const string CurveHeaderQuery = "CRVHDR?";

        /// <summary>
        /// The first breakpoint query.
        /// </summary>
        private const string BreakpointQuery = "CRVPT?";

        /// <summary>
        /// The error caption.
        /// </summary>
        private const string ErrorCaption = "Error";

        /// <summary>
        /// Configures the instrument with an instrument settings file for a given model.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="comm">The comm.</param>
        /// <returns>The configured instrument.</returns>
        public static Instrument ConfigureInstrument(string name, ICommunicator comm)
        {
            // The model is the last three characters of name, so "ABC218" gives "218". A name
            // shorter than three characters throws ArgumentOutOfRangeException.
            string model = name.Substring(name.Length - 3);
            // Relative path, resolved against the process's current directory.
            string settingsFileName = "InstrumentSettingsFiles//" + model +
                                      Resources.InstrumentSettingsFileName;
            // FileMode.Open throws FileNotFoundException when the model has no settings file. The
            // exception is not caught here.
            FileStream fileStream = new FileStream(settingsFileName, FileMode.Open);
            Instrument instrument;
            using (fileStream)
            {
                instrument =
                    (Instrument)new DataContractSerializer(typeof(Instrument)).ReadObject(
                        fileStream);
            }

            // Comm is not part of the settings file and is attached after deserialization.
            instrument.Comm = comm;
            return instrument;
        }

        /// <summary>
        /// Gets the curve sets.
        /// </summary>
        /// <param name="instrument">The instrument being queried.</param>
        /// <param name="progressReporter">The progress reporter.</param>
        /// <returns>The a curve set object.</returns>
        public static CurveSet GetCurveSet(Instrument instrument, IProgressReporter progressReporter)
        {
            CurveSet curveSet = new CurveSet();
            // Standard curves are read before user curves. Progress reports curve locations, not a
            // percentage.
            GetStandardCurveSet(instrument, curveSet, progressReporter);
            GetUserCurveSet(instrument, curveSet, progressReporter);
            return curveSet;
        }

        /// <summary>
        /// Gets the user curve set.
        /// </summary>
        /// <param name="instrument">The instrument being queried.</param>
        /// <param name="curveSet">The returned curve set.</param>
        /// <param name="progressReporter">The progress reporter.</param>
        private static void GetUserCurveSet(
            Instrument instrument,
            CurveSet curveSet,
            IProgressReporter progressReporter)
        {
            for (int i = instrument.FirstUserCurveLoc;
                 i <= instrument.LastUserCurveLoc;
                 i++)
            {
                // The header reply is comma-separated, and the name is its first field with
                // surrounding whitespace removed.
                string curveName = instrument
                                   .Query(CurveHeaderQuery + i)
                                   .Split(',')[0]
                                   .Trim();

                // Every user location is listed, empty or not. Non-empty ones are also added to a
                // second list.
                curveSet.AddUserCurve(i, curveName);

                // Costs one extra query per location. A failed breakpoint query returns false, so
                // that curve counts as non-empty.
                if (!HasNoBreakpoints(instrument, i))
                {
                    curveSet.AddNonEmptyUserCurve(i, curveName);
                }

                progressReporter.Progress.Report(i);
            }
        }

        /// <summary>
        /// Gets the standard curve set.
        /// </summary>
        /// <param name="instrument">The instrument being queried.</param>
        /// <param name="curveSet">The returned curve set.</param>
        /// <param name="progressReporter">The progress reporter.</param>
        private static void GetStandardCurveSet(
            Instrument instrument,
            CurveSet curveSet,
            IProgressReporter progressReporter)
        {
            // A first location of 0 marks a model with no standard curves.
            if (instrument.FirstStandardCurveLoc == 0)
            {
                return;
            }

            for (int i = instrument.FirstStandardCurveLoc;
                 i <= instrument.LastStandardCurveLoc;
                 i++)
            {
                string curveName =
                    instrument.Query(CurveHeaderQuery + i).Split(',')[0].Trim();

                // An exact, case-sensitive "Reserved" name is skipped, but progress is still
                // reported for it.
                if (!curveName.Equals("Reserved"))
                {
                    curveSet.AddStandardCurve(i, curveName);
                }

                progressReporter.Progress.Report(i);
            }
        }

        /// <summary>
        /// Checks to see if the breakpoints are all zeros, returns true if they are.
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        /// <param name="curveLoc">The curve location.</param>
        /// <returns><code>true</code> if the breakpoints are all zeros. </returns>
        private static bool HasNoBreakpoints(Instrument instrument, int curveLoc)
        {
            try
            {
                // Only breakpoint 1 is read, e.g. "CRVPT?21,1". A curve whose first breakpoint is
                // zero counts as empty.
                string[] currentBreakpoint =
                    instrument.Query(BreakpointQuery + curveLoc + "," + 1).Split(',');
                // Only OperationFailedException is handled here. Parse errors from a malformed
                // reply leave GetCurveSet.
                Breakpoint breakpoint = new Breakpoint
                {
                    Sensor = double.Parse(currentBreakpoint[0], CultureInfo.InvariantCulture),
                    Temperature = double.Parse(currentBreakpoint[1], CultureInfo.InvariantCulture)
                };
                return breakpoint.IsZero();
            }
            catch (OperationFailedException e)
            {
                // One modal box appears for each failing location, so a dead line can show several
                // in a row.
                MessageBox.Show(
                    e.Message,
                    ErrorCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Logger.Error(e.Message, e);
            }

            // Reached only after a communication failure, which is reported as "has breakpoints".
            return false;
        }
    }
}
