// Stand-in for DevExpress XtraBars docking: batched updates of the dock and bar managers (layout is suspended between them),
// the dock controller that docks or auto-hides panels, and a dock panel's child panels, docking to another panel and restoring
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public partial class DockManager
    {
        private int m_updateCount;
        private DockController m_dockController;

        public DockController DockController => m_dockController ?? (m_dockController = new DockController());

        public void BeginUpdate() => m_updateCount++;

        public void EndUpdate()
        {
            if (m_updateCount > 0)
                m_updateCount--;
        }
    }

    public class DockController
    {
        /// <summary>Docks the panel where it was docked before it was hidden.</summary>
        public void Dock(DockPanel panel)
        {
            panel.Visible = true;
        }

        /// <summary>Hides the panel to the side it is docked to.</summary>
        public void AutoHide(DockPanel panel)
        {
            panel.Visible = false;
        }
    }

    public partial class DockPanel
    {
        /// <summary>The panels docked inside this one.</summary>
        public int Count => Controls.OfType<DockPanel>().Count();

        public DockPanel this[int index] => Controls.OfType<DockPanel>().ElementAt(index);

        /// <summary>Docks this panel beside the target panel, on the given side inside the target's parent.</summary>
        public void DockTo(DockPanel panel, DockingStyle style)
        {
            if (panel.Parent != null && Parent != panel.Parent)
                panel.Parent.Controls.Add(this);
            Dock = style;
            Visible = true;
        }

        public void Restore()
        {
            Visible = true;
        }
    }
}

namespace DevExpress.XtraBars
{
    public partial class BarManager
    {
        private int m_updateCount;

        public void BeginUpdate() => m_updateCount++;

        public void EndUpdate()
        {
            if (m_updateCount > 0)
                m_updateCount--;
        }
    }
}
