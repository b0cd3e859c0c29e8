/*
 * Runs the core reader, writer and configurator against the instrument held by the shared Stands
 * fixture, over TCP and over GPIB. Each test configures an Instrument by model name and transport,
 * then opens its Comm. It writes a curve to a user slot with InstrumentWriter, reads the slot back
 * with InstrumentReader and compares the two with AssertSameCurve. The tests use different slots
 * (30, 32, 31 and 21), so one test's write never replaces a curve another test checks. Tests in
 * the "stands" collection run one at a time, and the culture and environment-variable changes
 * below depend on that.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using CurveHandler.PCL;
using CurveHandler.Windows;
using Xunit;

namespace CurveHandler.Tests
{
    /// <summary>The core's reader, writer and configurator against the simulated instrument.</summary>
    [Collection("stands")]
    public class InstrumentTests
    {
        private readonly Stands stands;

        public InstrumentTests(Stands stands) { this.stands = stands; }

        /// <summary>
        /// Builds a new curve on every call, so no test sees another's changes. Each breakpoint has
        /// a nonzero Curvature, so the round trip checks that field as well as sensor and
        /// temperature.
        /// </summary>
        private static Curve SplineCurve()
        {
            var curve = new Curve { Name = "Test Sensor", SerialNumber = "T1", Format = "7", Limit = "325.0" };
            curve.AddBreakpoint(new Breakpoint { Sensor = 68, Temperature = 325, Curvature = 0.001 });
            curve.AddBreakpoint(new Breakpoint { Sensor = 125, Temperature = 150, Curvature = 0.002 });
            curve.AddBreakpoint(new Breakpoint { Sensor = 400, Temperature = 40, Curvature = 0.003 });
            return curve;
        }

        private static void AssertSameCurve(Curve expected, Curve actual)
        {
            Assert.Equal(expected.Name, actual.Name);
            Assert.Equal(expected.SerialNumber, actual.SerialNumber);
            Assert.Equal(expected.Format, actual.Format);
            // Limit is held as text, so it is compared as a number; "325.0" and "325" both parse
            // to 325 and count as equal.
            Assert.Equal(double.Parse(expected.Limit), double.Parse(actual.Limit));
            // The tuple sequences must match in count and in order, so a dropped, added or
            // reordered breakpoint fails the test.
            Assert.Equal(expected.Breakpoints.Select(b => (b.Sensor, b.Temperature, b.Curvature)), actual.Breakpoints.Select(b => (b.Sensor, b.Temperature, b.Curvature)));
        }

        [Fact]
        public void CurveWrittenOverTcpReadsBackListsAndClears()
        {
            // The using block disposes the instrument even when an assertion throws, so the next
            // test can connect again.
            using (var instrument = InstrumentConfigurator.ConfigureInstrument("PrisaDex Model 372", new TcpCommWindows("127.0.0.1")))
            {
                instrument.Comm.Open();
                var curve = SplineCurve();
                var progress = new SilentProgress();
                // Wait blocks until the write has finished, so the read on the next line sees the
                // new curve; a failure surfaces as an AggregateException.
                new InstrumentWriter(new WaiterWindows(), instrument).WriteCurveToInstrumentAsync(curve, 30, progress).Wait();

                AssertSameCurve(curve, new InstrumentReader(instrument).ReadCurveFromInstrumentAsync(30, progress).Result);
                var curveSet = InstrumentConfigurator.GetCurveSet(instrument, progress);
                // List entries read "slot - name", so the curve written above appears as "30 -
                // Test Sensor".
                Assert.Contains("30 - Test Sensor", curveSet.NonEmptyUserCurveList);
                Assert.Contains("1 - DT-470", curveSet.StandardCurveList);
                // The standard list must leave out every slot whose name contains "Reserved".
                Assert.DoesNotContain(curveSet.StandardCurveList, name => name.Contains("Reserved"));

                new InstrumentWriter(new WaiterWindows(), instrument).DeleteCurveFromInstrumentAsync(30, progress).Wait();
                curveSet = InstrumentConfigurator.GetCurveSet(instrument, progress);
                // After the delete, slot 30 is listed under its default name and has left the
                // non-empty list, and reading it gives zero breakpoints.
                Assert.Contains("30 - User Curve", curveSet.UserCurveList);
                Assert.DoesNotContain("30 - User Curve", curveSet.NonEmptyUserCurveList);
                Assert.Equal(0, new InstrumentReader(instrument).ReadCurveFromInstrumentAsync(30, progress).Result.NumBreakpoints);
            }
        }

        [Fact]
        public void ACommaDecimalCultureStillSendsAndReadsDotDecimals()
        {
            // Saves the culture so it can be restored in the finally block.
            var culture = CultureInfo.CurrentCulture;
            using (var instrument = InstrumentConfigurator.ConfigureInstrument("PrisaDex Model 372", new TcpCommWindows("127.0.0.1")))
            {
                instrument.Comm.Open();
                var curve = SplineCurve();
                Curve readBack;
                CurveSet curveSet;
                // Setting both the default culture and the current thread's culture makes any work
                // on other threads during the async calls format with fr-FR too, where the decimal
                // separator is a comma.
                CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                try
                {
                    new InstrumentWriter(new WaiterWindows(), instrument).WriteCurveToInstrumentAsync(curve, 32, new SilentProgress()).Wait();
                    readBack = new InstrumentReader(instrument).ReadCurveFromInstrumentAsync(32, new SilentProgress()).Result;
                    curveSet = InstrumentConfigurator.GetCurveSet(instrument, new SilentProgress());
                }
                finally
                {
                    // Null clears the process-wide default so later tests get their usual culture
                    // back.
                    CultureInfo.DefaultThreadCurrentCulture = null;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
                // Queries the instrument directly, bypassing the reader. Breakpoint 2 of
                // SplineCurve is (125, 150, 0.002), and the reply must carry 0.002 with a dot even
                // though it was sent under fr-FR.
                Assert.Equal("125,150,0.002", stands.Instrument.Execute("CRVPT?32,2"));
                // These asserts run after the culture is restored, so double.Parse in
                // AssertSameCurve reads "325.0" with a dot decimal, not as fr-FR text.
                AssertSameCurve(curve, readBack);
                Assert.Contains("1 - DT-470", curveSet.StandardCurveList);
            }
        }

        [Fact]
        public void CurveWrittenOverGpibReadsBackAndAWrongAddressFails()
        {
            using (var instrument = InstrumentConfigurator.ConfigureInstrument("PrisaDex Model 372", new GpibComm(Stands.GpibAddress.ToString())))
            {
                instrument.Comm.Open();
                var curve = SplineCurve();
                new InstrumentWriter(new WaiterWindows(), instrument).WriteCurveToInstrumentAsync(curve, 31, new SilentProgress()).Wait();
                AssertSameCurve(curve, new InstrumentReader(instrument).ReadCurveFromInstrumentAsync(31, new SilentProgress()).Result);
            }

            // Constructing a GPIB connection to an address with no device succeeds; the failure
            // appears only on Open, with this exact message.
            var wrongAddress = new GpibComm("5");
            Assert.Equal("Unable to connect to the instrument.", Assert.Throws<OperationFailedException>(() => wrongAddress.Open()).Message);
            // An address of 300 is rejected while constructing the connection, before any Open.
            Assert.Throws<OperationFailedException>(() => new GpibComm("300"));
        }

        [Fact]
        public void Model340WriteRunsTheSaveStepWithoutOpc()
        {
            // The bus variable is set before the instrument is configured so the GPIB connection
            // uses the second bus; finally clears it so later tests use the default bus.
            Environment.SetEnvironmentVariable("NI4882_BUS", Stands.SecondBus);
            try
            {
                using (var instrument = InstrumentConfigurator.ConfigureInstrument("PrisaDex Model 340", new GpibComm(Stands.GpibAddress.ToString())))
                {
                    instrument.Comm.Open();
                    var curve = new Curve { Name = "DT-670", SerialNumber = "D2", Format = "2", Limit = "500.0" };
                    curve.AddBreakpoint(new Breakpoint { Sensor = 0.09, Temperature = 500 });
                    curve.AddBreakpoint(new Breakpoint { Sensor = 1.64, Temperature = 4 });
                    new InstrumentWriter(new WaiterWindows(), instrument).WriteCurveToInstrumentAsync(curve, 21, new SilentProgress()).Wait();
                    AssertSameCurve(curve, new InstrumentReader(instrument).ReadCurveFromInstrumentAsync(21, new SilentProgress()).Result);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("NI4882_BUS", null);
            }
        }
    }
}
