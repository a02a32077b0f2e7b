/*
 * A clickable WinForms user control that shows an optional image, a title and an optional
 * description in a two-column table, and acts as one selectable entry within its parent. Clicks,
 * hover and tooltips on every child control go to shared handlers, so the whole surface behaves as
 * a single button and re-raises the control's own Click. Selection works like a radio group:
 * selecting one button clears IsSelected on every other AxMetroButton in the same parent. Property
 * setters call SetColors, UpdateFont, UpdateText and UpdateImageDimensions, which recompute
 * colours, font, title visibility and image margins from the private fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.Metro
{
    public class AxMetroButton : UserControl
    {
        #region Constructor

        public AxMetroButton()
        {
            // InitializeComponent must run first because every later step reads the labels and
            // table it creates.
            InitializeComponent();

            ParentChanged += AxMetroButton_ParentChanged;

            SetColors();
            // The designer builds two rows, but the description starts hidden, so only one row is
            // used until Description is set.
            tlpMain.RowCount = 1;

            // Until Text is assigned, m_text is null, so this pass hides the title and sizes the
            // image margins for that state.
            UpdateTextSpacing();
        }

        #endregion

        #region Private fields

        private bool m_largeFont;
        private bool m_reducedSpacing;
        private bool m_selected;
        private bool m_separator;
        private string m_text;
        private string m_tooltip;
        private bool m_useDarkColorScheme;
        private IContainer components;
        private TableLayoutPanel tlpMain;
        private Label lblImage;
        private Label lblTitle;
        private Label lblDescription;
        private ToolTip ttTooltip;

        #endregion

        #region Properties

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [DefaultValue("")]
        public string Description
        {
            get { return lblDescription.Text; }
            set
            {
                lblDescription.Text = value;
                lblDescription.Visible = !string.IsNullOrEmpty(value);
                // Dropping to one row keeps the empty description row from taking space in the
                // auto-sized layout.
                tlpMain.RowCount = lblDescription.Visible ? 2 : 1;
            }
        }

        [DefaultValue(false)]
        public bool IsSelected
        {
            // A separator never reports itself as selected, even if m_selected was set before
            // IsSeparator.
            get { return m_selected && !m_separator; }
            set
            {
                if (m_separator)
                {
                    return;
                }
                // Siblings are cleared before this one is set. Their setters receive false, so
                // they do not call DeselectAllOtherButtons again and the loop does not recurse.
                if (Parent != null & value)
                {
                    DeselectAllOtherButtons();
                }
                m_selected = value;
                SetColors();
                UpdateFont();
            }
        }

        [DefaultValue(false)]
        public bool IsSeparator
        {
            get { return m_separator; }
            set
            {
                m_separator = value;
                UpdateText();
                SetColors();
            }
        }

        [DefaultValue(false)]
        public bool LargeFont
        {
            get { return m_largeFont; }
            set
            {
                m_largeFont = value;
                UpdateFont();
            }
        }

        [DefaultValue(false)]
        public bool ReducedSpacing
        {
            get { return m_reducedSpacing; }
            set
            {
                m_reducedSpacing = value;
                UpdateTextSpacing();
            }
        }

        [DefaultValue(false)]
        public bool ShowImage
        {
            get { return lblImage.Visible; }
            set
            {
                lblImage.Visible = value;
                UpdateImageDimensions();
            }
        }

        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("Metro button")]
        public override string Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                UpdateText();
            }
        }

        [DefaultValue(null)]
        public Image TitleImage
        {
            get { return lblImage.Image; }
            set
            {
                lblImage.Image = value;
                UpdateImageDimensions();
            }
        }

        [DefaultValue("")]
        public string ToolTip
        {
            get { return m_tooltip; }
            set
            {
                m_tooltip = value;
                // The tooltip is attached to each child because those controls, not the user
                // control itself, receive the mouse hover.
                ttTooltip.SetToolTip(lblTitle, m_tooltip);
                ttTooltip.SetToolTip(lblImage, m_tooltip);
                ttTooltip.SetToolTip(lblDescription, m_tooltip);
                ttTooltip.SetToolTip(tlpMain, m_tooltip);
            }
        }

        [DefaultValue(false)]
        public bool UseDarkColorScheme
        {
            get { return m_useDarkColorScheme; }
            set
            {
                m_useDarkColorScheme = value;

                SetColors();
            }
        }
        protected override Padding DefaultMargin { get { return new Padding(0); } }

        /// <summary>
        /// The palette is chosen on each read, so a change to UseDarkColorScheme takes effect at
        /// the next SetColors or hover.
        /// </summary>
        private ColorScheme ColorScheme
        {
            get
            {
                if (UseDarkColorScheme)
                {
                    return MetroColorScheme.DarkColors;
                }
                else
                {
                    return MetroColorScheme.LightColors;
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This is only called with a non-null Parent. It tests IsSelected, so separator siblings
        /// never count.
        /// </summary>
        private bool AreThereOtherSelectedButtonsInParent()
        {
            foreach (Control c in Parent.Controls)
            {
                var button = c as AxMetroButton;
                if (button != null && button != this && button.IsSelected)
                {
                    return true;
                }
            }
            return false;
        }

        private void AxMetroButton_MouseEnter(object sender, EventArgs e)
        {
            if (m_separator)
            {
                return;
            }

            BackColor = ColorScheme.BackHover;
        }

        /// <summary>
        /// This restores the selected or transparent background rather than a stored colour. Moving
        /// between child labels fires leave then enter, so the hover colour comes back.
        /// </summary>
        private void AxMetroButton_MouseLeave(object sender, EventArgs e)
        {
            if (m_separator)
            {
                return;
            }
            SetColors();
        }

        private void AxMetroButton_ParentChanged(object sender, EventArgs e)
        {
            // When a selected button joins a parent that already has a selected one, the newcomer
            // gives up its selection and the existing one stays.
            if (Parent != null && IsSelected && !m_separator && AreThereOtherSelectedButtonsInParent())
            {
                IsSelected = false;
            }
        }

        private void DeselectAllOtherButtons()
        {
            foreach (Control c in Parent.Controls)
            {
                var button = c as AxMetroButton;
                if (button != null && button != this)
                {
                    button.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Draws a one-pixel line across the middle of the title label in the selected-background
        /// colour. For a label 18 pixels high, the line sits at y = 9.
        /// </summary>
        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
            if (m_separator)
            {
                var positionY = (lblTitle.ClientRectangle.Bottom - lblTitle.ClientRectangle.Top) / 2;
                e.Graphics.DrawLine(new Pen(ColorScheme.BackSelected), lblTitle.ClientRectangle.Left, positionY, lblTitle.ClientRectangle.Right, positionY);
            }
        }

        private void lblTitle_SizeChanged(object sender, EventArgs e)
        {
            // A height of 0 leaves the height unlimited, so the auto-sized description wraps at
            // the title's width instead of widening the table.
            lblDescription.MaximumSize = new Size(lblTitle.Size.Width, 0);
        }

        private void mouse_Click(object sender, EventArgs e)
        {
            // Non-mouse click events and every button but the left are ignored. OnClick re-raises
            // the click on this control, so handlers on its Click see clicks on any child.
            var me = e as MouseEventArgs;
            if (me != null && me.Button == MouseButtons.Left)
            {
                if (m_separator)
                {
                    return;
                }
                OnClick(e);
            }
        }

        private void SetColors()
        {
            // This goes through the IsSelected getter, so a separator always gets a transparent
            // background.
            if (IsSelected)
            {
                BackColor = ColorScheme.BackSelected;
            }
            else
            {
                BackColor = Color.Transparent;
            }

            lblTitle.ForeColor = ColorScheme.ForeMain;
            lblDescription.ForeColor = ColorScheme.ForeMain;
        }

        private void UpdateFont()
        {
            // Only the title font changes; the description keeps the table's 9-point font.
            if (m_largeFont)
            {
                lblTitle.Font = new Font("Segoe UI", 12, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            }
            else
            {
                lblTitle.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            }
        }

        /// <summary>
        /// Recomputes label margins from the spacing, the image size and title visibility. With
        /// normal spacing, a 32-pixel-wide image and a visible title, the image keeps a 3-pixel
        /// right margin and the title a 10-pixel left margin, so the image label is 32 + 3 + 3 = 38
        /// pixels wide.
        /// </summary>
        private void UpdateImageDimensions()
        {
            // Runs first so lblTitle.Visible is current for the branch below.
            UpdateText();

            lblTitle.Margin = m_reducedSpacing ? new Padding(2, 2, 2, 2) : new Padding(10, 2, 10, 2);
            lblImage.Margin = m_reducedSpacing ? new Padding(0, 0, 0, 0) : new Padding(3, 3, 3, 3);

            if (lblImage.Image != null)
            {
                int titleLeftPadding = 10;
                int imageRightPadding = 3;

                // Images narrower than 24 pixels sit directly against the title with no gap.
                if (lblImage.Image.Width < 24)
                {
                    titleLeftPadding = 0;
                    imageRightPadding = 0;
                }

                if (lblTitle.Visible)
                {
                    lblImage.Margin = new Padding(lblImage.Margin.Left, lblImage.Margin.Top, imageRightPadding,
                    lblImage.Margin.Right);
                    lblTitle.Margin = new Padding(titleLeftPadding, lblTitle.Margin.Top, lblTitle.Margin.Right,
                        lblTitle.Margin.Bottom);
                }
                else
                {
                    // With no title, the image gets at least one pixel on every side, so a 16 by
                    // 16 image gives an 18 by 18 label.
                    if (imageRightPadding == 0)
                    {
                        imageRightPadding++;
                    }
                    lblImage.Margin = new Padding(imageRightPadding, imageRightPadding, imageRightPadding, imageRightPadding);
                }
                lblImage.Width = lblImage.Image.Width + lblImage.Margin.Left + lblImage.Margin.Right;
                lblImage.Height = lblImage.Image.Height + lblImage.Margin.Top + lblImage.Margin.Bottom;
            }
        }

        private void UpdateText()
        {
            // Separators show no text, and the title is hidden for separators and for null or
            // empty text.
            lblTitle.Text = m_separator ? string.Empty : m_text;
            lblTitle.Visible = !m_separator && !string.IsNullOrEmpty(m_text);
        }

        private void UpdateTextSpacing()
        {
            // Spacing only affects margins, so this reuses the image dimension pass.
            UpdateImageDimensions();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Lays out tlpMain with an auto-sized image column and a title column that takes the rest
        /// of the width, with the title in row 0 and the description below it in row 1. It also
        /// wires click, hover and leave on the table and each label to the shared handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblImage = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.ttTooltip = new System.Windows.Forms.ToolTip();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lblImage, 0, 0);
            this.tlpMain.Controls.Add(this.lblTitle, 1, 0);
            this.tlpMain.Controls.Add(this.lblDescription, 1, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Margin = new System.Windows.Forms.Padding(0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(71, 44);
            this.tlpMain.TabIndex = 0;
            this.tlpMain.Click += new System.EventHandler(this.mouse_Click);
            this.tlpMain.MouseEnter += new System.EventHandler(this.AxMetroButton_MouseEnter);
            this.tlpMain.MouseLeave += new System.EventHandler(this.AxMetroButton_MouseLeave);
            // 
            // lblImage
            // 
            this.lblImage.Location = new System.Drawing.Point(3, 3);
            this.lblImage.Margin = new System.Windows.Forms.Padding(3);
            this.lblImage.Name = "lblImage";
            this.lblImage.Size = new System.Drawing.Size(16, 16);
            this.lblImage.TabIndex = 0;
            this.lblImage.Click += new System.EventHandler(this.mouse_Click);
            this.lblImage.MouseEnter += new System.EventHandler(this.AxMetroButton_MouseEnter);
            this.lblImage.MouseLeave += new System.EventHandler(this.AxMetroButton_MouseLeave);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.lblTitle.Location = new System.Drawing.Point(32, 2);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(10, 2, 10, 2);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(29, 18);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Text";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.SizeChanged += new System.EventHandler(this.lblTitle_SizeChanged);
            this.lblTitle.Click += new System.EventHandler(this.mouse_Click);
            this.lblTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.lblTitle_Paint);
            this.lblTitle.MouseEnter += new System.EventHandler(this.AxMetroButton_MouseEnter);
            this.lblTitle.MouseLeave += new System.EventHandler(this.AxMetroButton_MouseLeave);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDescription.Location = new System.Drawing.Point(32, 24);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(10, 2, 10, 5);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(29, 15);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDescription.Visible = false;
            this.lblDescription.Click += new System.EventHandler(this.mouse_Click);
            this.lblDescription.MouseEnter += new System.EventHandler(this.AxMetroButton_MouseEnter);
            this.lblDescription.MouseLeave += new System.EventHandler(this.AxMetroButton_MouseLeave);
            // 
            // AxMetroButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tlpMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AxMetroButton";
            this.Size = new System.Drawing.Size(71, 44);
            this.MouseEnter += new System.EventHandler(this.AxMetroButton_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.AxMetroButton_MouseLeave);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
