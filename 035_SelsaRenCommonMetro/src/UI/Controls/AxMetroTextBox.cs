/*
 * Gives a multi-line plain text box the same wrapper as the rich text version. The inner box draws
 * no border, and an outer vertical bar follows the box's scroll state through SyncScrollInfo;
 * moving that bar calls SetScroll on the box. m_scrolling guards the bar's Scroll handler while
 * SyncScrollInfo updates it, so the two directions do not loop. The one-pixel padding leaves room
 * for the border OnPaint draws around the client area.
 */
namespace SelsaRen.Common.Metro.UI.Controls
{
    using SelsaRen.Common.Metro.Classes;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AxMetroTextBox : UserControl
    {
        private MetroTextBox txtBox;
        private AxMetroScrollBar axVScroll;
        private IContainer components = null;
        private bool m_scrolling = false;

        public event EventHandler TextChanged;

        public AxMetroTextBox()
        {
            this.InitializeComponent();
            this.txtBox.OnSetScrollInfo += new ScrollHelper.SetScrollInfoDelegate(this.SyncScrollInfo);
        }

        public void Copy()
        {
            this.txtBox.Copy();
        }

        /// <summary>
        /// Multiline and AcceptsReturn are set on the inner box here, which matches the
        /// DefaultValue(true) on AcceptsReturn below.
        /// </summary>
        private void InitializeComponent()
        {
            this.axVScroll = new SelsaRen.Common.Metro.UI.Controls.AxMetroScrollBar();
            this.txtBox = new SelsaRen.Common.Metro.UI.Controls.MetroTextBox();
            base.SuspendLayout();
            this.axVScroll.Dock = DockStyle.Right;
            this.axVScroll.Location = new Point(0x13b, 1);
            this.axVScroll.Name = "axVScroll";
            this.axVScroll.Size = new Size(0x13, 0x55);
            this.axVScroll.TabIndex = 1;
            this.axVScroll.Scroll += new ScrollEventHandler(this.axVScroll_Scroll);
            this.txtBox.AcceptsReturn = true;
            this.txtBox.BackColor = Color.White;
            this.txtBox.BorderStyle = BorderStyle.None;
            this.txtBox.Dock = DockStyle.Fill;
            this.txtBox.Location = new Point(1, 1);
            this.txtBox.Multiline = true;
            this.txtBox.Name = "txtBox";
            this.txtBox.ScrollBars = ScrollBars.Vertical;
            this.txtBox.Size = new Size(0x14d, 0x55);
            this.txtBox.TabIndex = 0;
            this.txtBox.TextChanged += new EventHandler(this.txtBox_TextChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.BackColor = SystemColors.ActiveBorder;
            base.Controls.Add(this.axVScroll);
            base.Controls.Add(this.txtBox);
            base.Font = new System.Drawing.Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Margin = new Padding(0);
            base.Name = "AxMetroTextBox";
            this.Padding = new Padding(1);
            base.Size = new Size(0x14f, 0x57);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = new Rectangle(this.ClientRectangle.Location, this.ClientRectangle.Size);
            // One pixel less in each direction, so the outline's right and bottom edges stay
            // inside the control.
            rect.Width--;
            rect.Height--;
            using (Pen pen = new Pen(MetroColorScheme.ComponentBorder))
            {
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        public void SelectAll()
        {
            this.txtBox.SelectAll();
        }

        private void axVScroll_Scroll(object sender, ScrollEventArgs e)
        {
            // Skipped while SyncScrollInfo is moving the bar, so a position that came from the box
            // is not pushed back to it.
            if (!this.m_scrolling)
            {
                this.txtBox.SetScroll(this.axVScroll.Value);
            }
        }

        private void SyncScrollInfo(int min, int max, uint page, int pos, bool showScroll)
        {
            // The flag must be cleared after all four values are set, or later user scrolling
            // would be ignored.
            this.m_scrolling = true;
            this.axVScroll.Visible = showScroll;
            this.axVScroll.Minimum = min;
            this.axVScroll.Maximum = max;
            this.axVScroll.SetValue(pos, false);
            this.axVScroll.LargeChange = (int) page;
            this.m_scrolling = false;
        }

        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            // Forwards the inner box's sender, so handlers receive the MetroTextBox rather than
            // this control.
            if (this.TextChanged != null)
            {
                this.TextChanged(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [DefaultValue(true)]
        public bool AcceptsReturn
        {
            get
            {
                return this.txtBox.AcceptsReturn;
            }
            set
            {
                this.txtBox.AcceptsReturn = value;
            }
        }

        [DefaultValue(false)]
        public bool AcceptsTab
        {
            get
            {
                return this.txtBox.AcceptsTab;
            }
            set
            {
                this.txtBox.AcceptsTab = value;
            }
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return this.txtBox.ReadOnly;
            }
            set
            {
                this.txtBox.ReadOnly = value;
            }
        }

        public override string Text
        {
            get
            {
                return this.txtBox.Text;
            }
            set
            {
                this.txtBox.Text = value;
            }
        }
    }
}
