using System;
using System.IO;
using CurveHandler.PCL;

namespace CurveHandler.Tests
{
    /// <summary>A progress reporter for the core's reader and writer that shows nothing.</summary>
    public class SilentProgress : IProgressReporter
    {
        public IProgress<int> Progress { get; } = new Progress<int>();
        public string StatusMessage { set { } }
        public void StartProgress(int maxValue, string statusMessage) { }
        public void ResetProgress() { }
    }

    public static class Files
    {
        /// <summary>A copy of one of the web stand-in's curve files in a fresh folder.</summary>
        public static string Copy(string relativePath)
        {
            var folder = Path.Combine(Path.GetTempPath(), "curvetests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var target = Path.Combine(folder, Path.GetFileName(relativePath));
            File.Copy(Path.Combine(Stands.Folder, "Curves", relativePath), target);
            return target;
        }

        public static string Write(string name, string text)
        {
            var folder = Path.Combine(Path.GetTempPath(), "curvetests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var target = Path.Combine(folder, name);
            File.WriteAllText(target, text);
            return target;
        }
    }
}
