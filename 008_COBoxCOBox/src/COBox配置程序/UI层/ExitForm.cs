/*
 * Builds a white dialog with three buttons and a highlighted label whose text, size and placement
 * come from the form's resources; no event handlers are wired here.
 */
namespace COBox.COBox配置程序.UI层
{
    using MultiLanguage;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ExitForm : Form
    {
        private Button button1;
        private Button button2;
        private Button button3;
        private IContainer components = null;
        private Label label1;

        public ExitForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// components is never assigned in this form, so only base.Dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExitForm));
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.label1 = new Label();
            base.SuspendLayout();
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.label1.Name = "label1";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            base.Controls.Add(this.label1);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button1);
            base.Name = "ExitForm";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
