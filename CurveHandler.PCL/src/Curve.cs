/*
 * Keeps a calibration curve's header fields and its breakpoints, held in a set sorted by ascending
 * sensor value. Every add, delete or edit recomputes the temperature coefficient from the first
 * two sorted points, and InstrumentWriter sends the resulting Coefficient string in the header.
 * Setting Format parses it as an integer and derives the spline and negative-sensor flags from it,
 * so a non-numeric Format throws when it is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CurveHandler.PCL {
    public class Curve {
        private const string NegativeCoefString = "Negative";
        private const string PositiveCoefString = "Positive";
        private const string LogOhmsFormatString = "Log Ohms";
        private const string OhmsFormatString = "Ohms";
        private const string MilliVoltsFormatString = "milli-Volts";
        private const string VoltsFormatString = "Volts";
        private enum TemperatureCoefficients {
            Negative,
            Positive
        }
        private string filename;
        /// <summary>
        /// Keyed by Sensor only: adding a point whose Sensor value already exists leaves the set
        /// unchanged.
        /// </summary>
        private readonly SortedSet<Breakpoint> breakpoints = new SortedSet<Breakpoint>( new BreakpointsComparer());
        private TemperatureCoefficients coefficient = TemperatureCoefficients.Negative;
        private string format;

        public IReadOnlyList<Breakpoint> Breakpoints {
            // Each read copies the set into a new list in ascending Sensor order, so the indexes
            // taken by DeleteBreakpoint and EditBreakPoint refer to that order.
            get { return breakpoints.ToList(); }
        }
        public string Coefficient {
            // Header code sent to the instrument: "1" for a negative coefficient, "2" for a
            // positive one.
            get { return coefficient == TemperatureCoefficients.Negative ? "1" : "2"; }
        }
        public bool FileTypeIsDot340 { get; private set; }
        public string Filename {
            get { return filename; }
            set {
                filename = value;
                if(filename != null) {
                    FileTypeIsDot340 = Path.GetExtension(filename).Equals(".340");
                }
            }
        }
        public string Format {
            get { return format; }
            set {
                format = value;
                // Throws if value is not an integer. For example, "7" sets IsSpline true and
                // NegativeSensorValuesAllowed false, while "1" does the reverse.
                var intFormat = int.Parse(value);
                IsSpline = intFormat > 5;
                NegativeSensorValuesAllowed = intFormat == 1;
            }
        }
        public string Limit { get; set; }
        public string Name { get; set; }

        public int NumBreakpoints {
            get { return Breakpoints.Count; }
        }
        public string SerialNumber { get; set; }
        public bool IsSpline { get; private set; }
        public bool NegativeSensorValuesAllowed { get; private set; }

        public int AddBreakpoint(Breakpoint bp) {
            breakpoints.Add(bp);
            CalculateCoefficient();
            // The position in sorted order is found through Equals, which compares Sensor and
            // Temperature. If a point with the same Sensor but a different temperature was already
            // present, the add is ignored and this returns -1.
            return breakpoints.ToList().IndexOf(bp);
        }

        public void DeleteBreakpoint(int index) {
            breakpoints.Remove(Breakpoints[index]);
            CalculateCoefficient();
        }

        /// <summary>
        /// The new point lands at its own sorted position, which need not be index.
        /// </summary>
        public void EditBreakPoint(int index,Breakpoint bp) {
            DeleteBreakpoint(index);
            breakpoints.Add(bp);
            CalculateCoefficient();
        }

        public string GetCoefficientType() {
            switch(coefficient) {
                case TemperatureCoefficients.Negative:
                    return NegativeCoefString;
                case TemperatureCoefficients.Positive:
                    return PositiveCoefString;
                default:
                    throw new NotSupportedException("Unrecognized Coefficient Type");
            }
        }

        public string GetUnitsType() {
            // Format 5, and any value outside 1 to 7, throws NotSupportedException.
            switch(int.Parse(Format)) {
                case 1:
                    return MilliVoltsFormatString;
                case 2:
                    return VoltsFormatString;
                case 3:
                    return OhmsFormatString;
                case 4:
                    return LogOhmsFormatString;
                case 6:
                    return VoltsFormatString;
                case 7:
                    return OhmsFormatString;
                default:
                    throw new NotSupportedException("Unrecognized Unit Type");
            }
        }

        /// <summary>
        /// Compares the two lowest-Sensor points. For example, sensor 0.1 at 300 K and 0.2 at 250 K
        /// gives Negative, because temperature falls as the sensor value rises. Fewer than two
        /// points defaults to Negative.
        /// </summary>
        private void CalculateCoefficient() {
            if(NumBreakpoints < 2) {
                coefficient = TemperatureCoefficients.Negative;
            } else coefficient = Breakpoints[0].Temperature < Breakpoints[1].Temperature 
                                     ? TemperatureCoefficients.Positive
                                     : TemperatureCoefficients.Negative;
        }
    }
}
