using System;
using System.IO;
using CurveWebService;
using InstrumentSimulator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CurveHandler.Tests
{
    /// <summary>
    /// The stand-ins the jobs need, started once in this process: the curve web service at the
    /// App.config address and a simulated Model 372 on TCP port 7777 and GPIB address 12.
    /// </summary>
    public sealed class Stands : IDisposable
    {
        public const int GpibAddress = 12;
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        public Stands()
        {
            Environment.CurrentDirectory = Folder;
            Web = new CurveService("http://127.0.0.1:5080/api/", Path.Combine(Folder, "Curves"));
            Web.Start();
            Instrument = new SimulatedInstrument("372", GpibAddress, Folder);
            Instrument.Start("127.0.0.1:7778");
        }

        public CurveService Web { get; }
        public SimulatedInstrument Instrument { get; }

        public void Dispose()
        {
            Web.Stop();
            Instrument.Stop();
        }
    }

    [CollectionDefinition("stands")]
    public class StandsCollection : ICollectionFixture<Stands> { }
}
