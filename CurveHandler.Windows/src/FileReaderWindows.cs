/*
 * Loads a Curve from a text file in one of two layouts, chosen by file extension: a tab-separated
 * ".curve" layout, or a space-aligned numbered layout that the parsers here call 340. Each path
 * reads all lines on a worker thread and drops blank lines. It then parses fixed header lines into
 * the curve's name, serial number, format and limit, and turns every remaining line from a fixed
 * index onward into a Breakpoint. Format and indexing failures found by the parsers are rethrown
 * as IOException with one of two fixed messages.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CurveHandler.PCL;

namespace CurveHandler.Windows
{
    public class FileReaderWindows
    {
        private const string CorruptedFileError = "The selected Curve file was not in the correct format.";
        private const string FileReadError = "An error occured while trying to read from the file.";

        public async Task<Curve> ReadFromFileAsync(string filename)
        {
            // The comparison is case-sensitive, so any other extension, including ".CURVE", goes
            // to the 340 parser.
            if (Path.GetExtension(filename) == ".curve")
            {
                // StartNew runs the synchronous parse on the thread pool; awaiting it rethrows any
                // exception from the parser to the caller.
                return await Task.Factory.StartNew(() => ReadFromDotCurve(filename));
            }
            return await Task.Factory.StartNew(() => ReadFrom340(filename));
        }

        private Curve ReadFromDotCurve(string filename)
        {
            string[] lines;
            try
            {
                // Only empty lines are removed here, unlike the 340 path, which also drops
                // whitespace-only lines; the filtered array is what every header and breakpoint
                // index refers to.
                lines = File.ReadAllLines(filename).Where(line => !String.IsNullOrEmpty(line)).ToArray();
            }
            catch (IOException exc)
            {
                throw new IOException(FileReadError, exc);
            }

            var curve = new Curve();
            GetHeaderFromDotCurve(lines, curve);
            GetBreakpointsFromDotCurve(lines, curve);

            curve.Filename = filename;
            return curve;
        }

        private void GetBreakpointsFromDotCurve(string[] lines, Curve curve)
        {
            // Index 5 assumes four header lines and one column-title line once blank lines are
            // removed, which matches the layout FileWriterWindows writes for this format (the
            // blank line after the limit is filtered out).
            for (int i = 5; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split('\t');
                var breakpoint = new Breakpoint();
                try
                {
                    breakpoint.Sensor = GetValueFromString(parts[0]);
                    breakpoint.Temperature = GetValueFromString(parts[1]);
                    // A third tab-separated field is read as curvature only when there are exactly
                    // three fields; with more, curvature stays unset, and with fewer than two the
                    // index throws and becomes a corrupted-file error.
                    if (parts.Length == 3)
                    {
                        breakpoint.Curvature = GetValueFromString(parts[2]);
                    }
                }
                catch (IndexOutOfRangeException exc)
                {
                    throw new IOException(CorruptedFileError, exc);
                }
                curve.AddBreakpoint(breakpoint);
            }
        }

        private double GetValueFromString(string val)
        {
            try
            {
                // The invariant culture keeps '.' as the decimal separator whatever the user's
                // locale.
                return double.Parse(val, CultureInfo.InvariantCulture); 
            }
            catch (FormatException exc)
            {
                throw new IOException(CorruptedFileError, exc);
            }
        }

        private void GetHeaderFromDotCurve(string[] lines, Curve curve)
        {
            try
            {
                curve.Name = GetDotCurveColumnTwo(lines[0]);

                curve.SerialNumber = GetDotCurveColumnTwo(lines[1]);

                curve.Format = GetDotCurveColumnTwo(lines[2]);

                curve.Limit = GetDotCurveColumnTwo(lines[3]);
            }
            catch (IndexOutOfRangeException exc)
            {
                // A header line with no tab raises the index error in GetDotCurveColumnTwo, and it
                // is reported here with the read-error message rather than the corrupted-format
                // one.
                throw new IOException(FileReadError, exc);
            }
        }

        /// <summary>
        /// Returns the text between the first tab and the next one, e.g. "Serial Number:\tX123"
        /// gives "X123".
        /// </summary>
        private string GetDotCurveColumnTwo(string line)
        {
            string[] parts = line.Split('\t');
            return parts[1];
        }

        private Curve ReadFrom340(string filename)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filename).Where(line => !String.IsNullOrWhiteSpace(line)).ToArray();
            }
            catch (IOException exc)
            {
                throw new IOException(FileReadError, exc);
            }

            var curve = new Curve();
            GetHeader(lines, curve);
            GetBreakpoints(lines, curve);

            curve.Filename = filename;
            return curve;
        }

        private void GetBreakpoints(string[] lines, Curve curve)
        {
            // Once whitespace lines are dropped, six header lines and the column-title line take
            // indexes 0 to 6, so breakpoints start at 7; only the first four header lines are
            // parsed.
            const int END_OF_HEADER = 7;

            for (int i = END_OF_HEADER; i < lines.Length; i++)
            {
                var breakpoint = new Breakpoint
                {
                    Sensor = GetSensorUnitValueFromLine(lines[i]),
                    Temperature = GetTemperatureValueFromLine(lines[i])
                };

                curve.AddBreakpoint(breakpoint);
            }
        }

        private double GetTemperatureValueFromLine(string line)
        {
            // An empty separator array splits on whitespace; with RemoveEmptyEntries a row like "
            // 3  1.50000       77.350" gives the row number, sensor value and temperature at
            // indexes 0, 1 and 2.
            string[] valueSplit = line.Split(new char[] {}, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                var tempString = valueSplit[2].Trim();
                return double.Parse(tempString, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                throw new IOException(CorruptedFileError, e);
            }
            catch (IndexOutOfRangeException e)
            {
                throw new IOException(CorruptedFileError, e);
            }
        }

        private double GetSensorUnitValueFromLine(string line)
        {
            string[] valueSplit = line.Split(new char[] { }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                var valString = valueSplit[1].Trim();
                return double.Parse(valString, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                throw new IOException(CorruptedFileError, e);
            }
            catch (IndexOutOfRangeException e)
            {
                throw new IOException(CorruptedFileError, e);
            }
        }

        private void GetHeader(string[] lines, Curve curve)
        {
            try
            {
                curve.Name = GetCurveInfoFromLine(lines[0]);

                curve.SerialNumber = GetCurveInfoFromLine(lines[1]);

                curve.Format = GetCurveInfoFromLine(lines[2]);

                curve.Limit = GetCurveInfoFromLine(lines[3]);
            }
            catch (IndexOutOfRangeException e)
            {
                throw new IOException(CorruptedFileError, e);
            }
        }

        /// <summary>
        /// Splits on ':' and '(' and keeps the second piece trimmed, e.g. "SetPoint Limit: 325.0
        /// (Kelvin)" gives "325.0". A line with neither character throws IndexOutOfRangeException,
        /// which GetHeader converts.
        /// </summary>
        private string GetCurveInfoFromLine(string line)
        {
            string[] nameAndValue = line.Split(new char[] {':', '('}, StringSplitOptions.RemoveEmptyEntries);
            return nameAndValue[1].Trim();
        }
    }
}
