/*
 * Reports long-running progress to a WinForms ProgressBar and a DotNetBar label. StartProgress
 * shows the bar and sets its maximum and status text. Values reported through Progress then move
 * the bar, and ResetProgress hides it, zeroes it and clears the text. Each control change goes
 * through Invoke, so these members can be called from a worker thread.
 */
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
        private readonly Progress<int> progress;

        public WindowsProgressReporter(ProgressBar progressBar, LabelX progressLabel)
        {
            this.progressBar = progressBar;
            this.progressLabel = progressLabel;
            // Progress<int> posts to the SynchronizationContext captured here. Reports are clamped
            // to Maximum because a larger Value throws: with a maximum of 100, a report of 120
            // sets 100.
            progress = new Progress<int>(value => this.progressBar.Value = Math.Min(value, this.progressBar.Maximum));
        }

        public IProgress<int> Progress
        {
            get { return progress; }
        }

        public string StatusMessage
        {
            set { progressLabel.Invoke(new Action(() => progressLabel.Text = value)); }
        }

        public void StartProgress(int maxValue, string statusMessage)
        {
            // Invoke is synchronous, so the bar is visible and sized before this method returns.
            progressBar.Invoke(new Action(() => progressBar.Visible = true));
            progressBar.Invoke(new Action(() => progressBar.Maximum = maxValue));
            StatusMessage = statusMessage;
        }

        public void ResetProgress()
        {
            progressBar.Invoke(new Action(() => progressBar.Visible = false));
            progressBar.Invoke(new Action(() => progressBar.Value = 0));
            StatusMessage = string.Empty;
        }
    }
}
