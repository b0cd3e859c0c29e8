using System;
using System.Windows.Forms;
using CurveHandler.PCL;
using DevComponents.DotNetBar;

namespace CurveHandler.Windows
{
    public class WindowsProgressReporter : IProgressReporter
    {
        private readonly ProgressBar progressBar;
        private readonly LabelX progressLabel;
        private readonly IProgress<int> progress;

        public WindowsProgressReporter(ProgressBar progressBar, LabelX progressLabel)
        {
            this.progressBar = progressBar;
            this.progressLabel = progressLabel;
            // Progress<int> captures the SynchronizationContext at construction, so this must run
            // on the UI thread for callbacks to land there. The clamp stops Value above Maximum
            // from throwing.
            progress = new Progress<int>(value => this.progressBar.Value = Math.Min(value, this.progressBar.Maximum));
        }

        public IProgress<int> Progress { get { return progress; } }
        
        public string StatusMessage
        {
            set
            {
                // Invoke runs synchronously on the UI thread and needs the control's handle to
                // exist.
                progressLabel.Invoke(new Action(() => progressLabel.Text = value));
            }
        }

        public void StartProgress(int maxValue, string statusMessage)
        {
            progressBar.Invoke(new Action(() => progressBar.Visible = true));
            // Maximum must be set before progress is reported, or early values are clamped to the
            // old maximum.
            progressBar.Invoke(new Action(() => progressBar.Maximum = maxValue));
            StatusMessage = statusMessage;
        }

        public void ResetProgress()
        {
            progressBar.Invoke(new Action(() => progressBar.Visible = false));
            // Value goes back to 0 so the next transfer starts from an empty bar.
            progressBar.Invoke(new Action(() => progressBar.Value = 0));
            StatusMessage = string.Empty;
        }
    }
}
