/*
 * Keeps panels keyed by their Name so that at most one is visible at a time: the constructor hides
 * them all, and ShowPanel hides the current panel before showing the requested one.
 */
using System.Collections.Generic;
using XNetClient;
using System.Windows.Forms;

namespace ABox
{
    public class PanelControl
    {
        private Panel currentPanel;//面板控制
        private Dictionary<string, Panel> panelList = new Dictionary<string, Panel>();
        public PanelControl(List<Panel> _panelList) //窗口面板控制
        {
            foreach (Panel p in _panelList)
            {
                p.Visible = false;
                // A duplicate Name makes Dictionary.Add throw in the constructor.
                panelList.Add(p.Name, p);
            }
            currentPanel = null;
        }
        public void ShowPanel(string _name)
        {
            try
            {
                // An unknown name throws here, before anything is hidden, and the empty catch
                // swallows it, so the current panel stays visible.
                Panel p = panelList[_name];

                if (currentPanel != null)
                {
                    currentPanel.Visible = false;
                }
                currentPanel = p;
                currentPanel.Visible = true;
            }
            catch { }
        }
    }
}
