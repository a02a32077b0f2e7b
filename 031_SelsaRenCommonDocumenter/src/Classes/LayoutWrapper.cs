/*
 * LayoutControl subclass that blocks layout customization at runtime and scales with its parent.
 */
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraSplashScreen;

namespace SelsaRen.Common.Documenter.Classes
{
    public class LayoutWrapper : LayoutControl
    {
        public LayoutWrapper()
        {
            AllowCustomization = false;
            // Takes the parent control's auto-scale factor instead of computing its own.
            OptionsView.UseParentAutoScaleFactor = true;
        }
    }
}
