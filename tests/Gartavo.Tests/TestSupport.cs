using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gartavo.Tests
{
    /// <summary>
    /// Runs test bodies on one UI thread, answers dialogs and message boxes, and readies the
    /// database; every run points the broadcast address at 127.0.0.1.
    /// </summary>
    public static class UI
    {
        private static Thread thread;
        private static SynchronizationContext context;

        private static void Start()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                Application.EnableVisualStyles();
                SystemInfo.Init();
                CommDefine.BroadcastAddress = System.Net.IPAddress.Loopback;
                SystemInfo.db.ExecSQL(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Gartavo.sql")));
                using (Control control = new Control())
                {
                    IntPtr handle = control.Handle;
                }
                context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        /// <summary>
        /// Runs the body on the UI thread and rethrows what it threw.
        /// </summary>
        public static void Run(Action body)
        {
            lock (typeof(UI))
            {
                if (thread == null) Start();
            }
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            context.Post(delegate
            {
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                done.Set();
            }, null);
            Assert.True(done.WaitOne(120000), "the test body did not finish");
            if (error != null)
            {
                throw new Exception(error.Message, error);
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds or the time is up; returns the condition.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        public static void Pump(int milliseconds)
        {
            WaitFor(() => false, milliseconds);
        }

        /// <summary>
        /// When a form of type T (a modal dialog or a message box) is shown, the action runs on it;
        /// call before the click that opens it. The text of each message box is kept in Messages.
        /// </summary>
        public static void OnShown(string typeName, Action<Form> action)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == typeName && f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Closes the next message box (Mono's MessageBoxForm) and returns its text through the holder.
        /// </summary>
        public static StrongBox<string> CloseMessageBox()
        {
            StrongBox<string> text = new StrongBox<string>();
            OnShown("MessageBoxForm", form =>
            {
                text.Value = Field<string>(form, "msgbox_text");
                form.Close();
            });
            return text;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static T Field<T>(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public) == null)
            {
                type = type.BaseType;
            }
            return (T)type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
        }
    }
}
