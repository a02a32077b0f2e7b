// Stand-in for the DevExpress XtraBars bar manager and its dock controls: the manager keeps its form and dock controls; a dock control is an empty docked panel.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Control Form { get; set; }
        public bool UseAltKeyForMenu { get; set; } = true;
        public bool ShowScreenTipsInMenus { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public BarAndDockingController Controller { get; set; }
        /// <summary>Key presses in the editors of this manager's bars.</summary>
        public event KeyEventHandler EditorKeyDown;
        internal void RaiseEditorKeyDown(object sender, KeyEventArgs e) { EditorKeyDown?.Invoke(sender, e); }
        public void ForceInitialize() { }

        /// <summary>Shows the menu where the control is right-clicked.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            control.MouseUp += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    menu.ShowPopup(this, control.PointToScreen(e.Location));
            };
        }
        public void ForceLinkCreate() { }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }
    }
}
