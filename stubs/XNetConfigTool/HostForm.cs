// Stand-in for the vendor's host configuration program (XNetConfigTool.exe), which is not in the repo.
// It loads every module assembly beside it, creates each IConfigModule with the module folder as its
// path, and shows one button per module, wired to the module's button_Click.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using I_Mdls;

namespace XNetConfigTool
{
    public class HostForm : Form
    {
        public readonly List<IConfigModule> Modules = new List<IConfigModule>();

        public HostForm()
        {
            Text = "XNetConfigTool";
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10) };
            Controls.Add(panel);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string dll in Directory.GetFiles(dir, "*.dll").OrderBy(f => f))
            {
                Type[] types;
                try { types = Assembly.LoadFrom(dll).GetTypes(); }
                catch (Exception) { continue; }
                foreach (Type t in types.Where(t => typeof(IConfigModule).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
                {
                    var module = (IConfigModule)Activator.CreateInstance(t, dir);
                    module.MainFormInstance = this;
                    module.ScalingWinX = module.ScalingWinY = module.ScalingInX = module.ScalingInY = 1;
                    Modules.Add(module);
                }
            }
            foreach (IConfigModule module in Modules.OrderBy(m => m.LocationIndex))
            {
                var button = new Button
                {
                    Name = module.ButtonName,
                    Text = module.ButtonText,
                    Image = module.ButtonImg,
                    TextImageRelation = TextImageRelation.ImageAboveText,
                    Size = new System.Drawing.Size(120, 100),
                };
                button.Click += module.button_Click;
                panel.Controls.Add(button);
            }
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm());
            // the program ends with its window, also when a module's X-Net connection (a foreground thread) is open
            Environment.Exit(0);
        }
    }
}
