/*
 * Shows a fixed-size, top-most dialog with a label and a progress bar that follows a running job.
 * The job exposes Percent and State through IProcessObj. A Windows Forms timer on the UI thread
 * polls both every 100 ms, copies the percent to the bar, and closes the dialog once the state is
 * a finished or error value. The dialog only watches the job and never stops it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProcessWin
{
    /// <summary>
    /// 过程状态
    /// </summary>
    public enum E_State
    {
        /// <summary>
        /// Several names differ only by case. The progress dialog treats OVER, finished, ERROR,
        /// error and Error as ending, and the rest as still running.
        /// </summary>
        IDLE,
        RUNNING,
        OVER,
        ERROR,
        idle,
        executing,
        finished,
        error,
        Error
    }

    /// <summary>
    /// 可显示进度的过程（虚拟串口配置、日志下载、固件升级）
    /// </summary>
    public interface IProcessObj
    {
        int Percent { get; }
        E_State State { get; }
    }

    /// <summary>
    /// 进度窗口：定时读取过程的进度，过程结束或出错时关闭
    /// </summary>
    public class ProcessForm : Form
    {
        private IProcessObj processObj;
        private Label labelText;
        private ProgressBar progressBar;
        private Timer timerRefresh;

        public ProcessForm(string _title, string _text, IProcessObj _processObj)
        {
            processObj = _processObj;
            Text = _title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 90);

            labelText = new Label();
            labelText.AutoSize = true;
            labelText.Location = new Point(16, 16);
            labelText.Text = _text;
            progressBar = new ProgressBar();
            progressBar.Location = new Point(16, 44);
            progressBar.Size = new Size(328, 24);
            Controls.Add(labelText);
            Controls.Add(progressBar);

            timerRefresh = new Timer();
            timerRefresh.Interval = 100;
            timerRefresh.Tick += new EventHandler(timerRefresh_Tick);
            timerRefresh.Enabled = true;
        }

        private void timerRefresh_Tick(object sender, EventArgs e)
        {
            // ProgressBar.Value throws outside its 0..100 range, so the percent is clamped: 130
            // shows as 100 and -5 as 0.
            progressBar.Value = Math.Max(0, Math.Min(100, processObj.Percent));
            switch (processObj.State)
            {
                case E_State.OVER:
                case E_State.finished:
                case E_State.ERROR:
                case E_State.error:
                case E_State.Error:
                    Close();    //不停定时器：有模态窗口（如消息框）时Mono不关闭，下次再关
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is created by the form and not added to a container, so the form
                // disposes it here.
                timerRefresh.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
