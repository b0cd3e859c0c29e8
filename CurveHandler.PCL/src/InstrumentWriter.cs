/*
 * Writes a Curve to an instrument curve location by deleting it, sending the header and then each
 * breakpoint, with fixed waits between stages supplied by IWaiter. When the instrument supports
 * it, each header or point command is sent as a query with ;*OPC? appended, so the reply paces the
 * writes instead of a fixed wait. Model 340 is then told to save its curves and is polled with
 * BUSY? until idle, and model 211 is reset afterwards. A delete on its own follows the same
 * delete-then-save path.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace CurveHandler.PCL {
    public class InstrumentWriter {

        private const string CurvePointCommand = "CRVPT";
        private const string CurveHeaderCommand = "CRVHDR";
        private const string CurveDeleteCommand = "CRVDEL";
        private const string OperationCompleteQuery = "*OPC?";
        private const string CurveSaveCommand = "CRVSAV";
        private readonly Instrument instrument;
        private readonly IWaiter waiter;

        public InstrumentWriter(IWaiter waiter, Instrument instrument) {
            this.waiter = waiter;
            this.instrument = instrument;
        }

        public async Task WriteCurveToInstrumentAsync(Curve curve,int curveLoc,IProgressReporter progressReporter) {
            await Task.Factory.StartNew(() => WriteCurveToInstrument(curve, curveLoc, progressReporter)); 
        }

        public async Task DeleteCurveFromInstrumentAsync(int curveLoc, IProgressReporter progressReporter) {
            await Task.Factory.StartNew(() => DeleteCurveFromInstrumentAndSave(curveLoc, progressReporter));
        }

        private void DeleteCurveFromInstrument(int curveLoc) {
            instrument.Write(CurveDeleteCommand + " " + curveLoc.ToString());
            waiter.Wait(200);
        }

        private void DeleteCurveFromInstrumentAndSave(int curveLoc, IProgressReporter progressReporter) {
            DeleteCurveFromInstrument(curveLoc);
            if(instrument.Is340()) {
                SendCurveSaveCommandAndWait(progressReporter);
            }
        }

        public void WriteCurveToInstrument(Curve curve, int curveLoc, IProgressReporter progressReporter) {
            // After the delete, the total pause is 200 ms plus 4000 ms on model 211, or 1000 ms on
            // other models, before the header is sent.
            DeleteCurveFromInstrument(curveLoc);
            WaitAfterCurveDelete();
            WriteHeaderToInstrument(curve, curveLoc);
            waiter.Wait(1000);
            WriteBreakpointsToInstrument(curve, curveLoc, progressReporter);
            if(instrument.Is340()) {
                SendCurveSaveCommandAndWait(progressReporter);
            }
            if(instrument.ModelNum.Equals("211")) {
                instrument.Write("*RST");
            }
        }

        private void WaitAfterCurveDelete() {
            if(instrument.ModelNum.Equals("211")) {
                waiter.Wait(4000);
            } else {
                waiter.Wait(1000);
            }
        }

        private void SendCurveSaveCommandAndWait(IProgressReporter progressReporter) {
            // The progress maximum is 90 polls, and each poll waits 500 ms.
            progressReporter.StartProgress(90, "Saving curves to 340...");
            waiter.Wait(200);
            instrument.Write(CurveSaveCommand);
            waiter.Wait(500);
            int count = 0;
            // Loops while the reply is exactly "1"; any other reply string ends the wait.
            while(instrument.Query("BUSY?").Equals("1")) {
                waiter.Wait(500);
                progressReporter.Progress.Report(++count);
            }
            progressReporter.ResetProgress();
        }

        private void WriteBreakpointsToInstrument(Curve curve,int curveLoc,IProgressReporter progressReporter) {
            // At most 200 points are sent, and any sorted points beyond that are dropped.
            int numBreakpoints = Math.Min(curve.Breakpoints.Count, InstrumentReader.MaxCurvePoints);
            for(int bpIndex = 0; bpIndex < numBreakpoints; bpIndex++) {
                string curvature = string.Empty;
                var bp = curve.Breakpoints[bpIndex];
                int breakPointPosition = bpIndex + 1;
                // For example, Sensor 1234.5 becomes 1.234500E+003 with E6 or 1234.500000 with F6.
                // Invariant culture keeps a period as the decimal separator.
                string format = instrument.ExpSupported ? "{0:E6}" : "{0:F6}";
                string sensor = string.Format(CultureInfo.InvariantCulture, format, bp.Sensor);
                string temp = string.Format(CultureInfo.InvariantCulture, format, bp.Temperature);
                if(curve.IsSpline) {
                    curvature = string.Format(CultureInfo.InvariantCulture, format, bp.Curvature);
                }

                // For example, CRVPT 21,1,1.234500E+003,3.000000E+002, with curvature appended
                // only for spline formats.
                string command = CurvePointCommand
                                 + " " + curveLoc
                                 + "," + breakPointPosition
                                 + "," + sensor
                                 + "," + temp;
                if(!string.IsNullOrEmpty(curvature)) {
                    command += "," + curvature;
                }
                if(instrument.OPCSupported) {
                    instrument.Query(command + ";" + OperationCompleteQuery);
                } else {
                    instrument.Write(command);
                    waiter.Wait(150);
                }
                progressReporter.Progress.Report(bpIndex + 1);
            }
            // The final report uses the full point count, which can exceed 200.
            progressReporter.Progress.Report(curve.Breakpoints.Count);
        }

        private void WriteHeaderToInstrument(Curve curve,int curveLoc) {
            // For example, CRVHDR 21,"Name","SN1",3,375.0,1 when quoting is supported; the last
            // field is Curve.Coefficient.
            var command = CurveHeaderCommand
                          + " " + curveLoc
                          + "," + AddQuotesIfSupported(curve.Name)
                          + "," + AddQuotesIfSupported(curve.SerialNumber)
                          + "," + curve.Format
                          + "," + curve.Limit
                          + "," + curve.Coefficient;
            // Without *OPC?, a fixed 2000 ms wait gives the instrument time to process the header.
            if(instrument.OPCSupported) {
                instrument.Query(command + ";" + OperationCompleteQuery);
            } else {
                instrument.Write(command);
                waiter.Wait(2000);
            }
        }

        private string AddQuotesIfSupported(string baseString) {
            return instrument.QuotedStringsSupported ? "\"" + baseString + "\"" : baseString;
        }
    }
}
