// Stand-in for a temperature instrument (a device these machines lack). It answers the curve
// commands that Curve Handler sends, one reply line for each query and none for a plain command,
// on TCP port 7777 and as the instrument at one address on the GPIB stand-in's bus.
// Usage: InstrumentSimulator [model] [gpib address]; the bus endpoint is NI4882_BUS (host:port,
// 127.0.0.1:7778 by default). Slot ranges come from the model's instrument settings file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CurveHandler.PCL;

namespace InstrumentSimulator
{
    public class SimulatedInstrument
    {
        public const int TcpPort = 7777;
        private const int MaxPoints = 200;
        private readonly object sync = new object();
        private readonly Dictionary<int, string[]> headers = new Dictionary<int, string[]>();
        private readonly Dictionary<int, SortedDictionary<int, string[]>> points = new Dictionary<int, SortedDictionary<int, string[]>>();
        private readonly List<TcpListener> listeners = new List<TcpListener>();

        public SimulatedInstrument(string model, int gpibAddress, string folder)
        {
            GpibAddress = gpibAddress;
            using (var stream = File.OpenRead(Path.Combine(folder, "InstrumentSettingsFiles", model + "InstrumentSettings.txt")))
            {
                Settings = (Instrument)new DataContractSerializer(typeof(Instrument)).ReadObject(stream);
            }
            if (Settings.FirstStandardCurveLoc > 0)
            {
                for (int slot = Settings.FirstStandardCurveLoc; slot <= Settings.LastStandardCurveLoc; slot++)
                {
                    headers[slot] = new[] { "Reserved", "", "2", "0.000", "1" };
                }
                SeedStandardCurves(Path.Combine(folder, "StandardCurves.txt"));
            }
            for (int slot = Settings.FirstUserCurveLoc; slot <= Settings.LastUserCurveLoc; slot++)
            {
                Clear(slot);
            }
        }

        public Instrument Settings { get; }
        public int GpibAddress { get; }

        /// <summary>Listens on the GPIB bus endpoint and, unless told not to, on 127.0.0.1:7777.</summary>
        public void Start(string busEndpoint, bool listenOnTcp = true)
        {
            int colon = busEndpoint.LastIndexOf(':');
            if (listenOnTcp) Listen(new IPEndPoint(IPAddress.Loopback, TcpPort), false);
            Listen(new IPEndPoint(IPAddress.Parse(busEndpoint.Substring(0, colon)), int.Parse(busEndpoint.Substring(colon + 1))), true);
        }

        public void Stop()
        {
            foreach (var listener in listeners) listener.Stop();
        }

        private void Listen(IPEndPoint endPoint, bool gpibBus)
        {
            var listener = new TcpListener(endPoint);
            listener.Start();
            listeners.Add(listener);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client, gpibBus)) { IsBackground = true }.Start();
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        private void Serve(TcpClient client, bool gpibBus)
        {
            using (client)
            {
                try
                {
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    if (gpibBus)
                    {
                        // "ADDR board,primary,secondary": only this instrument's address listens.
                        var address = (reader.ReadLine() ?? "").Substring(5).Split(',');
                        if (int.Parse(address[1]) != GpibAddress) return;
                        writer.WriteLine("OK");
                    }
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string reply = Execute(line);
                        if (reply != null) writer.WriteLine(reply);
                    }
                }
                catch (IOException) { }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
                {
                    Console.Error.WriteLine("Bad command: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Runs a line of ';'-separated commands and returns the replies of its queries joined by
        /// ';', or null when it held no query.
        /// </summary>
        public string Execute(string line)
        {
            var replies = new List<string>();
            foreach (var command in line.Split(';').Select(c => c.Trim()).Where(c => c.Length > 0))
            {
                var match = Regex.Match(command, @"^(\*?[A-Za-z]+\??)\s*(.*)$");
                string keyword = match.Groups[1].Value.ToUpperInvariant();
                string[] args = SplitArguments(match.Groups[2].Value);
                lock (sync)
                {
                    string reply = Run(keyword, args);
                    if (keyword.EndsWith("?")) replies.Add(reply ?? "");
                }
            }
            return replies.Count == 0 ? null : string.Join(";", replies);
        }

        private string Run(string keyword, string[] args)
        {
            switch (keyword)
            {
                case "*IDN?":
                    return "PRISADEX,MODEL" + Settings.ModelNum + ",SIM" + GpibAddress.ToString("D4") + ",1.0";
                case "*OPC?":
                    return "1";
                case "BUSY?":
                    return "0";
                case "CRVHDR?":
                    return headers.TryGetValue(Slot(args), out var header) ? string.Join(",", header) : "";
                case "CRVPT?":
                    return Point(Slot(args), int.Parse(args[1]));
                case "CRVHDR":
                    if (IsUserSlot(Slot(args))) headers[Slot(args)] = args.Skip(1).Take(5).ToArray();
                    return null;
                case "CRVPT":
                    int index = int.Parse(args[1]);
                    if (IsUserSlot(Slot(args)) && index >= 1 && index <= MaxPoints) points[Slot(args)][index] = args.Skip(2).ToArray();
                    return null;
                case "CRVDEL":
                    if (IsUserSlot(Slot(args))) Clear(Slot(args));
                    return null;
                default:
                    // CRVSAV and *RST change nothing that is read back here.
                    return null;
            }
        }

        private string Point(int slot, int index)
        {
            string[] values = null;
            if (points.TryGetValue(slot, out var curve)) curve.TryGetValue(index, out values);
            var numbers = (values ?? new string[0]).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToList();
            int count = Settings.SplineSupported ? 3 : 2;
            while (numbers.Count < count) numbers.Add(0);
            return string.Join(",", numbers.Take(count).Select(n => n.ToString("R", CultureInfo.InvariantCulture)));
        }

        private void Clear(int slot)
        {
            headers[slot] = new[] { "User Curve", "", "2", "0.000", "1" };
            points[slot] = new SortedDictionary<int, string[]>();
        }

        private bool IsUserSlot(int slot)
        {
            return slot >= Settings.FirstUserCurveLoc && slot <= Settings.LastUserCurveLoc;
        }

        private static int Slot(string[] args)
        {
            return int.Parse(args[0]);
        }

        /// <summary>Splits at commas outside quotes and drops the quotes.</summary>
        private static string[] SplitArguments(string text)
        {
            return Regex.Matches(text, "\\s*(\"[^\"]*\"|[^,]*)\\s*(,|$)")
                        .Cast<Match>()
                        .Where(m => m.Length > 0)
                        .Select(m => m.Groups[1].Value.Trim().Trim('"').Trim())
                        .ToArray();
        }

        private void SeedStandardCurves(string file)
        {
            int slot = 0;
            foreach (var line in File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                if (line.StartsWith("CURVE "))
                {
                    var fields = line.Substring(6).Split(',');
                    slot = int.Parse(fields[0]);
                    headers[slot] = fields.Skip(1).ToArray();
                    points[slot] = new SortedDictionary<int, string[]>();
                }
                else
                {
                    points[slot][points[slot].Count + 1] = line.Split(',');
                }
            }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string model = args.Length > 0 ? args[0] : "372";
            int gpibAddress = args.Length > 1 ? int.Parse(args[1]) : 12;
            string bus = Environment.GetEnvironmentVariable("NI4882_BUS");
            var instrument = new SimulatedInstrument(model, gpibAddress, AppDomain.CurrentDomain.BaseDirectory);
            instrument.Start(string.IsNullOrEmpty(bus) ? "127.0.0.1:7778" : bus);
            Console.WriteLine("Simulated Model " + model + " on 127.0.0.1:" + SimulatedInstrument.TcpPort + " and GPIB address " + gpibAddress);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
