using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SuperMultiMode.Tests
{
    /// <summary>
    /// Runs a test's forms on an STA thread in a fresh working directory; a timer answers every message box
    /// (its text is kept in Messages) and fills the file dialogs given to Answer().
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Texts of the message boxes answered during the current Run, in order. Cleared at the
        /// start of each Run.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        private static readonly Queue<Tuple<FileDialog, string>> s_Files = new Queue<Tuple<FileDialog, string>>();
        /// <summary>
        /// Forms awaited by WhenOpen, served first in, first out.
        /// </summary>
        private static readonly Queue<Tuple<Type, Action<Form>>> s_Opens = new Queue<Tuple<Type, Action<Form>>>();
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static string Dir { get; private set; }

        /// <summary>The program's default log folder (path list entry 1).</summary>
        public static string LogDir
        {
            // Lies inside the "pipetty ProNavi" folder that Run deletes, so each test starts with
            // no logs.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "pipetty ProNavi", "log"); }
        }

        // One UI thread for every test, as the program has: WinForms on Mono posts a BackgroundWorker's
        // completion to the first UI thread it saw.
        private static readonly BlockingCollection<Action> s_Work = new BlockingCollection<Action>();
        /// <summary>
        /// Started when the class is first used. Every Run posts its body here.
        /// </summary>
        private static readonly Thread s_Thread = StartUiThread();

        private static Thread StartUiThread()
        {
            var thread = new Thread(() =>
            {
                // The timer lives on the UI thread, so it also ticks inside the message loop of a
                // modal dialog or message box; that is how they get answered.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => Answer();
                timer.Start();
                foreach (Action work in s_Work.GetConsumingEnumerable()) work();
            });
            // A background thread, so the test process can exit while the thread waits for work.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }
        private static Exception s_Error;

        public static void Run(Action body)
        {
            // A fresh directory per test that is also the current directory, so relative files
            // such as Win32_PnPEntity.txt land in it.
            Dir = Path.Combine(Path.GetTempPath(), "smm-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Dir);
            Directory.SetCurrentDirectory(Dir);
            string strData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "pipetty ProNavi");
            // Removes the program's folder under Personal so that paths and logs saved by an
            // earlier test are gone.
            if (Directory.Exists(strData)) Directory.Delete(strData, true);
            Messages.Clear();
            s_Files.Clear();
            s_Opens.Clear();
            Exception error = null;
            s_Error = null;
            var done = new ManualResetEvent(false);
            s_Work.Add(() =>
            {
                try { body(); }
                catch (Exception ex) { error = ex; }
                // Disposes every form left open, even after a failure, so the next test starts
                // with none.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose();
                done.Set();
            });
            done.WaitOne();
            // An error from a WhenShown or WhenOpen callback wins over the body's error.
            error = s_Error ?? error;
            // Reflection wraps handler exceptions in TargetInvocationException; the inner one is
            // rethrown with its stack trace kept.
            if (error != null) ExceptionDispatchInfo.Capture(error is TargetInvocationException && error.InnerException != null ? error.InnerException : error).Throw();
        }

        /// <summary>The next time this file dialog is shown, it chooses strPath.</summary>
        public static void Answer(FileDialog dialog, string strPath)
        {
            s_Files.Enqueue(Tuple.Create(dialog, strPath));
        }

        private static void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // Message boxes are recognised by type name, and their private text field is read
                // through reflection.
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", Any).GetValue(form));
                    form.DialogResult = DialogResult.OK;
                }
            }
            // Only the head of the queue is tried on each tick, so WhenOpen bodies run in the
            // order they were registered.
            if (s_Opens.Count > 0)
            {
                var open = s_Opens.Peek();
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == open.Item1 && f.Visible);
                if (form != null)
                {
                    s_Opens.Dequeue();
                    // BeginInvoke runs the body after this tick returns, so a body that opens a
                    // dialog does not hold up the timer. Only the first error is kept.
                    form.BeginInvoke((Action)(() => { try { open.Item2(form); } catch (Exception ex) { s_Error = s_Error ?? ex; } }));
                }
            }
            // Only the head is tried, and only once its file name box is visible. A dialog that
            // never shows holds up every answer queued after it.
            if (s_Files.Count > 0)
            {
                var file = s_Files.Peek();
                var combo = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(file.Item1);
                if (combo != null && combo.Visible)
                {
                    s_Files.Dequeue();
                    combo.Text = file.Item2;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(file.Item1)).PerformClick();
                }
            }
        }

        /// <summary>Runs body each time the form is shown (a dialog's Shown event comes only the first time).</summary>
        public static void WhenShown(Form form, Action body)
        {
            form.VisibleChanged += (s, e) =>
            {
                // Runs body after VisibleChanged returns, each time the form becomes visible.
                // Hiding the form does nothing.
                if (form.Visible) form.BeginInvoke((Action)(() => { try { body(); } catch (Exception ex) { s_Error = s_Error ?? ex; } }));
            };
        }

        /// <summary>Runs body on the next form of type T that opens (forms a handler creates itself).</summary>
        public static void WhenOpen<T>(Action<T> body) where T : Form
        {
            s_Opens.Enqueue(Tuple.Create(typeof(T), (Action<Form>)(f => body((T)f))));
        }

        /// <summary>Lets the UI thread work for nMsec milliseconds.</summary>
        public static void Pump(int nMsec)
        {
            int nEnd = Environment.TickCount + nMsec;
            while (Environment.TickCount < nEnd)
            {
                // These helpers run on the UI thread, so DoEvents is what lets forms, timers and
                // worker completions proceed while they wait.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Pumps until the condition holds or nMsec pass.</summary>
        public static bool Until(Func<bool> condition, int nMsec)
        {
            int nEnd = Environment.TickCount + nMsec;
            // The condition is tested before the deadline, so one that already holds returns true
            // even with nMsec 0.
            while (!condition())
            {
                if (Environment.TickCount > nEnd) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static object Call(object target, string strMethod, params object[] args)
        {
            // Takes the first method with this name and parameter count. Argument types are not
            // compared.
            var method = target.GetType().GetMethods(Any).First(m => m.Name == strMethod && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }

        /// <summary>A button handler, as a click calls it.</summary>
        public static void Click(object form, string strHandler)
        {
            // The form is passed as sender, with EventArgs.Empty.
            Call(form, strHandler, form, EventArgs.Empty);
        }

        public static T Get<T>(object target, string strField)
        {
            // Also finds static and non-public fields. A name that does not exist ends in a
            // NullReferenceException.
            return (T)target.GetType().GetField(strField, Any).GetValue(target);
        }
    }
}
