/*
 * Writes a Curve back to its own Filename in one of the two text layouts that FileReaderWindows
 * parses. It uses the numbered 340 layout when FileTypeIsDot340 is set and the tab-separated
 * layout otherwise. The header and breakpoint text are built fully in memory first, then written
 * in a single call that replaces any existing file. The 340 path pads numbers to fixed widths so
 * the columns line up, while the tab-separated path writes every value in exponent form.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using CurveHandler.PCL;

namespace CurveHandler.Windows
{
    public class FileWriterWindows
    {
        private const string FileWriteError = "Unable to write curve to file.";

        public async Task WriteToFileAsync(Curve curve)
        {
            // The write runs on the thread pool; awaiting it passes the wrapped IOException, or
            // any other exception, on to the caller.
            await Task.Factory.StartNew(() => WriteCurveToFile(curve));
        }

        private void WriteCurveToFile(Curve curve)
        {
            try
            {
                string head;
                string breakpoints;

                if (curve.FileTypeIsDot340)
                {
                    head = GetHeaderStrDot340(curve);
                    breakpoints = GetBreakpointStrDot340(curve);
                } else
                {
                    head = GetHeaderDotCurve(curve);
                    breakpoints = GetBreakpointsDotCurve(curve);
                }

                // Passing false for append truncates an existing file, so the file holds only the
                // new text.
                using (var sw = new StreamWriter(curve.Filename, false))
                {
                    sw.Write(head + breakpoints);
                }
            }
            catch (IOException exc)
            {
                // Only IOException is rewrapped; other exceptions, such as a FormatException from
                // Int32.Parse on a non-numeric Format, pass through unchanged.
                throw new IOException(FileWriteError, exc);
            }
        }

        private string GetBreakpointsDotCurve(Curve curve)
        {
            var stringBuilder = new StringBuilder();
            foreach (Breakpoint bp in curve.Breakpoints)
            {
                string line = GetDotCurveLine(bp, curve.IsSpline);
                stringBuilder.AppendLine(line);
            }
            return stringBuilder.ToString();
        }

        private string GetDotCurveLine(Breakpoint bp, bool spline)
        {
            string temp = bp.Temperature.ToString("0.000000E+00", CultureInfo.InvariantCulture);
            string sensor = bp.Sensor.ToString("0.000000E+00", CultureInfo.InvariantCulture);
            // The curvature column is written, with a tab in front, only for spline curves. Each
            // value uses a seven-significant-digit exponent form, e.g. 300 becomes "3.000000E+02".
            string curvature = spline ? "\t" + bp.Curvature.ToString("0.000000E+00", CultureInfo.InvariantCulture) : string.Empty;
            return sensor + "\t" + temp + curvature;
        }

        private string GetHeaderDotCurve(Curve curve)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Sensor Model:\t" + curve.Name);
            stringBuilder.AppendLine("Serial Number:\t" + curve.SerialNumber);
            stringBuilder.AppendLine("Data Format:\t" + curve.Format + "\t(" + curve.GetUnitsType() + "/Kelvin)");
            stringBuilder.AppendLine("SetPoint Limit:\t" + curve.Limit);
            stringBuilder.AppendLine();
            stringBuilder.Append("Measurement (" + curve.GetUnitsType() + ")\tTemp (K)");

            // Formats below 5 get a two-column title, and 5 and above add a Curvature column
            // title. The blank line written just before is removed again by the reader.
            if (Int32.Parse(curve.Format) < 5)
            {
                stringBuilder.AppendLine();
            } else
            {
                stringBuilder.AppendLine("\tCurvature");
            }

            return stringBuilder.ToString();
        }

        private string GetBreakpointStrDot340(Curve curve)
        {
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < curve.Breakpoints.Count; i++)
            {
                // Row numbers start at 1 and are right-aligned in three characters followed by two
                // spaces: 7 becomes "  7", 42 becomes " 42" and 120 stays "120".
                int num = i + 1;
                if (num < 100)
                {
                    stringBuilder.Append(" ");
                }
                if (num < 10)
                {
                    stringBuilder.Append(" ");
                }
                stringBuilder.Append(num + "  ");
                stringBuilder.Append(FormatUnitString(curve.Breakpoints[i].Sensor));
                stringBuilder.Append(FormatTempString(curve.Breakpoints[i].Temperature));
                stringBuilder.Append("\r\n");
            }
            return stringBuilder.ToString();
        }

        private string FormatTempString(double p)
        {
            // The en-US culture fixes '.' as the decimal separator, which the reader's
            // invariant-culture parse expects.
            var invariant = CultureInfo.CreateSpecificCulture("en-US");
            string tempString;

            // Non-negative temperatures under 1000 come out seven characters wide: 4.2 gives "
            // 4.200", 77.35 gives " 77.350" and 300 gives "300.000".
            if (Math.Abs(p) < 10)
            {
                tempString = p.ToString("'  '0.000", invariant);
            }
            else if (Math.Abs(p) < 100)
            {
                tempString = p.ToString("' '00.000", invariant);
            }
            else
            {
                tempString = p.ToString("000.000", invariant);
            }

            return tempString;
        }

        private string FormatUnitString(double p)
        {
            string uniStr;
            var invariant = CultureInfo.CreateSpecificCulture("en-US");
            // Each band keeps six significant digits, and exponent form is used below 1 and from
            // one million up. The padding evens out the width for non-negative values: 1.5 gives
            // "1.50000" plus seven spaces and 0.5 gives "5.00000E-01" plus three, both 14
            // characters.
            if (Math.Abs(p) < 1)
            {
                uniStr = p.ToString("0.00000E00", invariant) + Spaces(3);
            }
            else if (Math.Abs(p) < 10)
            {
                uniStr = p.ToString("0.00000", invariant) + Spaces(7);
            }
            else if (Math.Abs(p) < 100)
            {
                uniStr = p.ToString("00.0000", invariant) + Spaces(7);
            }
            else if (Math.Abs(p) < 1000)
            {
                uniStr = p.ToString("000.000", invariant) + Spaces(7);
            }
            else if (Math.Abs(p) < 10000)
            {
                uniStr = p.ToString("0000.00", invariant) + Spaces(7);
            }
            else if (Math.Abs(p) < 100000)
            {
                uniStr = p.ToString("00000.0", invariant) + Spaces(7);
            }
            else if (Math.Abs(p) < 1000000)
            {
                uniStr = p.ToString("000000", invariant) + Spaces(7);
            }
            else
            {
                uniStr = p.ToString("0.00000E00", invariant) + Spaces(3);
            }

            return uniStr;
        }

        private string Spaces(int n)
        {
            return new string(' ', n);
        }

        /// <summary>
        /// Writes six labelled lines, then a blank line, the column title and another blank line;
        /// the reader drops the blanks and starts breakpoints at index 7. Only the first four
        /// values are read back, and the breakpoint count is not read.
        /// </summary>
        private string GetHeaderStrDot340(Curve curve)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Sensor Model:   " + curve.Name);
            stringBuilder.AppendLine("Serial Number:  " + curve.SerialNumber);
            stringBuilder.AppendLine("Data Format:    " + curve.Format + "      (" + curve.GetUnitsType() + " vs. Kelvin)");
            stringBuilder.AppendLine("SetPoint Limit: " + curve.Limit + "      (Kelvin)");
            stringBuilder.AppendLine("Temperature coefficient:  " + curve.Coefficient + " (" + curve.GetCoefficientType() + ")");
            stringBuilder.AppendLine("Number of Breakpoints:   " + curve.Breakpoints.Count);
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("No.   Units  Temperature (K)");
            stringBuilder.AppendLine();

            return stringBuilder.ToString();
        }
    }
}
