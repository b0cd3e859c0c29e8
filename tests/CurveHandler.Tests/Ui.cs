using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace CurveHandler.Tests
{
    /// <summary>
    /// Runs form code on a thread of its own with a Windows Forms context, pumps its messages, and
    /// answers the message boxes and dialogs it opens.
    /// </summary>
    public static class Ui
    {
        /// <summary>Texts of the message boxes answered so far, in order.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>Button text that the next message boxes are answered with, e.g. "Yes".</summary>
        public static string Answer = "OK";

        /// <summary>Called with each dialog (not a message box) that opens, to fill and close it.</summary>
        public static Action<Form> OnDialog;

        private static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();

        /// <summary>
        /// One UI thread for every test, as the program has one: forms keep their thread's message
        /// queue, and Application.Exit's quit message stays on it.
        /// </summary>
        static Ui()
        {
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerOpenForms();
                timer.Start();
                foreach (var action in work.GetConsumingEnumerable()) action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception failure = null;
            var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                    Application.DoEvents();
                    Messages.Clear();
                    Answer = "OK";
                    OnDialog = null;
                    done.Set();
                }
            });
            done.Wait();
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        /// <summary>Pumps messages until the condition holds; fails after the timeout.</summary>
        public static void Until(Func<bool> condition, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("Condition not met in " + seconds + " s.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(object owner, string buttonName)
        {
            Field<Button>(owner, buttonName).PerformClick();
        }

        private static readonly HashSet<Form> handling = new HashSet<Form>();

        /// <summary>
        /// Answers each open message box and hands each other modal dialog to OnDialog, one call at
        /// a time for each dialog.
        /// </summary>
        private static void AnswerOpenForms()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !handling.Contains(f)).ToList())
            {
                var buttons = All(form).OfType<Button>().ToList();
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(string.Join(" ", All(form).Where(c => !(c is Button)).Select(c => c.Text).Concat(new[] { Text(form) }).Where(t => !string.IsNullOrEmpty(t))));
                    (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == Answer) ?? buttons.First()).PerformClick();
                }
                else if (OnDialog != null)
                {
                    // Run from the dialog's own loop, not this tick, so that the timer ticks on
                    // inside any message box the handler opens.
                    var onDialog = OnDialog;
                    handling.Add(form);
                    form.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            onDialog(form);
                        }
                        finally
                        {
                            handling.Remove(form);
                        }
                    }));
                }
            }
        }

        /// <summary>Mono's message box draws its text itself and keeps it in a private field.</summary>
        private static string Text(Form form)
        {
            var field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field?.GetValue(form) as string;
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child)) yield return grandChild;
            }
        }
    }
}
