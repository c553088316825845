using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ABox;
using XNetClient;

namespace Tests
{
    /// <summary>
    /// Runs ABox in the test process as its host does: a Windows common folder of its own (laid out by the script
    /// beside the binaries), the module with a host window, its button (XNet starts the X-Net stand-in, whose ABox
    /// answers), the link form. A timer on the UI thread answers what the code shows modally: message boxes (OK,
    /// text kept in Messages) and file dialogs (FileToChoose).
    /// </summary>
    class ABoxSession : FormDriver
    {
        /// <summary>The ABox of XNetDevices.txt (Ethernet, password 12345678)</summary>
        public const string Id = "0010020030a0b0004";
        /// <summary>
        /// The base directory ends with a separator, which the icon copy below relies on.
        /// </summary>
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static string CommonFolder;
        public static readonly List<string> Messages = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string FileToChoose;
        /// <summary>Answers the code's own modal dialogs.</summary>
        public static Action<Form> AnswerDialog;
        /// <summary>How long a message box stays up before it is answered, as a user reads it.</summary>
        public static int ReadingTime;
        private static readonly Dictionary<Form, DateTime> shown = new Dictionary<Form, DateTime>();
        public static Form Host;
        public static ABox.ABox Module;
        private static readonly HashSet<Form> answered = new HashSet<Form>();
        private static System.Windows.Forms.Timer answerer;

        /// <summary>Starts the module as the host does and clicks its button: the link form.</summary>
        public static ABoxLinkForm Start()
        {
            // Messages are compared as English text, so the UI culture is fixed.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            XNetServerFixture.StopServer();
            // A fresh folder per run, so no state passes between tests.
            CommonFolder = Path.Combine(Path.GetTempPath(), "abox-test-" + Guid.NewGuid().ToString("N"));
            Run("bash", "\"" + Path.Combine(Bin, "WindowsCommonFolder.sh") + "\" \"" + CommonFolder + "\"");
            Run("bash", "\"" + Path.Combine(Bin, "ABoxCommonFolder.sh") + "\" \"" + CommonFolder + "\"");
            Environment.SetEnvironmentVariable("WINDOWS_COMMON_FOLDER", CommonFolder);
            // the module loads its image as dllPath + "image\ABox.ico"
            File.Copy(Path.Combine(Bin, "image", "ABox.ico"), Bin + "image\\ABox.ico", true);
            Messages.Clear();
            Errors.Clear();
            // Start runs once per test. Registering again would record each exception twice and
            // add a second timer.
            if (answerer == null)
            {
                Application.ThreadException += (sender, e) => Errors.Add(e.Exception);
                answerer = new System.Windows.Forms.Timer { Interval = 50 };
                answerer.Tick += Answer;
                answerer.Start();
            }
            Host = new Form();
            Host.Show();
            Module = new ABox.ABox(Bin) { MainFormInstance = Host };
            Module.button_Click(null, EventArgs.Empty);
            Pump(200);
            // The button is expected to have opened the link form by now.
            return Module.ABoxLinkFormInstance;
        }

        /// <summary>Links as a user does in the link form: the config window, or null.</summary>
        public static ABoxConfigForm Link(bool remote, string id, string password = "")
        {
            ABoxLinkForm link = Module.ABoxLinkFormInstance;
            Find<RadioButton>(link, remote ? "radioButtonRemote" : "radioButtonEth").Checked = true;
            Find<TextBox>(link, "textBoxID").Text = id;
            Find<TextBox>(link, "textBoxPassword").Text = password;
            Click(link, "buttonLink_Click");
            Pump(300);
            // Null when the link did not open a visible config window.
            return Application.OpenForms.OfType<ABoxConfigForm>().FirstOrDefault(f => f.Visible);
        }

        /// <summary>Closes every window (answering the config window's question), the client and the stand-in.</summary>
        public static void Stop()
        {
            // OpenForms changes as windows close, so it is copied first. The host is left out and
            // disposed afterwards.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != Host).ToList())
            {
                f.Close();
                Pump(100);
            }
            Host.Dispose();
            Module.XNet_Comm.CloseXNet();
            XNetServerFixture.StopServer();
            Environment.SetEnvironmentVariable("WINDOWS_COMMON_FOLDER", null);
            Run("rm", "-rf \"" + CommonFolder + "\"");
        }

        /// <summary>A client of the box of its own, found on Ethernet.</summary>
        public static XNet Box()
        {
            XNet xnet = new XNet();
            xnet.FindDevice(9, Id);
            return xnet;
        }

        /// <summary>The box's configuration as it holds it now.</summary>
        public static XmlDocument BoxConfig()
        {
            XNet xnet = Box();
            try
            {
                XmlDocument config = new XmlDocument();
                // The box's buffer may be padded with NUL characters, which LoadXml would reject.
                config.LoadXml(Encoding.UTF8.GetString(xnet.ReadConfig(6, 0)).TrimEnd('\0'));
                return config;
            }
            finally
            {
                xnet.CloseXNet();
            }
        }

        /// <summary>Changes the box's configuration: each pair is a path below Config and its new text.</summary>
        public static void SetBoxConfig(params string[] pathsAndTexts)
        {
            XmlDocument config = BoxConfig();
            // Arguments come in path/text pairs. An odd count throws at i + 1, and a path with no
            // node throws on InnerText.
            for (int i = 0; i < pathsAndTexts.Length; i += 2)
            {
                config.SelectSingleNode("Config/" + pathsAndTexts[i]).InnerText = pathsAndTexts[i + 1];
            }
            XNet xnet = Box();
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(config.OuterXml);
                xnet.WriteConfig(6, 0, data, data.Length);
            }
            finally
            {
                xnet.CloseXNet();
            }
        }

        public static string Text(XmlDocument config, string path)
        {
            return config.SelectSingleNode("Config/" + path).InnerText;
        }

        /// <summary>
        /// Runs a job (a public static method) in a process of its own whose program lies beside the module, as the
        /// host's does: the code starts its programs from Application.StartupPath (modules\ABox\element\…), which
        /// in the test process is the test host's folder. Fails with what the job wrote if it fails.
        /// </summary>
        public static void RunBesideTheModule(Type type, string job)
        {
            string runner = Path.Combine(Bin, "ABoxJobRunner.exe");
            // The runner is built once and kept beside the binaries for later runs.
            if (!File.Exists(runner))
            {
                string source = Path.Combine(Path.GetTempPath(), "ABoxJobRunner-" + Guid.NewGuid().ToString("N") + ".cs");
                // it ends with _exit: Mono's finalizers of the forms that MessageBox leaks (with an owner) may fail at the end
                File.WriteAllText(source, "static class ABoxJobRunner { [System.Runtime.InteropServices.DllImport(\"libc\")] static extern void _exit(int status); " +
                    "[System.STAThread] static void Main(string[] a) { int result = 0; try { " +
                    "System.Reflection.Assembly.LoadFrom(a[0]).GetType(a[1]).GetMethod(a[2]).Invoke(null, null); } " +
                    "catch (System.Reflection.TargetInvocationException e) { System.Console.WriteLine(e.InnerException); result = 1; } " +
                    "System.Console.Out.Flush(); _exit(result); } }");
                Run("mcs", "-out:\"" + runner + "\" \"" + source + "\"");
                File.Delete(source);
            }
            string output = Path.Combine(Path.GetTempPath(), "abox-job-" + Guid.NewGuid().ToString("N") + ".txt");
            string registry = Path.Combine(Path.GetTempPath(), "abox-registry-" + Guid.NewGuid().ToString("N"));
            // exec makes mono replace bash, so the wait and the exit code belong to the job.
            // Output goes to a file, read once the job ends.
            ProcessStartInfo start = new ProcessStartInfo("bash", "-c 'exec mono \"" + runner + "\" Tests.dll " + type.FullName + " " + job + " > \"" + output + "\" 2>&1'")
                                     { UseShellExecute = false, WorkingDirectory = Bin };
            // a registry of its own (Mono's, where the virtual serial ports are listed); SerialPort opens a pseudo-terminal
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
            start.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(Bin, "libptyshim.so");
            Process process = Process.Start(start);
            // Waits at most two minutes.
            bool exited = process.WaitForExit(120000);
            string text = File.ReadAllText(output);
            File.Delete(output);
            Run("rm", "-rf \"" + registry + "\"");
            // ExitCode is read only after the process has exited, since reading it earlier throws.
            if (!exited || process.ExitCode != 0)
            {
                throw new Exception(job + (exited ? " failed" : " did not end") + ":\n" + text);
            }
        }

        /// <summary>Clicks a node of a tree view, as the user does.</summary>
        public static void ClickNode(Form form, string handler, TreeNode node)
        {
            Click(form, handler, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        private static void Answer(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // A form already answered may still be visible on the next tick; it is not
                // answered twice.
                if (!f.Visible || answered.Contains(f))
                {
                    continue;
                }
                string type = f.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    if (!shown.ContainsKey(f)) shown[f] = DateTime.Now;
                    // A message box is left up for ReadingTime milliseconds before it is answered.
                    if ((DateTime.Now - shown[f]).TotalMilliseconds < ReadingTime) continue;
                    answered.Add(f);
                    // The text is read from a private field of the message box form.
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    // The first button is taken as the box's OK.
                    f.Controls.OfType<Button>().First().PerformClick();
                }
                else if (type == "DialogForm")
                {
                    answered.Add(f);
                    // The first combo box that accepts typed text takes the file name.
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = FileToChoose;
                    f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
                else if (f.Modal && AnswerDialog != null)
                {
                    answered.Add(f);
                    Form dialog = f;
                    f.BeginInvoke((Action)(() => AnswerDialog(dialog)));   //not in this tick: the answer may show a message box
                }
            }
        }
    }
}
