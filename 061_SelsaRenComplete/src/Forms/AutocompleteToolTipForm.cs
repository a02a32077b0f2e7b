/*
 * Shows a borderless tooltip panel for autocomplete, embedded as a child of a given window, that
 * pages through several text parts with the Up and Down actions and hides on Escape. Setting
 * ToolTip sizes the form to each part in turn to record the largest size, then leaves the first
 * part showing. Show starts a timer and moves the form; when the timer fires once, the form is
 * brought to the foreground and themed, unless m_autoCompleteHelper reports itself visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using SelsaRen.Complete.Types;
using DevExpress.XtraEditors;
using System.Linq;
using System.Text.RegularExpressions;
using Timer = System.Windows.Forms.Timer;

namespace SelsaRen.Complete.Forms 
{
    /// <summary>
    /// AutocompleteToolTipForm class
    /// </summary>
    public class AutocompleteToolTipForm : MetroFormLite
    {
        #region Constants

        /// <summary>
        /// Win32 ShowWindow command that shows the window in its current size and position.
        /// </summary>
        const byte SW_SHOW = 5;
     
        #endregion

        #region Fields

        private readonly AutocompleteHelper m_autoCompleteHelper;
        private readonly Timer m_timerForTooltip ;

        private readonly LabelControl m_labelControl;       
        private string m_text = string.Empty;

        /// <summary>
        /// Text parts of the tooltip; m_partIndex is the part on display, or -1 when there are
        /// none.
        /// </summary>
        private string[] m_tooltip;
        private int m_partIndex = -1;

        /// <summary>
        /// Largest width and height seen across all parts, set by the ToolTip setter.
        /// </summary>
        private Size m_maxSize;

        private System.ComponentModel.IContainer components;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private PanelControl panelBorder;

        #endregion

        #region Constructor

        /// <summary>
        /// Create a instance of tooltipp from from AutocompleteHelper and parent control
        /// </summary>
        public AutocompleteToolTipForm(AutocompleteHelper autoCompleteHelper, Control parentForm) : this(autoCompleteHelper, GetControlHandle(parentForm))
        {
        }

        /// <summary>
        /// Create a instance of tooltipp from from AutocompleteHelper and parent control
        /// </summary>
        public AutocompleteToolTipForm(AutocompleteHelper autoCompleteHelper, IntPtr parentHandle)
        {
            // A form must stop being top-level before it can be added to another control's
            // Controls collection; FromHandle returns null for a zero handle, which leaves the
            // form unparented.
            TopLevel = false;
            Control parent = Control.FromHandle(parentHandle);
            if (parent != null)
                parent.Controls.Add(this);

            InitializeComponent();
            Visible = true;

            m_timerForTooltip = new Timer();           
            uint processId;
            var foregroundWindow = NativeMethods.GetForegroundWindow();
            GetWindowThreadProcessId(foregroundWindow, out processId);
            // Reads the module name of the process owning the foreground window; if it contains
            // "Formatting", the tick delay is 1200 ms instead of 10 ms. Show later overwrites this
            // with its own delay.
            var procHandle = NativeMethods.OpenProcess(NativeMethods.PROCESS_QUERY_INFORMATION | NativeMethods.PROCESS_VM_READ, false, processId);
            var sb = new StringBuilder(1000);
            NativeMethods.GetModuleBaseName(procHandle, IntPtr.Zero, sb, sb.Capacity);            
            NativeMethods.CloseHandle(procHandle); 
            m_timerForTooltip.Interval = 10;
            if (sb.ToString().Contains("Formatting"))
                m_timerForTooltip.Interval = 1200;
            m_timerForTooltip.Stop();
            m_timerForTooltip.Tick += AutocompleteToolTipFormEvent;
            m_autoCompleteHelper = autoCompleteHelper;
            
            //DevExpress label
            m_labelControl = new LabelControl();
            m_labelControl.Dock = DockStyle.Fill;
            m_labelControl.AllowHtmlString = true;
            m_labelControl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            m_labelControl.Appearance.Options.UseTextOptions = true;
            m_labelControl.AutoSizeMode = LabelAutoSizeMode.Vertical;
            panelBorder.Controls.Add(m_labelControl);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        #endregion

        #region Properties

        /// <summary>
        /// Text
        /// </summary>
        public override string Text
        {
            get => m_text;
            // The label is null when Text is set before the constructor has created it, so only
            // the field is stored then.
            set
            {
                m_text = value;
                if (m_labelControl != null)
                    m_labelControl.Text = m_text;
            }
        }

        internal string[] ToolTip
        {
            get => m_tooltip;
            set
            {
                m_tooltip = value;
                // With no parts, PartIndex clears the text and MaxSize falls back to the current
                // form size.
                if (m_tooltip == null || m_tooltip.Length == 0)
                {
                    PartIndex = -1;
                    m_maxSize = Size;
                }
                else
                {
                    m_maxSize = Size.Empty;
                    // Each PartIndex assignment resizes the form through SetSize, so visiting
                    // every part yields the largest width and height, e.g. parts sized 200x60 and
                    // 300x40 give 300x60. Going backwards ends on index 0, so the first part is
                    // left showing.
                    for (var i = m_tooltip.Length - 1; i >= 0; i--)
                    {
                        PartIndex = i;
                        if (Size.Width > m_maxSize.Width)
                            m_maxSize.Width = Size.Width;
                        if (Size.Height > m_maxSize.Height)
                            m_maxSize.Height = Size.Height;
                    }
                }
            }
        }

        internal Size MaxSize => m_maxSize;

        private int PartIndex
        {
            get => m_partIndex;
            set
            {
                if (m_tooltip == null || m_tooltip.Length == 0)
                {
                    m_partIndex = -1;
                    Text = string.Empty;
                }
                else
                {
                    // Clamps out-of-range indexes instead of wrapping: with three parts, -3
                    // becomes 0 and 5 becomes 2.
                    m_partIndex = value < 0 ? 0 : value >= m_tooltip.Length ? m_tooltip.Length - 1 : value;
                    Text = m_tooltip[m_partIndex];
                    // SetSize splits lines only on "<br>", so "<br/>" is normalized first, and
                    // CRLF pairs are dropped because line breaks come from the HTML tags.
                    Text = Text.Replace("<br/>", "<br>");
                    Text = Text.Replace("\r\n", "");
                    SetSize(Text);
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// When another thread owns the foreground window, its input is attached to this thread so
        /// BringWindowToTop and ShowWindow take effect, then detached again.
        /// </summary>
        internal static void ForceWindowToForeground(IntPtr hwnd)
        {
            UInt32 foreThread = NativeMethods.GetWindowThreadProcessId(NativeMethods.GetForegroundWindow(), IntPtr.Zero);
            UInt32 appThread = NativeMethods.GetCurrentThreadId();

            if (foreThread != appThread)
            {
                NativeMethods.AttachThreadInput(foreThread, appThread, true);
                NativeMethods.BringWindowToTop(hwnd);
                NativeMethods.ShowWindow(hwnd, SW_SHOW);
                NativeMethods.AttachThreadInput(foreThread, appThread, false);
            }
            else
            {
                NativeMethods.BringWindowToTop(hwnd);
                NativeMethods.ShowWindow(hwnd, SW_SHOW);
            }
        }

        /// <summary>
        /// Runs SetFocus with input attached to the foreground thread and returns the previously
        /// focused handle it reports; throws ThreadStateException if attaching fails.
        /// </summary>
        internal static IntPtr SetFocusAttached(IntPtr hWnd)
        {
            IntPtr result = default;
            AttachedThreadInputAction(() => { result = NativeMethods.SetFocus(hWnd); });
            return result;
        }

        internal void SetParentHandle(IntPtr handle)
        {
            // A zero handle is ignored, so the current parent is kept.
            if (handle != IntPtr.Zero)
                NativeMethods.SetParent(Handle, handle);
        }

        /// <summary>
        /// The form is placed at once, but the foreground and theme steps wait for the timer to
        /// fire after DelayTime.
        /// </summary>
        internal void Show(ShowPopupInformation showInformation)
        {            
            m_timerForTooltip.Interval = showInformation.DelayTime;
            m_timerForTooltip.Start();
            Location = showInformation.Location;            
        }

        internal bool ProcessAction(AutocompleteAction action)
        {
            // Returns false when the action was not handled, including Up or Down with fewer than
            // two parts. Up and Down wrap around: with three parts, Up from 0 goes to 2 and Down
            // from 2 goes to 0.
            switch (action)
            {
                case AutocompleteAction.Up:
                    if (ToolTip == null || ToolTip.Length <= 1)
                        return false;
                    PartIndex = PartIndex > 0 ? PartIndex - 1 : ToolTip.Length - 1;
                    return true;

                case AutocompleteAction.Down:
                    if (ToolTip == null || ToolTip.Length <= 1)
                        return false;
                    PartIndex = PartIndex < ToolTip.Length - 1 ? PartIndex + 1 : 0;
                    return true;

                case AutocompleteAction.Escape:
                    Hide();                    
                    return true;
            }

            return false;
        }

        internal void SetInterval(int value)
        {
            m_timerForTooltip.Interval = value;
        }

        /// <summary>
        /// Set size according to content
        /// </summary>
        /// <param name="text"></param>
        private void SetSize(string text)
        {
            // Only these color tags are removed before measuring. Because the pattern has a
            // capture group, Regex.Split keeps the "<br>" separators as elements, e.g.
            // "abc<br>defgh" gives "abc", "<br>", "defgh". Empty pieces are dropped.
            var lines = Regex.Split(text.Replace("<color=#808080>", "").Replace("</color>", "").Replace("<color=#008000>", ""), "(<br>)")            
                .Where(l => l != String.Empty);          
            // Picks the row with the most characters; the strict comparison keeps the earlier row
            // on ties. "defgh" wins in the example above.
            string longestRow = lines.ToArray().Aggregate(String.Empty, 
                (seed, f) => f.Length > seed.Length ? f : seed);
            SizeF sizeF = new SizeF();
            // A 1x1 bitmap supplies a Graphics object to measure the row in the label's font
            // without drawing anything.
            using (Bitmap bit = new Bitmap(1, 1))
            {
                using (Graphics gru = Graphics.FromImage(bit))
                {
                    sizeF = gru.MeasureString(longestRow, m_labelControl.Font);
                }
            }

            var controlSize = m_labelControl.PreferredSize;
            // Height follows the label's preferred height, which depends on its vertical autosize
            // and word wrap; width follows the measured longest row plus 2 pixels.
            Height = controlSize.Height + 20; // top and bottom extra space
            Width = Convert.ToInt32(sizeF.Width) + 2;          
        }

        /// <summary>
        /// Apply Theme
        /// </summary>
        private void ApplyTheme()
        {
            // The theme name must match exactly; any other value gets the light background.
            if (CompleteOptions.Instance.Theme == "Visual Studio 2013 Dark")
                panelBorder.BackColor = Color.FromArgb(15,15,15);
            else
                panelBorder.BackColor = Color.FromArgb(240, 240, 240);
        }

        private static void AttachedThreadInputAction(Action action)
        {
            uint foreThread = NativeMethods.GetWindowThreadProcessId(NativeMethods.GetForegroundWindow(), IntPtr.Zero);
            uint appThread = NativeMethods.GetCurrentThreadId();
            bool success = false;

            try
            {
                // No attach is needed when the foreground window belongs to this thread. Otherwise
                // a failed attach throws before the action runs.
                success = foreThread == appThread || NativeMethods.AttachThreadInput(foreThread, appThread, true);
                if (success)
                    action();
                else
                    throw new ThreadStateException("AttachThreadInput failed.");
            }
            finally
            {
                // Detaching in finally ends the joined input state even if the action throws.
                if (success)
                    NativeMethods.AttachThreadInput(foreThread, appThread, false);
            }
        }

        private static IntPtr GetControlHandle(Control someControl)
        {
            // Reading Handle creates the control's window if it does not exist yet; a null control
            // gives IntPtr.Zero, so the form gets no parent.
            if (someControl != null)
                return someControl.Handle;

            return IntPtr.Zero;
        }
        #endregion

        #region private void AutocompleteToolTipFormEvent()

        private void AutocompleteToolTipFormEvent(object sender, EventArgs eventArgs)
        {
            // Stopping first makes each Show produce at most one tick.
            m_timerForTooltip.Stop();

            // Nothing is brought forward while m_autoCompleteHelper reports itself visible.
            if (m_autoCompleteHelper.IsVisible())
                return;

            try
            {
                ForceWindowToForeground(Handle);
                ApplyTheme();
                Refresh();                
            }
            catch (Exception exception)
            {
                // Failures while raising or theming the window are logged and not rethrown, so the
                // timer event never throws.
                CompleteLogger.Instance.Exception(exception);
            }
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            // components owns behaviorManager1, so disposing it releases the designer-created
            // parts.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(components);
            panelBorder = new PanelControl();
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelBorder).BeginInit();
            SuspendLayout();
            // 
            // panelBorder
            // 
            panelBorder.Appearance.BackColor = Color.Transparent;
            panelBorder.Appearance.Options.UseBackColor = true;
            panelBorder.Dock = DockStyle.Fill;
            panelBorder.Location = new Point(1, 1);
            panelBorder.Margin = new Padding(3, 4, 3, 4);
            panelBorder.Name = "panelBorder";
            panelBorder.Size = new Size(446, 442);
            panelBorder.TabIndex = 6;
            // 
            // AutocompleteToolTipForm
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(448, 444);
            Controls.Add(panelBorder);
            FormBorderStyle = FormBorderStyle.None;
            Margin = new Padding(3, 4, 3, 4);
            Name = "AutocompleteToolTipForm";
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelBorder).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
