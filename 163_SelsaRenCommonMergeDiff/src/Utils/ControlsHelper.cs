using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using System.Drawing;

namespace SelsaRen.Common.MergeDiff.Utils
{
    public static class ControlsHelper
    {
        private const int WM_SETREDRAW = 0xB;

        /// <summary>
        /// With formatting on and OnPropertyChanged, the target is updated on every change of the
        /// control property, not only when the control validates.
        /// </summary>
        public static void AddDataBinding(this IBindableComponent control, string controlProperty, object target, string targetProperty)
        {
            control.DataBindings.Add(new Binding(controlProperty, target, targetProperty, true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Centres the control's form on the cursor, then clamps it into the screen that holds the
        /// form.
        /// </summary>
        public static void BringControlUnderCursor(this Control control)
        {
            Form form = control.FindForm();
            Point pos = new Point(Cursor.Position.X - form.Width / 2, Cursor.Position.Y - form.Height / 2);
            Screen screenUnderCursor = Screen.FromControl(form);

            #region Prevent out of screen bounds
            if (pos.X < screenUnderCursor.Bounds.Left) pos.X = screenUnderCursor.Bounds.Left;
            // Example: screen at X 0 and 1920 wide, form 800 wide, cursor X 1800 gives 1400,
            // clamped to 1120 so the right edge stays on screen.
            if (pos.X > screenUnderCursor.Bounds.Left + screenUnderCursor.Bounds.Width - form.Width) pos.X = screenUnderCursor.Bounds.Left + screenUnderCursor.Bounds.Width - form.Width;
            if (pos.Y < screenUnderCursor.Bounds.Top) pos.Y = screenUnderCursor.Bounds.Top;
            if (pos.Y > screenUnderCursor.Bounds.Top + screenUnderCursor.Bounds.Height - form.Height) pos.Y = screenUnderCursor.Bounds.Top + screenUnderCursor.Bounds.Height - form.Height;
            #endregion
            form.Location = pos;
        }

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, Int32 wMsg, bool wParam, Int32 lParam);

        /// <summary>
        /// Indicates if DevExpress.Skins.CommonSkins.Window has a light color
        /// in the currently selected Skin. Used for applying the correct colors
        /// to highlight areas of the window in case the Skin has a dark or light window color.
        /// (see https://documentation.devexpress.com/WindowsForms/CustomDocument5678/Skinning/How-to--Access-Skin-Resources-Directly)
        /// </summary>
        public static bool IsCurrentThemeLight()
        {
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel);

            // Colors in skins and palettes should generally be processed by the Skin.TranslateColor(Color) method prior to use.
            Color systemControlColor = skin.TranslateColor(SystemColors.Window);

            // Brightness is based on the proportion of 0 and 1 at each RGB channel, where black is 0 and white is 1.
            // 0.6 on a white background is still a pretty light color for a border, so we're using that as a threshold.
            float brightness = systemControlColor.GetBrightness();

            // GetBrightness returns 0 for black up to 1 for white, so a window colour at exactly
            // 0.6 still counts as light.
            return brightness >= 0.6;
        }

        public static bool IsInDesignMode(this Control control)
        {
            // first, test if VS is in design mode, which is the most common scenario
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                return true;
            }
            // otherwise, ascend the parents chain; if any one of them is in design mode, return true
            while (control != null)
            {
                // A child control may have no Site of its own, so any sited ancestor in design
                // mode counts.
                if (control.Site != null && control.Site.DesignMode)
                {
                    return true;
                }
                control = control.Parent;
            }
            return false;
        }

        public static void RemoveDataBinding(this IBindableComponent control, string controlProperty, object target, string targetProperty)
        {
            try
            {
                // A binding matches only if all three agree: the same data source object, the
                // control property and the bound member.
                Binding binding = control.DataBindings.OfType<Binding>().FirstOrDefault(b =>
                    b.DataSource == target && b.PropertyName == controlProperty && b.BindingMemberInfo.BindingMember == targetProperty);
                if (binding == null) return;
                control.DataBindings.Remove(binding);
            }
            catch
            {
                // suppressing exceptions here, since they only occur where a control is binded differently from what we assumed
            }
        }

        public static void ResumeDrawing(this Control control)
        {
            // Turning redraw back on does not repaint by itself, so Refresh draws the changes made
            // while it was off.
            SendMessage(control.Handle, WM_SETREDRAW, true, 0);
            control.Refresh();
        }

        /// <summary>
        /// Must be paired with ResumeDrawing, or the control stays unpainted. Reading Handle
        /// creates the handle if it does not exist yet.
        /// </summary>
        public static void SuspendDrawing(this Control control)
        {
            SendMessage(control.Handle, WM_SETREDRAW, false, 0);
        }
    }
}
