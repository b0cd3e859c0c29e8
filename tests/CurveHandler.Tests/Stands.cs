using System;
using System.IO;
using CurveWebService;
using InstrumentSimulator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CurveHandler.Tests
{
    /// <summary>
    /// The stand-ins the tests need, started once in this process: the curve web service at the
    /// App.config address, a simulated Model 372 on TCP port 7777 and GPIB address 12 of the
    /// default bus, and a simulated Model 340 at GPIB address 12 of a second bus.
    /// </summary>
    public sealed class Stands : IDisposable
    {
        public const int GpibAddress = 12;
        public const string SecondBus = "127.0.0.1:7779";
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        public Stands()
        {
            Environment.CurrentDirectory = Folder;
            StartWeb();
            Instrument = new SimulatedInstrument("372", GpibAddress, Folder);
            Instrument.Start("127.0.0.1:7778");
            Instrument340 = new SimulatedInstrument("340", GpibAddress, Folder);
            Instrument340.Start(SecondBus, false);
        }

        public CurveService Web { get; private set; }
        public SimulatedInstrument Instrument { get; }
        public SimulatedInstrument Instrument340 { get; }

        public void StartWeb()
        {
            Web = new CurveService("http://127.0.0.1:5080/api/", Path.Combine(Folder, "Curves"));
            Web.Start();
        }

        public void Dispose()
        {
            Web.Stop();
            Instrument.Stop();
            Instrument340.Stop();
        }
    }

    [CollectionDefinition("stands")]
    public class StandsCollection : ICollectionFixture<Stands> { }
}
