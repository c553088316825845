using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using COBox.COBox配置程序.业务层;
using COBox.COBox配置程序.数据层;
using COBox.COBox配置程序.UI层;
using I_Mdls;

namespace Tests
{
    /// <summary>
    /// Runs COBox in the test process as its host does: a Windows common folder of its own holding the EDS
    /// library (laid out by the scripts beside the binaries), the module with a host window, then the main window:
    /// offline (EditMode), or from the module's button with the gateway behind the X-Net stand-in (LinkMode).
    /// A timer on the UI thread answers what the code shows modally: message boxes (OK, text kept in Messages),
    /// file dialogs (FileToChoose) and the code's own dialogs (AnswerDialog).
    /// </summary>
    class COBoxSession : FormDriver
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public static string CommonFolder;
        /// <summary>
        /// This is where the import writes its copies and where the tests look for them.
        /// </summary>
        public static string EdsLibrary { get { return CommonFolder + "/\\XINJE\\XNET\\modules\\COBox\\DeviceEds\\"; } }
        public static readonly List<string> Messages = new List<string>();
        /// <summary>Exceptions that reached the UI thread's message loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string FileToChoose;
        public static Action<Form> AnswerDialog;
        public static Form Host;
        /// <summary>
        /// These forms are not answered again on a later tick before they close.
        /// </summary>
        private static readonly HashSet<Form> answered = new HashSet<Form>();
        private static System.Windows.Forms.Timer answerer;
        /// <summary>
        /// Application.ThreadException is static, so the handler is attached once per process. A
        /// second handler would record each exception twice.
        /// </summary>
        private static bool catchingErrors;
        private static Process gateway;

        /// <summary>
        /// Runs a test with COBox open, on a UI thread of its own: its dialogs are answered by this session's timer
        /// only, not by a timer another test left on the test runner's thread.
        /// </summary>
        public static void Run(WorkMode mode, Action<COBoxConfigForm> test)
        {
            Exception failure = null;
            // WinForms and its dialogs need an STA thread. The test body runs there, and failures
            // are carried back to the test runner's thread.
            Thread thread = new Thread(() =>
            {
                try
                {
                    COBoxConfigForm form = Open(mode);
                    try
                    {
                        test(form);
                    }
                    finally
                    {
                        // The session is closed even when the test fails, so the next test starts
                        // with no leftover windows, variable or folder.
                        Close(form);
                    }
                }
                catch (Exception e)
                {
                    failure = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                // The exception is rethrown with its original stack trace.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        private static COBoxConfigForm Open(WorkMode mode)
        {
            // Each session has a fresh folder, so library changes such as an imported EDS do not
            // reach another test.
            CommonFolder = Path.Combine(Path.GetTempPath(), "cobox-test-" + Guid.NewGuid().ToString("N"));
            // The common folder must be laid out before the library is copied into it.
            Run("bash", "\"" + Path.Combine(Bin, "WindowsCommonFolder.sh") + "\" \"" + CommonFolder + "\"");
            Run("bash", "\"" + Path.Combine(Bin, "COBoxEdsLibrary.sh") + "\" \"" + CommonFolder + "\"");
            // The variable is set before the module is created.
            Environment.SetEnvironmentVariable("WINDOWS_COMMON_FOLDER", CommonFolder);
            // the messages read by the tests are the English ones, also those of the code's worker threads
            Thread.CurrentThread.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");
            Messages.Clear();
            Errors.Clear();
            AnswerDialog = null;
            if (!catchingErrors)
            {
                Application.ThreadException += (sender, e) => Errors.Add(e.Exception);
                catchingErrors = true;
            }
            // A WinForms timer ticks through the thread's message loop. Modal dialogs run a nested
            // loop, so it still ticks while ShowDialog blocks a call made by the test.
            answerer = new System.Windows.Forms.Timer { Interval = 50 };
            answerer.Tick += Answer;
            answerer.Start();
            Host = new Form();
            var module = new COBox.COBox(Bin) { MainFormInstance = Host, ScalingInX = 1 };
            COBoxConfigForm form;
            if (mode == WorkMode.LinkMode)
            {
                // the gateway behind the X-Net stand-in, found by the module's button
                gateway = Process.Start(new ProcessStartInfo(Path.Combine(Bin, "X_Net_Windows")) { UseShellExecute = false, RedirectStandardOutput = true });
                // Until port 2323 accepts a connection the gateway is not listening, and the
                // module's button could not link.
                WaitFor(() => { try { new System.Net.Sockets.TcpClient("127.0.0.1", 2323).Close(); return true; } catch { return false; } });
                module.button_Click(null, EventArgs.Empty);
                form = module.COBoxConfigFormInstance;
            }
            else
            {
                form = new COBoxConfigForm(mode);
                form.Show();
            }
            // Load handlers run while messages are pumped. Anything they throw fails the session
            // here, not the test body.
            Pump(300);
            if (Errors.Count > 0)
            {
                throw new AggregateException(Errors);
            }
            return form;
        }

        private static void Close(COBoxConfigForm form)
        {
            // The list is copied because closing a form changes Application.OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form && f.Modal == false && f.TopLevel).ToList())
            {
                f.Close();
            }
            form.Close();
            Pump(100);
            Host.Dispose();
            answerer.Dispose();
            if (gateway != null)
            {
                // The X-Net link is closed before the gateway process is killed.
                COBox.COBox.Instance.XNet_Comm.CloseXNet();
                gateway.Kill();
                gateway.WaitForExit();
                gateway = null;
            }
            Environment.SetEnvironmentVariable("WINDOWS_COMMON_FOLDER", null);
            // Threads of later tests are no longer forced to en-US.
            CultureInfo.DefaultThreadCurrentUICulture = null;
            Run("rm", "-rf \"" + CommonFolder + "\"");
        }

        /// <summary>Adds the demo slave from the EDS library, as the add-device window does.</summary>
        public static Device AddSlave(COBoxConfigForm form, byte nodeId, string name)
        {
            Click(form, "toolStripButtonAddDevice_Click");
            SelectEdsFileForm select = COBoxCfg.COBoxMainInstance.SelectEdsFileFormInstance;
            TreeView tree = Find<TreeView>(select, "treeViewEDS");
            // Single throws if the demo device is missing or listed twice.
            tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "IO Demo Module");
            Find<NumericUpDown>(select, "numericUpDownNodeId").Value = nodeId;
            Find<TextBox>(select, "textBoxDeviceName").Text = name;
            Find<Button>(select, "buttonEnsure").PerformClick();
            select.Close();
            // Throws KeyNotFoundException if the device was not added under that node ID.
            return COBoxCfg.COBoxMainInstance.DeviceListFormInstance.CanBus.Devices[nodeId];
        }

        /// <summary>Reads an object of a node through the gateway, as the code's SDO client does.</summary>
        public static uint ReadSdo(byte nodeId, ushort index, byte subIndex)
        {
            FileContent_Ack ack = COBoxCfg.COBoxMainInstance.COProfessions.Comm_CO.ReadSdo(nodeId, index, subIndex, 7, 4, false, 0, new byte[4]);
            return (uint)EDS.GetValueFromArray(7, ack.Content[0].Value);
        }

        /// <summary>Runs an item of the device list's context menu on the row of a device: right button down on the row, then the item.</summary>
        public static void DeviceMenu(string item, Device device)
        {
            DeviceListForm list = COBoxCfg.COBoxMainInstance.DeviceListFormInstance;
            DataGridView grid = list.dataGridViewDeviceList;
            // The row is found by its Tag. Single throws if the device has no row.
            Rectangle cell = grid.GetCellDisplayRectangle(2, grid.Rows.Cast<DataGridViewRow>().Single(r => r.Tag == device).Index, false);
            // OnMouseDown is protected, so it is invoked through reflection. The grid's handlers
            // then run as for a real right click, 2 pixels inside the name cell.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0) });
            // The menu is shown only when the mouse-down handler found a device row.
            if (!list.contextMenuStripDeviceNode.Visible)
            {
                throw new Exception("no menu on the row of " + device.UIName);
            }
            list.contextMenuStripDeviceNode.Items[item].PerformClick();
        }

        private static void Answer(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || answered.Contains(f))
                {
                    continue;
                }
                string type = f.GetType().Name;
                // Forms are told apart by type name, as the platform's message box and file dialog
                // types are not public. The box's text is read from a private field.
                if (type == "MessageBoxForm")
                {
                    answered.Add(f);
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    // Setting DialogResult closes the modal box.
                    f.DialogResult = DialogResult.OK;
                }
                else if (type == "DialogForm" && f.Controls.OfType<Button>().Any(b => b.Text == "Open" || b.Text == "Save"))
                {
                    answered.Add(f);
                    // The file name box is the combo box the user can type into.
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = FileToChoose;
                    f.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
                else if (f.Modal && AnswerDialog != null)
                {
                    answered.Add(f);
                    AnswerDialog(f);
                }
            }
        }
    }
}
