/*
 * A DevExpress form that adds its own edge resizing and caption dragging. When Resizable is on,
 * WndProc answers hit tests inside a RESIZE_HIT-pixel band along each edge and corner with the
 * matching Win32 hit-test code, and Windows then performs the resize. InitializeState sets padding
 * of the same width, so child controls leave that band uncovered. A left-button press handled by
 * lblTitle_MouseDown starts a window move by posing as a caption click. Resize and Maximize
 * invalidate the form so it repaints at its new size.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelsaRen.Complete
{
    /// <summary>
    /// Metro UI style sizable form
    /// </summary>
    public class MetroFormLite : XtraForm
    {
        #region ctor

        public MetroFormLite()
        {
            InitializeComponent();
            InitializeState();
        }

        #endregion //ctor

        #region Imports
        /// <summary>
        /// Ends the mouse capture taken on mouse down, so the simulated caption press sent
        /// afterwards can hand the drag to Windows.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        #endregion //Imports

        #region Properties

        /// <summary>
        /// Indicates whether a form is resizable or not
        /// </summary>
        [DefaultValue(false)]
        public bool Resizable
        {
            get
            {
                return m_formResizable;
            }
            set
            {
                m_formResizable = value;
                // Re-applies the padding at once, so the band width follows the flag.
                InitializeState();
            }
        }

        #endregion //Properties

        #region Methods and functions

        protected override void WndProc(ref Message message)
        {
            if (!m_formResizable)
            {
                base.WndProc(ref message);
                return;
            }

            // Becomes true once a band has matched. The base procedure is then skipped, so the
            // hit-test code placed in Result is the answer returned.
            bool callBase = false;
            if (message.Msg == WM_NCHITTEST || message.Msg == WM_MOUSEMOVE)
            {
                var p_formSize = this.Size;
                // LParam packs x in its low 16 bits and y in its high 16 bits, and the Point(int)
                // constructor unpacks them. unchecked keeps the 64-to-32-bit narrowing from
                // throwing.
                var p_screenLocation = new Point(unchecked((int)message.LParam.ToInt64()));
                var p_formLocation = this.PointToClient(p_screenLocation);

                // Bands are laid out from the outer Size and RESIZE_HIT. For a 300x300 form, the
                // right band covers x 297 to 299 and y 3 to 296, and each corner is a 3x3 square.
                // The eight rectangles do not overlap, so at most one matches and enumeration
                // order does not matter.
                var p_graber = new Dictionary<uint, Rectangle>();
                p_graber.Add(HTBOTTOMLEFT, new Rectangle(0, p_formSize.Height - RESIZE_HIT, RESIZE_HIT, RESIZE_HIT));
                p_graber.Add(HTBOTTOM, new Rectangle(RESIZE_HIT, p_formSize.Height - RESIZE_HIT, p_formSize.Width - (RESIZE_HIT * 2), RESIZE_HIT));
                p_graber.Add(HTBOTTOMRIGHT, new Rectangle(p_formSize.Width - RESIZE_HIT, p_formSize.Height - RESIZE_HIT, RESIZE_HIT, RESIZE_HIT));
                p_graber.Add(HTRIGHT, new Rectangle(p_formSize.Width - RESIZE_HIT, RESIZE_HIT, RESIZE_HIT, p_formSize.Height - (RESIZE_HIT * 2)));
                p_graber.Add(HTTOPRIGHT, new Rectangle(p_formSize.Width - RESIZE_HIT, 0, RESIZE_HIT, RESIZE_HIT));
                p_graber.Add(HTTOP, new Rectangle(RESIZE_HIT, 0, p_formSize.Width - (RESIZE_HIT * 2), RESIZE_HIT));
                p_graber.Add(HTTOPLEFT, new Rectangle(0, 0, RESIZE_HIT, RESIZE_HIT));
                p_graber.Add(HTLEFT, new Rectangle(0, RESIZE_HIT, RESIZE_HIT, p_formSize.Height - (RESIZE_HIT * 2)));

                foreach (KeyValuePair<uint, Rectangle> area in p_graber)
                {
                    if (area.Value.Contains(p_formLocation))
                    {
                        message.Result = (IntPtr)area.Key;
                        callBase = true;
                        break;
                    }
                }
            }

            if (!callBase)
            {
                base.WndProc(ref message);
            }
        }
        /// <summary>
        /// Toggles between Maximized and Normal. A minimized form is left as it is, but it is
        /// invalidated either way.
        /// </summary>
        public void Maximize()
        {
            if (this.WindowState == FormWindowState.Maximized)
                this.WindowState = FormWindowState.Normal;
            else if ((this.WindowState == FormWindowState.Normal))
                this.WindowState = FormWindowState.Maximized;
            this.Invalidate();
        }
        /// <summary>
        /// The RESIZE_HIT padding equals the width of the hit-test bands in WndProc, so docked
        /// children stay off the bands and the form itself receives hit tests there. Otherwise a
        /// 1-pixel padding is kept.
        /// </summary>
        private void InitializeState()
        {
            if (m_formResizable)
            {
                this.Padding = new Padding(RESIZE_HIT);
            }
            else
            {
                this.Padding = new Padding(1);
            }
        }

        #endregion //Methods and functions

        #region Events

        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat the press as a title-bar
        /// click and run its own move loop. Only the left button triggers this.
        /// </summary>
        private void lblTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        /// <summary>
        /// Repaints the whole surface after every size change.
        /// </summary>
        private void MetroFormSizable_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        #endregion //Events

        #region Private variables

        //Inidicates whether the form should be sizable or not
        private bool m_formResizable = false;

        /// <summary>
        /// Sets the pixel width of both the grab bands and the resizable padding, so changing it
        /// changes both together.
        /// </summary>
        private const int RESIZE_HIT = 3;
        private const UInt32 WM_NCHITTEST = 0x0084;
        private const UInt32 WM_MOUSEMOVE = 0x0200;
        private const UInt32 HTLEFT = 10;
        private const UInt32 HTRIGHT = 11;
        private const UInt32 HTBOTTOMRIGHT = 17;
        private const UInt32 HTBOTTOM = 15;
        private const UInt32 HTBOTTOMLEFT = 16;
        private const UInt32 HTTOP = 12;
        private const UInt32 HTTOPLEFT = 13;
        private const UInt32 HTTOPRIGHT = 14;

        public const int HT_CAPTION = 0x02;
        public const int WM_NCLBUTTONDOWN = 0xA1;

        #endregion //Private variables

        #region Private variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Class Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion //Class Dispose

        #region Class Initialization

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MetroFormLite));
            this.SuspendLayout();
            // 
            // MetroFormSizable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.Name = "MetroFormLite";
            this.Resize += new System.EventHandler(this.MetroFormSizable_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion //Class Initialization
    }
}
