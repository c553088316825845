using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Drives the modules' forms on the test's UI thread as a user does (ABoxSession, COBoxSession).
    /// </summary>
    class FormDriver
    {
        /// <summary>Lets the UI thread work for a while (events, BeginInvoke, timers).</summary>
        public static void Pump(int milliseconds)
        {
            // Each pass runs the queued messages, then sleeps 10 ms so the loop does not spin a
            // core.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static bool WaitFor(Func<bool> done, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Pump(20);
            }
            // Checks again after time runs out, so a condition that became true on the last pump
            // still counts.
            return done();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls; Single throws when no control or more than one has the
            // name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Calls an event handler of a form, as a click on its control does.</summary>
        public static void Click(object form, string handler, EventArgs e = null)
        {
            MethodInfo method = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            ParameterInfo[] parameters = method.GetParameters();
            // Handlers take (sender, e) and the form is the sender. A null e becomes
            // EventArgs.Empty only for a plain EventArgs parameter; other argument types get null.
            method.Invoke(form, new object[] { form, e ?? (parameters[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null) });
        }

        /// <summary>The last window of a type that the code opened.</summary>
        public static T OpenForm<T>() where T : Form
        {
            // Last throws when no window of the type is open.
            return Application.OpenForms.OfType<T>().Last();
        }

        protected static void Run(string file, string arguments)
        {
            Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to its end before WaitForExit, so a full pipe cannot block
            // the child while this side waits.
            string error = process.StandardError.ReadToEnd();
            process.WaitForExit();
            if (process.ExitCode != 0)
            {
                throw new Exception(file + " " + arguments + ": " + error);
            }
        }
    }
}
