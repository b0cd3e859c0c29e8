using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CurveHandler.PCL;

namespace CurveHandler.Windows
{
    public class FileReaderWindows
    {
        const string CorruptedFileError = "The selected Curve file was not in the correct format.";
        const string FileReadError = "An error occured while trying to read from the file.";

        /// <summary>
        /// Files ending exactly in ".curve" use the tab layout; every other name, including
        /// ".CURVE", is parsed as the 340 layout. Parsing runs on a pool thread, and its
        /// IOExceptions surface at the await.
        /// </summary>
        public async Task<Curve> ReadFromFileAsync(string filename)
        {
            if (Path.GetExtension(filename) == ".curve")
            {
                return await Task.Factory.StartNew(() => ReadFromDotCurve(filename));
            }
            else
            {
                return await Task.Factory.StartNew(() => ReadFrom340(filename));
            }
        }

        private Curve ReadFromDotCurve(string filename)
        {
            string[] lines;
            try
            {
                // Blank lines are dropped, so the indices below count only non-empty lines.
                lines = File.ReadAllLines(filename).Where(line => !string.IsNullOrEmpty(line)).ToArray();
            }
            catch (IOException ex)
            {
                throw new IOException(FileReadError, ex);
            }

            var curve = new Curve();
            GetHeaderFromDotCurve(lines, curve);
            GetBreakpointsFromDotCurve(lines, curve);

            curve.Filename = filename;

            return curve;
        }

        private void GetBreakpointsFromDotCurve(string[] lines, Curve curve)
        {
            for (int i = 5; i < lines.Length; i++)
            {
                var line = lines[i].Split(new [] {'\t'});
                Breakpoint bp;

                try
                {
                    bp = new Breakpoint
                    {
                        Sensor = GetValueFromString(line[0]),
                        Temperature = GetValueFromString(line[1])
                    };

                    // A third column is read only when exactly three columns exist; otherwise
                    // Curvature keeps its default.
                    if (line.Length == 3)
                    {
                        bp.Curvature = GetValueFromString(line[2]);
                    }
                }
                catch (IndexOutOfRangeException ex)
                {
                    throw new IOException(CorruptedFileError, ex);
                }

                curve.AddBreakpoint(bp);
            }
        }

        private double GetValueFromString(string val)
        {
            try
            {
                // Uses the current culture, like the .curve writer, so a file reads back on a
                // machine with the same number format.
                return double.Parse(val);
            }
            catch (FormatException ex)
            {
                throw new IOException(CorruptedFileError, ex);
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
            catch (IndexOutOfRangeException ex)
            {
                throw new IOException(FileReadError, ex);
            }
        }

        private string GetDotCurveColumnTwo(string line)
        {
            // Takes the value after the first tab, e.g. "Serial Number:\tX1" gives "X1". A line
            // with no tab throws IndexOutOfRangeException.
            return line.Split(new [] {'\t'})[1];
        }

        private Curve ReadFrom340(string filename)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(filename).Where(line => !string.IsNullOrEmpty(line)).ToArray();
            }
            catch (IOException ex)
            {
                throw new IOException(FileReadError, ex);
            }

            var curve = new Curve();
            // This reads only the first four header lines.
            GetHeader(lines, curve);
            GetBreakpoints(lines, curve);

            return curve;
        }

        private void GetBreakpoints(string[] lines, Curve curve)
        {
            for (int i = 7; i < lines.Length; i++)
            {
                var bp = new Breakpoint
                {
                    Sensor = GetSensorUnitValueFromLine(lines[i]),
                    Temperature = GetTemperatureValueFromLine(lines[i])
                };

                curve.AddBreakpoint(bp);
            }
        }

        private double GetTemperatureValueFromLine(string line)
        {
            try
            {
                // Splits on any whitespace: column 0 is the breakpoint number, 1 the sensor value
                // and 2 the temperature.
                return double.Parse(line.Split(new char[0], StringSplitOptions.RemoveEmptyEntries)[2].Trim());
            }
            catch(FormatException ex)
            {
                throw new IOException(CorruptedFileError, ex);
            }
            catch(IndexOutOfRangeException ex)
            {
                throw new IOException(CorruptedFileError, ex);
            }
        }

        private double GetSensorUnitValueFromLine(string line)
        {
            try
            {
                return double.Parse(line.Split(new char[0], StringSplitOptions.RemoveEmptyEntries)[1].Trim());
            }
            catch (FormatException ex)
            {
                throw new IOException(CorruptedFileError, ex);
            }
            catch (IndexOutOfRangeException ex)
            {
                throw new IOException(CorruptedFileError, ex);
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
            catch (IndexOutOfRangeException ex)
            {
                throw new IOException(CorruptedFileError, ex);
            }

        }

        private string GetCurveInfoFromLine(string line)
        {
            // Splitting on ':' and '(' drops the label and any note, e.g. "Data Format:    4
            // (x vs. Kelvin)" gives "4".
            return line.Split(new char[] { ':', '(' }, StringSplitOptions.RemoveEmptyEntries)[1].Trim();
        }
    }
}
