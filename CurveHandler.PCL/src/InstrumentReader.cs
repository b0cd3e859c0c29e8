/*
 * Reads one curve location from an instrument into a new Curve. A header query first fills the
 * name, serial number, format and limit, then point queries run from position 1 upward. Reading
 * stops at the first all-zero point or after 200 points, reporting progress along the way. The
 * async entry runs the whole read on a task-pool thread, and missing fields or breakpoint parse
 * failures surface as IOException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;

namespace CurveHandler.PCL {
    public class InstrumentReader {

        private readonly Instrument instrument;
        public InstrumentReader(Instrument instrument) { this.instrument = instrument; }

        public const string CurveHeaderQuery = "CRVHDR?";
        public const string CurvePointQuery = "CRVPT?";
        /// <summary>
        /// Also caps how many points InstrumentWriter sends.
        /// </summary>
        public const int MaxCurvePoints = 200;
        private const string HeaderReadingError = "An error occurred while reading the header from the instrument.";
        private const string BreakpointReadingError = "An error occurred while reading breakpoints from the instrumnet";

        public async Task<Curve> ReadCurveFromInstrumentAsync(int curveLoc,IProgressReporter progressReporter) {
            return await Task<Curve>.Factory.StartNew(() => ReadCurveFromInstrument(curveLoc, progressReporter));
        }

        private static bool InstrumentHasNoMoreBreakpoints(Breakpoint bp) { return bp.IsZero(); }

        private Curve ReadCurveFromInstrument(int curveLoc,IProgressReporter progressReporter) {
            var curve = new Curve();
            ReadHeaderFromInstrument(curveLoc, curve);
            ReadBreakpointsFromInstrument(curveLoc, curve, progressReporter);
            return curve;
        }

        private void ReadHeaderFromInstrument(int curveLoc, Curve curve) {
            // The query looks like CRVHDR?21, and the reply needs at least four comma-separated
            // fields or an IOException is thrown. A FormatException from parsing Format is not
            // wrapped here.
            var split = instrument.Query(CurveHeaderQuery + curveLoc.ToString()).Split(',');
            try {
                curve.Name = split[ 0 ].Trim();
                curve.SerialNumber = split[ 1 ].Trim();
                curve.Format = split[ 2 ].Trim();
                curve.Limit =  split[ 3 ].Trim();
            } catch(IndexOutOfRangeException e) {
                throw new IOException(HeaderReadingError, e);
            }
        }

        private void ReadBreakpointsFromInstrument(int curveLoc, Curve curve, IProgressReporter progressReporter) {
            for(int curveIndex = 0; curveIndex < MaxCurvePoints; curveIndex++) {
                try {
                    // Positions are 1-based, so curveIndex 0 sends CRVPT?21,1.
                    string result = instrument.Query(CurvePointQuery + curveLoc.ToString() + "," + (curveIndex + 1));
                    string[] s = result.Split(',');
                    // Two fields give a point with no curvature, and three or more read the third
                    // field as curvature. A single field throws IndexOutOfRangeException, which is
                    // rewrapped below.
                    var breakpoint = s.Length == 2
                                         ? new Breakpoint {
                                                              Sensor = double.Parse(s[ 0 ], CultureInfo.InvariantCulture), 
                                                              Temperature = double.Parse(s[ 1 ], CultureInfo.InvariantCulture)
                                         } : new Breakpoint {
                                                                Sensor = double.Parse(s[ 0 ], CultureInfo.InvariantCulture), 
                                                                Temperature = double.Parse(s[ 1 ], CultureInfo.InvariantCulture), 
                                                                Curvature = double.Parse(s[ 2 ], CultureInfo.InvariantCulture)
                                         };
                    // A zero sensor and temperature pair marks the end of the stored curve, so the
                    // maximum of 200 is reported before stopping.
                    if(InstrumentHasNoMoreBreakpoints(breakpoint)) {
                        progressReporter.Progress.Report(MaxCurvePoints);
                        break;
                    }
                    // Each add re-sorts the points by Sensor and recomputes the coefficient;
                    // progress reports the 0-based index.
                    curve.AddBreakpoint(breakpoint);
                    progressReporter.Progress.Report(curveIndex);
                } catch(FormatException e) {
                    throw new IOException(BreakpointReadingError, e);
                } catch(IndexOutOfRangeException e) {
                    throw new IOException(BreakpointReadingError, e);
                }
            }
        }
    }
}
