/*
 * A UserControl base that keeps its own logical tree of parent, children and siblings, separate
 * from the WinForms Controls collection, and pushes enabled state and visibility down that tree.
 * Enabled state is combined with each ancestor's Checked value, so unchecking a checkable control
 * disables everything beneath it. The control walks its Controls collection and any nested
 * TableLayoutPanels to attach red-on-change handlers, reset colours, and drive AxInfoTip
 * visibility and text. Static helpers read screen DPI, hide empty labels and switch unit labels
 * between singular and plural.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;
using SelsaRen.Common.Logging.Logging;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    public class AxControl : UserControl
    {
        /// <summary>
        /// Raised by OnCheckedChanged with this control as the sender.
        /// </summary>
        public event EventHandler CheckedChanged = null;

        /// <summary>
        /// Logical parent, set by AddChild; EnableDisableContorls reads its Enabled and Checked.
        /// </summary>
        public AxControl AxParent
        {
            get;
            set;
        }

        /// <summary>
        /// Logical enabled state returned by the hiding Enabled property; it is not written to
        /// base.Enabled.
        /// </summary>
        private bool m_enabled = true;
        private bool m_toolTipVisible = true;
        private string m_toolTipText = "";

        /// <summary>
        /// Logical children, not members of Controls; they receive Enabled and Visible from this
        /// control.
        /// </summary>
        private List<AxControl> m_children = new List<AxControl>();
        private List<AxControl> Children
        {
            get
            {
                return this.m_children;
            }
        }

        /// <summary>
        /// Filled by ConnectSibilings; the list is public and mutable, so callers can add to it
        /// directly.
        /// </summary>
        private List<AxControl> m_sibilings = new List<AxControl>();
        public List<AxControl> Sibilings
        {
            get
            {
                return this.m_sibilings;
            }
        }

        /// <summary>
        /// A control that does not implement IAxCheckable reports true, so it never blocks its
        /// children in EnableDisableContorls; setting it on such a control does nothing.
        /// </summary>
        public virtual bool Checked
        {
            get
            {
                IAxCheckable checkableControl = this as IAxCheckable;

                if (checkableControl != null)
                {
                    return checkableControl.Checked;
                }

                return true;
            }
            set
            {
                IAxCheckable checkableControl = this as IAxCheckable;

                if (checkableControl != null)
                {
                    checkableControl.Checked = value;
                }
            }
        }

        /// <summary>
        /// Shared by every AxControl and read when each event fires, so toggling it affects
        /// handlers that are already attached.
        /// </summary>
        public static bool PaintChangesInRed { get; set; }

        /// <summary>
        /// Only direct controls and controls inside nested TableLayoutPanels are visited; controls
        /// inside other containers keep their handlers.
        /// </summary>
        protected virtual void DeAssignCommonEvents(Control sender = null)
        {
            try
            {
                if (sender == null)
                {
                    sender = this;
                }

                foreach (Control ctrl in sender.Controls)
                {
                    UICheckBox cb = ctrl as UICheckBox;

                    if (cb != null)
                    {
                        cb.CheckedChanged -= OnValueChangedPaintRed;
                    }

                    RadioButton rb = ctrl as RadioButton;

                    if (rb != null)
                    {
                        rb.CheckedChanged -= OnValueChangedPaintRed;
                    }

                    UIComboBox uiCB = ctrl as UIComboBox;

                    if (uiCB != null)
                    {
                        uiCB.SelectedValueChanged -= OnValueChangedPaintRed;
                    }

                    EditBox eb = ctrl as EditBox;

                    if (eb != null)
                    {
                        eb.TextChanged -= OnValueChangedPaintRed;
                    }

                    IntegerUpDown intUpDown = ctrl as IntegerUpDown;

                    if (intUpDown != null)
                    {
                        intUpDown.ValueChanged -= OnValueChangedPaintRed;
                    }

                    TableLayoutPanel tblLoutPnl = ctrl as TableLayoutPanel;

                    if (tblLoutPnl != null)
                    {
                        DeAssignCommonEvents(tblLoutPnl);
                    }
                }
            }
            catch (Exception ex)
            {
                FormattingLogger.Instance.Exception(ex);
                // Logs, then rethrows with the original stack so callers still see the failure.
                throw;
            }
        }

        /// <summary>
        /// Each handler is removed before it is added, so calling this repeatedly leaves exactly
        /// one subscription per event.
        /// </summary>
        protected virtual void AssignCommonEvents(Control sender = null)
        {
            try
            {
                if (sender == null)
                {
                    sender = this;
                }

                foreach (Control ctrl in sender.Controls)
                {
                    UICheckBox cb = ctrl as UICheckBox;

                    if (cb != null)
                    {
                        cb.CheckedChanged -= OnValueChangedPaintRed;
                        cb.CheckedChanged += OnValueChangedPaintRed;
                    }

                    RadioButton rb = ctrl as RadioButton;

                    if (rb != null)
                    {
                        rb.CheckedChanged -= OnValueChangedPaintRed;
                        rb.CheckedChanged += OnValueChangedPaintRed;
                    }

                    UIComboBox uiCB = ctrl as UIComboBox;

                    if (uiCB != null)
                    {
                        uiCB.SelectedValueChanged -= OnValueChangedPaintRed;
                        uiCB.SelectedValueChanged += OnValueChangedPaintRed;
                    }

                    EditBox eb = ctrl as EditBox;

                    if (eb != null)
                    {
                        eb.TextChanged -= OnValueChangedPaintRed;
                        eb.TextChanged += OnValueChangedPaintRed;
                    }

                    IntegerUpDown intUpDown = ctrl as IntegerUpDown;

                    if (intUpDown != null)
                    {
                        intUpDown.ValueChanged -= OnValueChangedPaintRed;
                        intUpDown.ValueChanged += OnValueChangedPaintRed;
                    }

                    TableLayoutPanel tblLoutPnl = ctrl as TableLayoutPanel;

                    if (tblLoutPnl != null)
                    {
                        AssignCommonEvents(tblLoutPnl);
                    }
                }
            }
            catch (Exception ex)
            {
                FormattingLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// Static, so the same delegate can be removed by DeAssignCommonEvents from any instance. A
        /// radio button is coloured only when it becomes checked, because the button being
        /// unchecked in the same group also fires CheckedChanged. Nothing here restores the colour;
        /// ResetColors does that.
        /// </summary>
        public static void OnValueChangedPaintRed(object sender, EventArgs e)
        {
            Control ctrl = sender as Control;

            if (ctrl != null && PaintChangesInRed)
            {

                RadioButton rb = ctrl as RadioButton;
                if (rb == null || rb.Checked)
                {
                    ctrl.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Walks the same control types and nesting as AssignCommonEvents and clears any red set by
        /// OnValueChangedPaintRed.
        /// </summary>
        protected virtual void ResetColors(Control sender = null)
        {
            try
            {
                if (sender == null)
                {
                    sender = this;
                }

                foreach (Control ctrl in sender.Controls)
                {
                    UICheckBox cb = ctrl as UICheckBox;

                    if (cb != null)
                    {
                        cb.ResetForeColor();
                    }

                    RadioButton rb = ctrl as RadioButton;

                    if (rb != null)
                    {
                        rb.ResetForeColor();
                    }

                    UIComboBox uiCB = ctrl as UIComboBox;

                    if (uiCB != null)
                    {
                        uiCB.ResetForeColor();
                    }

                    EditBox eb = ctrl as EditBox;

                    if (eb != null)
                    {
                        eb.ResetForeColor();
                    }

                    IntegerUpDown intUpDown = ctrl as IntegerUpDown;

                    if (intUpDown != null)
                    {
                        intUpDown.ResetForeColor();
                    }

                    TableLayoutPanel tblLoutPnl = ctrl as TableLayoutPanel;

                    if (tblLoutPnl != null)
                    {
                        ResetColors(tblLoutPnl);
                    }
                }
            }
            catch (Exception ex)
            {
                FormattingLogger.Instance.Exception(ex);
                throw;
            }
        }

        /// <summary>
        /// These handlers forward Visible to logical children and give subclasses a hook when
        /// controls are added.
        /// </summary>
        public AxControl()
            : base()
        {
            this.VisibleChanged += new EventHandler(AxControl_VisibleChanged);
            this.ControlAdded += new ControlEventHandler(AxControl_ControlAdded);
        }

        /// <summary>
        /// The default index lets GetDPI pass only the device context.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int GetDeviceCaps(IntPtr hdc, int nIndex = 88);

        [DllImport("user32.dll")]
        static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// On non-NT platforms the DPI comes from a Graphics created for a zero window handle.
        /// Otherwise the screen device context is fetched and always released in the finally block,
        /// even if the query throws.
        /// </summary>
        public static int GetDPI()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                    return (int)graphics.DpiX;
            IntPtr hdc = GetDC(IntPtr.Zero);
            try
            {
                return GetDeviceCaps(hdc);
            }
            finally
            {
                ReleaseDC(IntPtr.Zero, hdc);
            }
        }

        public static double GetDPIRatio()
        {
            // The double literal avoids integer division; for example, 144 DPI gives 1.5 and 120
            // DPI gives 1.25.
            return GetDPI() / 96d;
        }


        /// <summary>
        /// Only text that is exactly empty hides the label; whitespace still shows it.
        /// </summary>
        protected static void HideLabelIfEmpty(Label label)
        {
            if (string.Equals(label.Text, string.Empty))
            {
                label.Hide();
            }
            else
            {
                label.Show();
            }
        }

        /// <summary>
        /// Connect sibiling one to one.<br/>
        /// If there is checked radiobutton among sibilings then synchronize sibilings with it.
        /// </summary>
        /// <param name="sibilings"></param>
        public static void ConnectSibilings(List<AxControl> sibilings)
        {
            // Each sibling gets every other list member by reference, so n siblings give n-1
            // entries each. Calling this again on the same list appends the entries a second time.
            foreach (AxControl sibling1 in sibilings)
            {
                foreach (AxControl sibling2 in sibilings)
                {
                    if (sibling1 != sibling2)
                    {
                        sibling1.Sibilings.Add(sibling2);
                    }
                }
            }

            // Only the first checked IAxRadioButton found drives synchronisation; the return stops
            // the search after it.
            foreach (AxControl sibling in sibilings)
            {
                IAxRadioButton rbControl = sibling as IAxRadioButton;

                if ((rbControl != null) && (rbControl.Checked))
                {
                    rbControl.SyncSibilings();

                    return;
                }
            }
        }

        /// <summary>
        /// Links the child only in the logical tree; adding it to Controls is a separate step.
        /// Adding the same child twice lists it twice.
        /// </summary>
        public void AddChild(AxControl child)
        {
            this.Children.Add(child);
            child.AxParent = this;
        }

        public void AddChildren(List<AxControl> children)
        {
            foreach (AxControl child in children)
            {
                this.AddChild(child);
            }
        }

        /// <summary>
        /// Enable or disable controls. Sets proper value for enable/disable depending on checked value if object is checkable
        /// </summary>
        /// <param name="value">True or false.</param>
        public void EnableDisableContorls(bool value)
        {
            // Effective state is value AND parent enabled AND parent checked. Example: value true
            // with a parent that is enabled but unchecked gives false.
            if (this.AxParent != null)
            {
                m_enabled = (value && this.AxParent.Enabled && this.AxParent.Checked);
            }
            else
            {
                m_enabled = value;
            }

            IAxCheckable checkableAxControl = this as IAxCheckable;

            if (checkableAxControl != null)
            {
                // The control's own check box follows only m_enabled, not Checked, so the user can
                // still tick it to enable the rest.
                checkableAxControl.CheckableControl.Enabled = m_enabled;
            }

            foreach (Control control in this.Controls)
            {
                //Do not enable or disable tooltip - it is always active!
                if (control is AxInfoTip)
                {
                    continue;
                }

                if ((checkableAxControl == null) || (checkableAxControl.CheckableControl != control))
                {
                    // Other inner controls also need this control to be checked. Example:
                    // m_enabled true with Checked false disables them while the check box stays
                    // enabled.
                    control.Enabled = (m_enabled && ((checkableAxControl == null) || (checkableAxControl.Checked)));
                }
            }

            // Each child's Enabled setter re-runs this method with this control as its parent, so
            // the state cascades down the whole tree.
            foreach (AxControl child in this.Children)
            {
                child.Enabled = m_enabled;
            }
        }

        /// <summary>
        /// Recurses only into TableLayoutPanels; AxInfoTip controls in other containers are not
        /// reached.
        /// </summary>
        private void ShowHideTooltip(Control control, bool value)
        {
            foreach (Control childControl in control.Controls)
            {
                if (childControl is TableLayoutPanel)
                {
                    this.ShowHideTooltip(childControl, value);
                }
                else
                {
                    if (childControl is AxInfoTip)
                    {
                        childControl.Visible = value;
                    }
                }
            }
        }

        [Description("Show or hide ToolTip.")]
        [Category("Appearance")]
        [DefaultValue("true")]
        public bool ToolTipVisible
        {
            get
            {
                return m_toolTipVisible;
            }
            set
            {
                // Only tips present at this moment are updated; tips added later keep their own
                // visibility.
                m_toolTipVisible = value;
                this.ShowHideTooltip(this, m_toolTipVisible);
            }
        }

        /// <summary>
        /// Re-exposed with designer attributes; the behaviour is that of base.AutoSize.
        /// </summary>
        [Description("Indicates whether the control will authomatically size itself to fit its content.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public new bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        /// <summary>
        /// Hides Control.Enabled rather than overriding it, so code holding this object as a
        /// Control reads and writes the base property and bypasses the logic here.
        /// </summary>
        [Description("Indicates whether the control is enabled or disabled.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public new bool Enabled
        {
            get
            {
                return m_enabled;
            }

            set
            {
                this.EnableDisableContorls(value);
            }
        }

        /// <summary>
        /// The check for AxInfoTip runs after the TableLayoutPanel branch, so tips at every
        /// reachable level receive the text.
        /// </summary>
        private void SetToolTipText(Control control, string value)
        {
            foreach (Control childControl in control.Controls)
            {
                if (childControl is TableLayoutPanel)
                {
                    this.SetToolTipText(childControl, value);
                }

                AxInfoTip axInfoTip = childControl as AxInfoTip;

                if (axInfoTip != null)
                {
                    axInfoTip.ToolTipText = value;
                }
            }
        }

        [Description("Gets or sets info tip tooltip text.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public string ToolTipText
        {
            get
            {
                return m_toolTipText;
            }
            set
            {
                // The text is stored and pushed to the tips that exist now; tips added later get
                // it only when the property is set again.
                m_toolTipText = value;
                this.SetToolTipText(this, value);
            }
        }

        /// <summary>
        /// Plain storage that subclasses may override.
        /// </summary>
        public virtual string TextLeft { get; set; }

        /// <summary>
        /// Values 0 and 1 select the singular form; any other value selects the plural. Example: a
        /// value of 3 with "character long" gives "characters long". Labels with any other text
        /// stay unchanged.
        /// </summary>
        protected static void FormatSpacesCharactersLabel(Label lbl, IntegerUpDown intUpDown)
        {
            if ((intUpDown.Value == 0) || (intUpDown.Value == 1))
            {
                switch (lbl.Text)
                {
                    case "space":
                        lbl.Text = "space";
                        break;
                    case "character":
                        lbl.Text = "character";
                        break;
                    case "character long":
                        lbl.Text = "character long";
                        break;
                    case "spaces":
                        lbl.Text = "space";
                        break;
                    case "characters":
                        lbl.Text = "character";
                        break;
                    case "characters long":
                        lbl.Text = "character long";
                        break;
                }
            }
            else
            {
                switch (lbl.Text)
                {
                    case "space":
                        lbl.Text = "spaces";
                        break;
                    case "character":
                        lbl.Text = "characters";
                        break;
                    case "character long":
                        lbl.Text = "characters long";
                        break;
                    case "spaces":
                        lbl.Text = "spaces";
                        break;
                    case "characters":
                        lbl.Text = "characters";
                        break;
                    case "characters long":
                        lbl.Text = "characters long";
                        break;
                }
            }
        }
        /// <summary>
        /// The EventHandler signature lets it be wired to an inner control's event; it re-raises
        /// with this control as the sender, replacing the original sender.
        /// </summary>
        public virtual void OnCheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(this, e);
            }
        }

        #region Events
        /// <summary>
        /// Visible propagates only to logical children; hiding a child does not hide its parent.
        /// </summary>
        private void AxControl_VisibleChanged(object sender, EventArgs e)
        {
            foreach (AxControl child in this.Children)
            {
                child.Visible = this.Visible;
            }
        }

        /// <summary>
        /// An empty hook that subclasses can override; the constructor subscribes it to
        /// ControlAdded.
        /// </summary>
        protected virtual void AxControl_ControlAdded(object sender, ControlEventArgs e)
        {

        }
        #endregion
    }
}
