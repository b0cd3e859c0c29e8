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
        const string FileWriteError = "Unable to write curve to file.";

        public async Task WriteToFileAsync(Curve curve)
        {
            // Only IOException is wrapped. Other exceptions, such as a FormatException from the
            // header, reach the awaiting caller unchanged.
            await Task.Factory.StartNew(() => WriteCurveToFile(curve));
        }
        
        private void WriteCurveToFile(Curve curve)
        {
            try
            {
                string header, bp;
                if (curve.FileTypeIsDot340)
                {
                    header = GetHeaderStrDot340(curve);
                    bp = GetBreakpointStrDot340(curve);
                }
                else
                {
                    header = GetHeaderDotCurve(curve);
                    bp = GetBreakpointsDotCurve(curve);
                }

                // Passing false overwrites any existing file.
                using (var writer = new StreamWriter(curve.Filename, false))
                {
                    writer.Write(header + bp);
                }
            }
            catch(IOException ex)
            {
                throw new IOException(FileWriteError, ex);
            }
        }

        private string GetBreakpointsDotCurve(Curve curve)
        {
            var bpCollection = new StringBuilder();

            foreach (Breakpoint bp in curve.Breakpoints)
            {
                var bpLine = GetDotCurveLine(bp, curve.IsSpline);
                bpCollection.AppendLine(bpLine);
            }
            
            return bpCollection.ToString();
        }

        private string GetDotCurveLine(Breakpoint bp, bool spline)
        {
            var kstr = bp.Temperature.ToString("0.000000E+00");
            var ustr = bp.Sensor.ToString("0.000000E+00");
            // The curvature column is written only for splines. The reader picks it up only when a
            // line has exactly three columns.
            var cstr = spline ? ("\t" + bp.Curvature.ToString("0.000000E+00")) : string.Empty;

            // Sensor comes first, then temperature, matching the column order the reader expects.
            return ustr + "\t" + kstr + cstr;
        }

        private string GetHeaderDotCurve(Curve curve)
        {
            var header = new StringBuilder();
            header.AppendLine("Sensor Model:\t" + curve.Name);
            header.AppendLine("Serial Number:\t" + curve.SerialNumber);
            header.AppendLine("Data Format:\t" + curve.Format + "\t(" + curve.GetUnitsType() + "/Kelvin)");
            header.AppendLine("SetPoint Limit:\t" + curve.Limit);

            header.AppendLine();
            header.Append("Measurement (" + curve.GetUnitsType() + ")\tTemp (K)");

            // Format must parse as an integer. Formats 5 and up add the curvature heading.
            if (int.Parse(curve.Format) < 5) // Not spline
            {
                header.AppendLine();
            }
            else // Spline
            {
                header.AppendLine("\tCurvature");
            }

            return header.ToString();
        }

        private string GetBreakpointStrDot340(Curve curve)
        {
            var bpString = new StringBuilder();
            for (int i = 0; i < curve.Breakpoints.Count; i++)
            {
                var bpNum = (i + 1);
                // Right-aligns the number in three columns: 7 gives "  7", 42 gives " 42", 123
                // gives "123".
                if (bpNum < 100)
                {
                    bpString.Append(" ");
                }
                if (bpNum < 10)
                {
                    bpString.Append(" ");
                }

                bpString.Append(bpNum + "  ");

                bpString.Append(FormatUnitString(curve.Breakpoints[i].Sensor));
                bpString.Append(FormatTempString(curve.Breakpoints[i].Temperature));
                // Written explicitly so lines end in CR LF whatever AppendLine would emit.
                bpString.Append("\r\n");
            }

            return bpString.ToString();
        }

        private string FormatTempString(double p)
        {
            // en-US keeps '.' as the decimal separator regardless of the machine culture.
            var provider = CultureInfo.CreateSpecificCulture("en-US");
            string tempStr;

            if (Math.Abs(p) < 10)
            {
                // The quoted spaces pad to seven columns: 4.2 gives "  4.200", 77.35 gives "
                // 77.350", 300 gives "300.000".
                tempStr = p.ToString("'  '0.000", provider);
            }
            else if (Math.Abs(p) < 100)
            {
                tempStr = p.ToString("' '00.000", provider);
            }
            else
            {
                tempStr = p.ToString("000.000", provider);
            }

            return tempStr;
        }

        private string FormatUnitString(double p)
        {
            string unitStr;
            var provider = CultureInfo.CreateSpecificCulture("en-US");

            if (Math.Abs(p) < 1)
            {
                // Each band keeps fourteen columns, e.g. 0.1234 gives "1.23400E-01" plus three
                // spaces, and 5.5 gives "5.50000" plus seven.
                unitStr = p.ToString("0.00000E00", provider) + Spaces(3);
            }
            else if (Math.Abs(p) < 10)
            {
                unitStr = p.ToString("0.00000", provider) + Spaces(7);
            }
            else if (Math.Abs(p) < 100)
            {
                unitStr = p.ToString("00.0000", provider) + Spaces(7);
            }
            else if (Math.Abs(p) < 1000)
            {
                unitStr = p.ToString("000.000", provider) + Spaces(7);
            }
            else if (Math.Abs(p) < 10000)
            {
                unitStr = p.ToString("0000.00", provider) + Spaces(7);
            }
            else if (Math.Abs(p) < 100000)
            {
                unitStr = p.ToString("00000.0", provider) + Spaces(7);
            }
            else if (Math.Abs(p) < 1000000)
            {
                unitStr = p.ToString("000000", provider) + Spaces(7);
            }
            else
            {
                unitStr = p.ToString("0.00000E00", provider) + Spaces(3);
            }

            return unitStr;
        }

        private string Spaces(int n)
        {
            return new string(' ', n);
        }

        private string GetHeaderStrDot340(Curve curve)
        {
            var header = new StringBuilder();

            header.AppendLine("Sensor Model:   " + curve.Name);
            header.AppendLine("Serial Number:  " + curve.SerialNumber);
            header.AppendLine("Data Format:    " + curve.Format + "      (" + curve.GetUnitsType() + " vs. Kelvin)");
            header.AppendLine("SetPoint Limit: " + curve.Limit + "      (Kelvin)");
            header.AppendLine("Temperature coefficient:  " + curve.Coefficient + " (" + curve.GetCoefficientType() + ")");
            header.AppendLine("Number of Breakpoints:   " + curve.Breakpoints.Count);
            header.AppendLine();
            header.AppendLine("No.   Units  Temperature (K)");
            header.AppendLine();

            return header.ToString();
        }
    }
}
