// Stand-in for the vendor's curve web service, which these machines cannot reach. It answers the
// four form posts that Curve Handler makes under its base address (validatekey, requestinguser,
// GetCurveFileBySerial, createusertofileentry) from the requests, the curve files in its Curves
// folder (Curves/standard/<serial>.* and Curves/spline/<serial>.*) and the state it holds.
// Usage: CurveWebService [base address], http://127.0.0.1:5080/api/ by default.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace CurveWebService
{
    /// <summary>
    /// Serves requests one at a time on a single background thread until Stop closes the listener
    /// and the pending GetContext throws one of the two caught exceptions. Each request body is
    /// parsed as a form. A request whose apikey field is missing, or differs from its Authorization
    /// header, gets 401 with an empty body. Otherwise the last URL segment, in any case, picks the
    /// handler under a lock, and unknown segments get 404. Verification codes live only in memory,
    /// keyed by email address in any case, so FindCurve accepts only a code this process issued to
    /// that same address, and a restart forgets them all.
    /// </summary>
    public class CurveService
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string curveFolder;
        private readonly object sync = new object();
        private readonly Dictionary<string, List<string>> codesByUser = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public CurveService(string baseAddress, string curveFolder)
        {
            this.curveFolder = curveFolder;
            listener.Prefixes.Add(baseAddress);
        }

        /// <summary>Each recorded download: serial number and verification code.</summary>
        public List<KeyValuePair<string, string>> Downloads { get; } = new List<KeyValuePair<string, string>>();

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (listener.IsListening) Handle(listener.GetContext());
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            NameValueCollection form;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                form = ParseForm(reader.ReadToEnd());
            }
            string apiKey = form["apikey"];
            object reply = null;
            int status = 200;
            if (string.IsNullOrEmpty(apiKey) || apiKey != context.Request.Headers["Authorization"])
            {
                status = 401;
            }
            else
            {
                lock (sync)
                {
                    switch (context.Request.Url.Segments.Last().ToLowerInvariant())
                    {
                        case "validatekey":
                            reply = new { Valid = true };
                            break;
                        case "requestinguser":
                            reply = IssueCode(form);
                            break;
                        case "getcurvefilebyserial":
                            reply = FindCurve(form);
                            break;
                        case "createusertofileentry":
                            Downloads.Add(new KeyValuePair<string, string>(form["serialNumber"], form["verificationCode"]));
                            Console.WriteLine("Download recorded: " + form["serialNumber"] + " with code " + form["verificationCode"]);
                            reply = new { Recorded = true };
                            break;
                        default:
                            status = 404;
                            break;
                    }
                }
            }
            context.Response.StatusCode = status;
            var body = Encoding.UTF8.GetBytes(reply == null ? "" : JsonConvert.SerializeObject(reply));
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>Reads an application/x-www-form-urlencoded body.</summary>
        private static NameValueCollection ParseForm(string body)
        {
            var form = new NameValueCollection();
            foreach (var pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                form.Add(Decode(parts[0]), parts.Length > 1 ? Decode(parts[1]) : "");
            }
            return form;
        }

        private static string Decode(string text)
        {
            return Uri.UnescapeDataString(text.Replace('+', ' '));
        }

        private object IssueCode(NameValueCollection form)
        {
            string user = form["emailaddress"] ?? "";
            if (!codesByUser.TryGetValue(user, out var codes))
            {
                codes = codesByUser[user] = new List<string>();
            }
            int max;
            if (int.TryParse(form["maxVCodeRequests"], out max) && codes.Count >= max)
            {
                return new { Name = form["name"], LocalTime = form["localTime"], Message = "No more verification codes can be issued to " + user + " (limit " + max + ")." };
            }
            var bytes = new byte[4];
            using (var random = RandomNumberGenerator.Create()) random.GetBytes(bytes);
            string code = (BitConverter.ToUInt32(bytes, 0) % 1000000).ToString("D6");
            codes.Add(code);
            return new
            {
                UserId = codesByUser.Keys.ToList().IndexOf(user) + 1,
                Name = form["name"],
                LocalTime = form["localTime"],
                VerificationCode = code
            };
        }

        private object FindCurve(NameValueCollection form)
        {
            string serial = (form["serialNumber"] ?? "").Trim();
            string fileType = form["fileType"] == "spline" ? "spline" : "standard";
            string code = form["verificationCode"];
            bool codeIsValid = codesByUser.TryGetValue(form["emailAddress"] ?? "", out var codes) && codes.Contains(code);
            string file = null;
            if (codeIsValid && serial.Length > 0 && serial.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
            {
                file = Directory.GetFiles(Path.Combine(curveFolder, fileType), serial + ".*").FirstOrDefault();
            }
            if (file == null)
            {
                return new { SerialNumber = serial, VerificationCode = code, FileType = fileType, Message = codeIsValid ? "No curve file for this serial number." : "The verification code is not valid." };
            }
            var bytes = File.ReadAllBytes(file);
            string text = Encoding.UTF8.GetString(bytes);
            string model = text.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("Sensor Model:"));
            return new
            {
                SerialNumber = serial,
                VerificationCode = code,
                EmailAddress = form["emailAddress"],
                FileType = fileType,
                CurveFileBytes = bytes,
                CurveFileText = text,
                CurveFileName = Path.GetFileName(file),
                PartNumber = model?.Substring("Sensor Model:".Length).Trim()
            };
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            string baseAddress = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/api/";
            var service = new CurveService(baseAddress, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Curves"));
            service.Start();
            Console.WriteLine("Curve web service on " + baseAddress);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
