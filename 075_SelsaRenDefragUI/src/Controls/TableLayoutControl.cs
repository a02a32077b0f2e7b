/*
 * Subclass of the DevExpress layout control that turns off end-user layout customization in its
 * constructor. Its InitializeComponent sets the view to use the parent's auto-scale factor between
 * BeginInit and EndInit.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace SelsaRen.Defrag.UI.Controls
{
    [Designer("DevExpress.XtraLayout.DesignTime.LayoutControlDesigner, DevExpress.XtraLayout.v19.2.Design", typeof(IDesigner))]
    [ToolboxItem(true)]
    class TableLayoutControl : DevExpress.XtraLayout.LayoutControl
    {
        public TableLayoutControl() : base()
        {
            AllowCustomization = false;
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // tableLayoutControl
            this.OptionsView.UseParentAutoScaleFactor = true;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
