// Stand-in for WeifenLuo DockPanelSuite (WeifenLuo.WinFormsUI.Docking), which is not served here.
// Only the members that COBox calls: a DockPanel that holds its panes, DockContent panes that show
// docked inside it (Show(DockPanel), DockTo), and the skin / gradient settings the designer sets.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>The area of a form in which the panes are docked.</summary>
    public class DockPanel : Panel
    {
        public DockContent ActiveAutoHideContent { get; set; }
        /// <summary>
        /// The skin is only stored; nothing here paints with it, unlike DockPanelSuite.
        /// </summary>
        public DockPanelSkin Skin { get; set; } = new DockPanelSkin();
        /// <summary>Width of the left pane: a share of the panel (up to 1) or pixels.</summary>
        public double DockLeftPortion { get; set; } = 0.25;

        public Color DockBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }
    }

    /// <summary>A pane that is shown docked in a DockPanel.</summary>
    public class DockContent : Form
    {
        /// <summary>The form the pane belongs to: the pane lives in the DockPanel, not in the MDI client.</summary>
        public new Form MdiParent { get; set; }

        public void Show(DockPanel dockPanel)
        {
            TopLevel = false;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            if (!dockPanel.Controls.Contains(this))
            {
                dockPanel.Controls.Add(this);
            }
            Show();
        }

        public void DockTo(DockPanel dockPanel, DockStyle dockStyle)
        {
            if (dockStyle == DockStyle.Left || dockStyle == DockStyle.Right)
            {
                // A right pane also takes its width from DockLeftPortion here, where
                // DockPanelSuite uses DockRightPortion.
                double portion = dockPanel.DockLeftPortion;
                Width = (int)(portion <= 1 ? dockPanel.Width * portion : portion);
            }
            Dock = dockStyle;
            // Docking is laid out from the last control to the first: the filling pane goes first in the list.
            if (dockStyle == DockStyle.Fill)
            {
                dockPanel.Controls.SetChildIndex(this, 0);
            }
            else
            {
                dockPanel.Controls.SetChildIndex(this, dockPanel.Controls.Count - 1);
            }
        }
    }

    public class DockPanelGradient
    {
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public LinearGradientMode LinearGradientMode { get; set; }
    }

    public class TabGradient : DockPanelGradient
    {
        public Color TextColor { get; set; }
    }

    public class AutoHideStripSkin
    {
        public DockPanelGradient DockStripGradient { get; set; }
        public TabGradient TabGradient { get; set; }
    }

    public class DockPaneStripGradient
    {
        public TabGradient ActiveTabGradient { get; set; }
        public DockPanelGradient DockStripGradient { get; set; }
        public TabGradient InactiveTabGradient { get; set; }
    }

    public class DockPaneStripToolWindowGradient : DockPaneStripGradient
    {
        public TabGradient ActiveCaptionGradient { get; set; }
        public TabGradient InactiveCaptionGradient { get; set; }
    }

    public class DockPaneStripSkin
    {
        public DockPaneStripGradient DocumentGradient { get; set; }
        public DockPaneStripToolWindowGradient ToolWindowGradient { get; set; }
    }

    public class DockPanelSkin
    {
        public AutoHideStripSkin AutoHideStripSkin { get; set; }
        public DockPaneStripSkin DockPaneStripSkin { get; set; }
    }
}
