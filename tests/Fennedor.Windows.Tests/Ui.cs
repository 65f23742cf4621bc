using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fennedor.Windows.Tests
{
    /// <summary>
    /// Runs test code on one UI thread with a message loop, as the program runs its forms, and
    /// answers the modal dialogs that the code opens. Tests make every control here: Mono posts
    /// each await's continuation to the thread that made the process's first control.
    /// </summary>
    public static class Ui
    {
        private static readonly Control Host = StartUiThread();

        private static Control StartUiThread()
        {
            Control host = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                host = new Control();
                host.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return host;
        }

        public static void Run(Action action)
        {
            Host.Invoke(action);
        }

        /// <summary>
        /// Waits, off the UI thread, for what the UI thread started.
        /// </summary>
        public static T Run<T>(Func<T> function)
        {
            return (T)Host.Invoke(function);
        }

        /// <summary>
        /// Starts the work on the UI thread and blocks the calling test thread until it is done,
        /// so the test goes on on its own thread.
        /// </summary>
        public static void Wait(Func<Task> work)
        {
            Run(work).GetAwaiter().GetResult();
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Control root, string text)
        {
            All(root).OfType<Button>().First(b => b.Text == text && b.Visible && b.Enabled).PerformClick();
        }

        public static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Shows the form as the program does, modal, runs the steps once it is shown, and answers
        /// every other modal dialog that opens meanwhile with the handler's result; returns the
        /// form's result and what each answered dialog said.
        /// </summary>
        public static (DialogResult Result, List<string> Dialogs) ShowDialog(Form form, Action steps, Func<Form, DialogResult> answer)
        {
            var texts = new List<string>();
            Exception failure = null;
            var result = Run(() =>
            {
                using (Answer(form, texts, answer))
                {
                    form.Shown += (s, e) =>
                    {
                        try
                        {
                            steps();
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                            form.Close();
                        }
                    };
                    return form.ShowDialog();
                }
            });
            if (failure != null)
                throw new Exception("Step failed: " + failure.Message, failure);
            return (result, texts);
        }

        /// <summary>
        /// Opens a window as the program does (shown, not modal), runs the steps, and pumps messages
        /// until the window closes, answering every modal dialog meanwhile; returns what each
        /// answered dialog said.
        /// </summary>
        public static List<string> WhileOpen(Func<Form> open, Action<Form> steps, Func<Form, DialogResult> answer)
        {
            var texts = new List<string>();
            Run(() =>
            {
                var form = open();
                var closed = false;
                form.FormClosed += (s, e) => closed = true;
                using (Answer(form, texts, answer))
                {
                    form.Show();
                    steps(form);
                    var watch = Stopwatch.StartNew();
                    while (!closed && watch.Elapsed < TimeSpan.FromSeconds(120))
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                    }
                }
                if (!closed)
                {
                    form.Close();
                    throw new TimeoutException(form.Text + " did not close; dialogs: " + string.Join(" | ", texts));
                }
            });
            return texts;
        }

        /// <summary>
        /// Answers each modal dialog other than the form; the form is closed after two minutes.
        /// </summary>
        private static IDisposable Answer(Form form, List<string> texts, Func<Form, DialogResult> answer)
        {
            var watch = Stopwatch.StartNew();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal && f.Visible).ToList())
                {
                    var message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog);
                    texts.Add(string.Join(" ", new[] { message }.Concat(All(dialog).Select(c => c.Text)).Where(t => !string.IsNullOrEmpty(t as string))));
                    dialog.DialogResult = answer(dialog);
                }
                if (watch.Elapsed > TimeSpan.FromSeconds(120) && form.Visible)
                    form.Close();
            };
            timer.Start();
            return timer;
        }
    }
}
