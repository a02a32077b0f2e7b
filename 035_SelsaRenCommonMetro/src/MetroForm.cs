/*
 * Runs a window that draws its own title bar and bottom bar; the Designer part builds them. The
 * title-bar buttons close the window, minimise it, or toggle between maximised and normal.
 * Dragging the title label makes Windows move the window as if its caption were pressed. The three
 * flag properties each rerun InitializeState, which sets button visibility and padding. When
 * Resizable is set, WndProc answers hit tests along a thin border with resize codes, and Paint
 * fills the padding around the bottom bar.
 */
using SelsaRen.Common.Metro.UI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelsaRen.Common.Metro
{
    public partial class MetroForm : MetroBase
    {
        #region Constructors

        public MetroForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it sets properties on the controls the
            // designer creates.
            InitializeState();
        }

        #endregion

        #region Constants

        /// <summary>
        /// Same width as the Padding(3) that InitializeState applies when the form is resizable, so
        /// the hit boxes lie over that padding.
        /// </summary>
        private const int RESIZE_HIT = 3;  // pixel width of the custom resize border

        private const uint WM_NCHITTEST = 0x0084;   // Tells us where the mouse is, ie. in the client area, title bar, border, etc
        private const uint WM_MOUSEMOVE = 0x0200;   // Mouse movement notification

        private const uint HTLEFT = 10;     //Windows messages denoting hit test for beneath the mouse
        private const uint HTRIGHT = 11;
        private const uint HTBOTTOMRIGHT = 17;
        private const uint HTBOTTOM = 15;
        private const uint HTBOTTOMLEFT = 16;
        private const uint HTTOP = 12;
        private const uint HTTOPLEFT = 13;
        private const uint HTTOPRIGHT = 14;

        #endregion

        #region Import

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        #endregion

        #region Fields

        /// <summary>
        /// All start false, matching their DefaultValue attributes, so the constructor's
        /// InitializeState hides the help and minimise/maximise buttons.
        /// </summary>
        bool m_showMinimizeMaximize;
        bool m_showHelpButton;
        bool m_formResizable;

        #endregion

        #region PropertiesResizable

        [DefaultValue(false)]
        public bool Resizable
        {
            get { return m_formResizable; }
            set
            {
                m_formResizable = value;
                // InitializeState reapplies all three flags, so the order in which the properties
                // are set does not matter.
                InitializeState();
            }
        }

        #endregion

        #region PropertyShowHelpButton

        [DefaultValue(false)]
        public bool ShowHelpButton
        {
            get
            {
                return m_showHelpButton;
            }
            set
            {
                m_showHelpButton = value;
                InitializeState();
            }
        }

        #endregion

        #region PropertyShowMinimizeMaximize

        [DefaultValue(false)]
        public bool ShowMinimizeMaximize
        {
            get { return m_showMinimizeMaximize; }
            set
            {
                m_showMinimizeMaximize = value;
                InitializeState();
            }
        }

        #endregion

        #region Properties

        public Font TitleFont { get { return mftbTitle.Font; } }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the form's texts in the UI language; runs once the form has loaded.
        /// </summary>
        protected virtual void ApplyUILanguage()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Called after base.OnLoad, so Load event handlers have already run when the texts are
            // set.
            ApplyUILanguage();
        }

        protected override void WndProc(ref Message message)
        {
            // Ignore if not resizeable
            if (!m_formResizable)
            {
                base.WndProc(ref message);
                return;
            }

            bool handled = false;
            if (message.Msg == WM_NCHITTEST || message.Msg == WM_MOUSEMOVE)
            {
                Size formSize = Size;
                // LParam packs the screen position, with X in the low 16 bits and Y in the high 16
                // bits; the Point(int) constructor splits them.
                Point screenPoint = new Point(unchecked((int)message.LParam.ToInt64()));
                Point clientPoint = PointToClient(screenPoint);

                // Each corner is a RESIZE_HIT square, and each edge spans between its two corners,
                // so the boxes never overlap. For a 300x300 form, HTBOTTOM covers x 3 to 296 and y
                // 297 to 299.
                Dictionary<uint, Rectangle> boxes = new Dictionary<uint, Rectangle>();
                boxes.Add(HTBOTTOMLEFT, new Rectangle(0, formSize.Height - RESIZE_HIT, RESIZE_HIT, RESIZE_HIT));
                boxes.Add(HTBOTTOM, new Rectangle(RESIZE_HIT, formSize.Height - RESIZE_HIT, formSize.Width-2*RESIZE_HIT, RESIZE_HIT));
                boxes.Add(HTBOTTOMRIGHT, new Rectangle(formSize.Width - RESIZE_HIT, formSize.Height - RESIZE_HIT, RESIZE_HIT, RESIZE_HIT));
                boxes.Add(HTRIGHT, new Rectangle(formSize.Width - RESIZE_HIT, RESIZE_HIT, RESIZE_HIT, formSize.Height-2*RESIZE_HIT));
                boxes.Add(HTTOPRIGHT, new Rectangle(formSize.Width - RESIZE_HIT, 0, RESIZE_HIT, RESIZE_HIT));
                boxes.Add(HTTOP, new Rectangle(RESIZE_HIT, 0, formSize.Width - 2 * RESIZE_HIT, RESIZE_HIT));
                boxes.Add(HTTOPLEFT, new Rectangle(0, 0, RESIZE_HIT, RESIZE_HIT));
                boxes.Add(HTLEFT, new Rectangle(0, RESIZE_HIT, RESIZE_HIT, formSize.Height-2*RESIZE_HIT));

                // Since no boxes overlap, at most one can match, and the loop stops at it.
                foreach (KeyValuePair<uint, Rectangle> hitBox in boxes)
                {
                    if (hitBox.Value.Contains(clientPoint))
                    {
                        // Returning the border code for WM_NCHITTEST makes Windows show the resize
                        // cursor and run the resize itself.
                        message.Result = (IntPtr)hitBox.Key;
                        handled = true;
                        break;
                    }
                }
            }

            // Pass the stuff we didnt want through Windows to process
            if (!handled)
            {
                base.WndProc(ref message);
            }
        }

        private void bntHelp_Click(object sender, EventArgs e)
        {
            ShowHelpTopic();
        }

        void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        void btnMaximize_Click(object sender, EventArgs e)
        {
            Maximize();
        }

        void btnMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void InitializeState()
        {
            mftbHelp.Visible = m_showHelpButton;
            mftbMinimize.Visible = m_showMinimizeMaximize;
            mftbMaximize.Visible = m_showMinimizeMaximize;
            if (m_formResizable)
            {
                // The padding leaves a strip where no docked child sits, so the form itself is
                // under the mouse there and receives the hit-test messages.
                Padding = new Padding(3);
                // The form padding grows by 2 while the bar padding shrinks by 2 (10 to 8, and 5
                // to 3 at the bottom), so the bar's content keeps its position.
                usrBottomBar.Padding = new Padding(8, 5, 8, 3);
            }
            else
            {
                Padding = new Padding(1);
                usrBottomBar.Padding = new Padding(10, 5, 10, 5);
            }
        }

        private void lblTitle_DoubleClick()
        {
            // A double-click toggles the size only when the minimise/maximise buttons are shown.
            if (m_showMinimizeMaximize)
            {
                Maximize();
            }
        }

        private void lblTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing the mouse capture and posing as a left press on the caption (HTCAPTION)
            // hands the drag to Windows' own window-move loop.
            if (e.Button == MouseButtons.Left && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                ReleaseCapture();
                const int WM_NCLBUTTONDOWN = 0xA1;
                const int HTCAPTION = 0x2;
                SendMessage(Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
        }

        private void Maximize()
        {
            // A minimised window matches neither branch and keeps its state, but it is still
            // invalidated.
            if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
            }
            else if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Maximized;
            }
            Invalidate();
        }

        private void MetroForm_Paint(object sender, PaintEventArgs e)
        {
            // The fill is needed only when the padding around the bar is wider than the 1-pixel
            // frame.
            if (!m_formResizable || usrBottomBar.Visible == false)
            {
                return;
            }
            // Covers from the bar's top to 1 pixel above the bottom edge and from x 1 to Width-1,
            // so the bar's colour also fills the padding. For a 300x300 form with the bar at Y
            // 256, the rectangle is (1, 256, 298, 43).
            Rectangle bottomBarRect = new Rectangle(1, usrBottomBar.Location.Y, Width-2, Height - usrBottomBar.Location.Y -1);
            e.Graphics.FillRectangle(new SolidBrush(usrBottomBar.BackColor), bottomBarRect);
        }

        private void MetroFormSizable_Resize(object sender, EventArgs e)
        {
            // Repaints the form so the padded strip under the bar is filled again at the new size.
            Invalidate();
            usrBottomBar.Invalidate();
        }

        private void MetroFormSizable_TextChanged(object sender, EventArgs e)
        {
            // Copies the form's Text into the custom title label, which stands in for the caption.
            mftbTitle.Text = Text;
        }

        #endregion
    }
}
