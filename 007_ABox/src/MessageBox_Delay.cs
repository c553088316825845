/*
 * A form that acts as the owner of a standard MessageBox and closes it after a delay. Each Show
 * overload enables timerClose and then opens a modal MessageBox owned by this form. When the timer
 * ticks (200 ms unless an interval is passed), the handler closes every owned form and then this
 * form. The timer has to be started before MessageBox.Show, because that call returns only once
 * the box is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ABox
{
    public class MessageBox_Delay : Form //倒计时MessageBox消息显示框
    {
        private System.Windows.Forms.Label labelShow;
        private System.Windows.Forms.Timer timerClose;
        private System.ComponentModel.IContainer components = null;

        public MessageBox_Delay() //实例化
        {
            InitializeComponent();
        }

        private void timerClose_Tick(object sender, EventArgs e)
        {
            foreach (Form f in OwnedForms) f.Close();//Mono下关闭本窗口不会关闭其信息框
            Close();
        }

        /// <summary>
        /// 信息框显示
        /// </summary>
        /// <param name="_message">信息内容</param>
        /// <param name="_title">标题</param>
        public void Show(string _message, string _title)
        {
            timerClose.Enabled = true;
            MessageBox.Show(this, _message, _title);
        }

        /// <summary>
        /// 信息框显示
        /// </summary>
        /// <param name="_message">信息内容</param>
        public void Show(string _message)
        {
            timerClose.Enabled = true;
            MessageBox.Show(this, _message);
        }

        /// <summary>
        /// 信息框显示
        /// </summary>
        /// <param name="_message">信息内容</param>
        /// <param name="_showTime_ms">信息框显示的时间多少ms(毫秒)</param>
        public void Show(string _message, int _showTime_ms)
        {
            timerClose.Enabled = true;
            // Only this overload changes Interval, and the new value stays on the timer for later
            // calls to the other overloads.
            timerClose.Interval = _showTime_ms;
            MessageBox.Show(this, _message);
        }

        private void MessageBox_Delay_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components owns timerClose, so disposing it also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelShow = new System.Windows.Forms.Label();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelShow
            // 
            this.labelShow.AutoSize = true;
            this.labelShow.Location = new System.Drawing.Point(71, 41);
            this.labelShow.Name = "labelShow";
            this.labelShow.Size = new System.Drawing.Size(47, 12);
            this.labelShow.TabIndex = 0;
            this.labelShow.Text = "Success";
            // 
            // timerClose
            // 
            this.timerClose.Interval = 200;
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // MessageBox_Delay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(238, 105);
            this.Controls.Add(this.labelShow);
            this.Name = "MessageBox_Delay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MessageBox";
            this.Load += new System.EventHandler(this.MessageBox_Delay_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
