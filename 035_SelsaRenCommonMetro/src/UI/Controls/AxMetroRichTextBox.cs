/*
 * Wraps a borderless rich text box and a separate vertical scroll bar in one user control that
 * paints its own one-pixel border. The inner box reports its scroll range and position through
 * OnSetScrollInfo, and SyncScrollInfo copies them onto the outer bar. Dragging the outer bar goes
 * the other way, through SetScroll, to move the text. The m_scrolling flag, shared by those two
 * paths, keeps one direction from feeding back into the other. Most members pass straight through
 * to the inner box, and TextChanged re-raises the inner box's event.
 */
namespace SelsaRen.Common.Metro.UI.Controls
{
    using SelsaRen.Common.Metro.Classes;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AxMetroRichTextBox : UserControl
    {
        private MetroRichTextBox txtBox;
        private AxMetroScrollBar axVScroll;
        private IContainer components = null;
        /// <summary>
        /// True only while SyncScrollInfo is writing values into the outer bar, so any Scroll
        /// events those writes raise are not sent back to the text box.
        /// </summary>
        private bool m_scrolling = false;

        /// <summary>
        /// Declared on this class, so handlers added here hear the inner box's changes, with the
        /// inner box as sender, rather than the user control's own TextChanged.
        /// </summary>
        [Browsable(true)]
        public event EventHandler TextChanged;

        public AxMetroRichTextBox()
        {
            this.InitializeComponent();
            // Subscribed after InitializeComponent, because txtBox is only created there.
            this.txtBox.OnSetScrollInfo += new ScrollHelper.SetScrollInfoDelegate(this.SyncScrollInfo);
        }

        public int CalculateSizeForLines(int lines)
        {
            int lineHeight = 0;
            using (Graphics dc = this.CreateGraphics())
            {
                // Line height in pixels is the font's point size scaled by horizontal DPI over 72,
                // truncated, plus 2; for 8.25 pt at 96 DPI that is 11 + 2 = 13.
                lineHeight = ((int) ((this.txtBox.Font.SizeInPoints * dc.DpiX) / 72f)) + 2;
            }
            // Three lines at 13 px with the default padding of 3 give 39 + 3 + 3 = 45.
            return (((lineHeight * lines) + this.Padding.Top) + this.Padding.Bottom);
        }

        public void Copy()
        {
            this.txtBox.Copy();
        }

        private void InitializeComponent()
        {
            this.axVScroll = new SelsaRen.Common.Metro.UI.Controls.AxMetroScrollBar();
            this.txtBox = new SelsaRen.Common.Metro.UI.Controls.MetroRichTextBox();
            base.SuspendLayout();
            this.axVScroll.Dock = DockStyle.Right;
            this.axVScroll.Location = new Point(0xa5, 3);
            this.axVScroll.Name = "axVScroll";
            this.axVScroll.Size = new Size(0x13, 0x42);
            this.axVScroll.TabIndex = 1;
            this.axVScroll.Scroll += new ScrollEventHandler(this.axVScroll_Scroll);
            this.txtBox.BackColor = Color.White;
            this.txtBox.BorderStyle = BorderStyle.None;
            this.txtBox.Dock = DockStyle.Fill;
            this.txtBox.Location = new Point(3, 3);
            this.txtBox.Name = "txtBox";
            this.txtBox.ScrollBars = RichTextBoxScrollBars.Vertical;
            this.txtBox.Size = new Size(0xb5, 0x42);
            this.txtBox.TabIndex = 0;
            this.txtBox.Text = "";
            this.txtBox.TextChanged += new EventHandler(this.txtBox_TextChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.BackColor = Color.White;
            base.Controls.Add(this.axVScroll);
            base.Controls.Add(this.txtBox);
            base.Font = new System.Drawing.Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.Name = "AxMetroRichTextBox";
            this.Padding = new Padding(3);
            base.Size = new Size(0xbb, 0x48);
            base.ResumeLayout(false);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle rect = new Rectangle(this.ClientRectangle.Location, this.ClientRectangle.Size);
            // DrawRectangle covers width + 1 and height + 1 pixels, so shrinking by one keeps the
            // right and bottom edges inside the client area.
            rect.Width--;
            rect.Height--;
            using (Pen pen = new Pen(MetroColorScheme.ComponentBorder))
            {
                e.Graphics.DrawRectangle(pen, rect);
            }
        }

        public void Select(int start, int length)
        {
            this.txtBox.Select(start, length);
        }

        public void SelectAll()
        {
            this.txtBox.SelectAll();
        }

        private void axVScroll_Scroll(object sender, ScrollEventArgs e)
        {
            if (!this.m_scrolling)
            {
                this.txtBox.SetScroll(this.axVScroll.Value);
            }
        }

        private void SyncScrollInfo(int min, int max, uint page, int pos, bool showScroll)
        {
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

        /// <summary>
        /// Exposes the inner box for features this wrapper does not pass through.
        /// </summary>
        public RichTextBox BaseRichTextBox
        {
            get
            {
                return this.txtBox;
            }
        }

        public bool MultiLine
        {
            get
            {
                return this.txtBox.Multiline;
            }
            set
            {
                this.txtBox.Multiline = value;
            }
        }

        public Font SelectionFont
        {
            get
            {
                return this.txtBox.SelectionFont;
            }
            set
            {
                this.txtBox.SelectionFont = value;
            }
        }

        public int SelectionLength
        {
            get
            {
                return this.txtBox.SelectionLength;
            }
            set
            {
                this.txtBox.SelectionLength = value;
            }
        }

        public int SelectionStart
        {
            get
            {
                return this.txtBox.SelectionStart;
            }
            set
            {
                this.txtBox.SelectionStart = value;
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

        public int TextLength
        {
            get
            {
                return this.txtBox.TextLength;
            }
        }
    }
}
