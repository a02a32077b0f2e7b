/*
 * A composite WinForms control that shows a radio button, an integer up-down editor, a right-hand
 * label and an info tip in one table row, 22 pixels high. Most public properties pass straight
 * through to a child control, while Value first clamps its input to the editor's Minimum and
 * Maximum. When the radio button changes, OnCheckedChanged runs SyncSibilings, which unchecks
 * every IAxRadioButton in Sibilings if this one is now checked. The Leave and MouseClick events
 * attach each handler to three child controls at once, and ValueChanged attaches it to the editor
 * only.
 */
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Radio button - IntUpDown control.
    /// </summary>
    public class AxRadioButtonIntUpDown : AxControl, IAxRadioButton, IAxCheckable, IAxLabelRight, IAxIntUpDown
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanelRadioButtonIntUpDown;
        private AxInfoTip m_infoTip;
        private Label m_label;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown m_intUpDown;
        private RadioButton m_radioButton;

        /// <summary>
        /// IAxCheckable Implementation
        /// </summary>
        public Control CheckableControl
        {
            // Returns the inner radio button, so code that works through IAxCheckable acts on the
            // radio button itself.
            get { return RadioButton; }
        }

        /// <summary>
        /// IAxLabelRight Implementation
        /// </summary>
        public Label LabelRight
        {
            get { return m_label; }
        }

        /// <summary>
        /// IAxRadioButton Implementation
        /// </summary>
        public RadioButton RadioButton
        {
            get { return m_radioButton; }
        }

        /// <summary>
        /// IAxIntUpDown Implementation
        /// </summary>
        public Janus.Windows.GridEX.EditControls.IntegerUpDown IntUpDown
        {
            get { return m_intUpDown; }
        }

        /// <summary>
        /// AxRadioButtonIntUpDown constructor
        /// </summary>
        public AxRadioButtonIntUpDown()
        {
            InitializeComponent();
            // The inner assignment goes through the IntUpDownWidth setter, which widens the whole
            // control by the change before resizing the editor. For example, if the editor starts
            // at the designer's 43 pixels and GetDPIRatio returns 1.5, the result is (int)64.5,
            // which is 64, and the control grows by 21 pixels.
            m_intUpDown.Width = IntUpDownWidth = (int)(IntUpDownWidth * GetDPIRatio());
            // InitializeComponent sets the label text before it attaches m_label_TextChanged, so
            // the empty-label check has to run here once for the starting text.
            HideLabelIfEmpty(m_label);
        }

        /// <summary>
        /// IAxRadioButton Implementation
        /// </summary>
        public void SyncSibilings()
        {
            // Only a button that has just become checked clears the others. A sibling of this type
            // that is being unchecked finds Checked false and stops here, so the calls do not
            // recurse back and forth.
            if (Checked)
            {
                foreach (AxControl ctrl in Sibilings)
                {
                    IAxRadioButton radioButton = ctrl as IAxRadioButton;
                    // Siblings that do not implement IAxRadioButton are skipped and keep their
                    // state.
                    if (radioButton != null)
                    {
                        radioButton.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Label right text
        /// </summary>
        [Description("Gets or sets text on the right.")]
        [Category("Appearance")]
        [DefaultValue("label")]
        public string TextRight
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        /// <summary>
        /// Radio button text
        /// </summary>
        [Description("Gets or sets radio button text.")]
        [Category("Appearance")]
        [DefaultValue("RadioButton")]
        public override string TextLeft
        {
            get { return m_radioButton.Text; }
            set { m_radioButton.Text = value; }
        }

        /// <summary>
        /// Radio button value
        /// </summary>
        [Description("Gets or sets radio button value.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public override bool Checked
        {
            get { return m_radioButton.Checked; }
            set
            {
                // The inner radio button is written only when the requested value differs from its
                // current state.
                if (m_radioButton.Checked != value)
                {
                    m_radioButton.Checked = value;
                }
            }
        }

        /// <summary>
        /// IntUpDown value
        /// </summary>
        [Description("Gets or sets value.")]
        [Category("Appearance")]
        [DefaultValue(10)]
        public int Value
        {
            get { return m_intUpDown.Value; }
            set
            {
                // Values outside the range are clamped to it instead of being passed to the
                // editor. With Minimum 0 and Maximum 100, 150 is stored as 100 and -5 as 0. If
                // Minimum is greater than Maximum, the second check runs last, so the value ends
                // up as Maximum.
                if (value < m_intUpDown.Minimum)
                {
                    value = m_intUpDown.Minimum;
                }
                if (value > m_intUpDown.Maximum)
                {
                    value = m_intUpDown.Maximum;
                }

                m_intUpDown.Value = value;
            }
        }

        /// <summary>
        /// IntUpDown minimum
        /// </summary>
        [Description("Gets or sets minimum.")]
        [Category("Appearance")]
        [DefaultValue(0)]
        public int Minimum
        {
            get { return m_intUpDown.Minimum; }
            set { m_intUpDown.Minimum = value; }
        }

        /// <summary>
        /// IntUpDown maximum
        /// </summary>
        [Description("Gets or sets maximum.")]
        [Category("Appearance")]
        [DefaultValue(100)]
        public int Maximum
        {
            get { return m_intUpDown.Maximum; }
            set { m_intUpDown.Maximum = value; }
        }

        /// <summary>
        /// IntUpDown width
        /// </summary>
        [Description("Gets or intUpDown width.")]
        [Category("Appearance")]
        [DefaultValue(40)]
        public int IntUpDownWidth
        {
            get { return m_intUpDown.Width; }
            set
            {
                // The difference has to be computed before the editor is resized, because it is
                // read from the editor's old width. For example, going from 43 to 60 makes the
                // whole control 17 pixels wider, so the other columns keep their space.
                Width += value - m_intUpDown.Width;
                m_intUpDown.Width = value;
            }
        }

        /// <summary>
        /// Occurs when the label on the right has been changed
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event parameters</param>
        private void m_label_TextChanged(object sender, EventArgs e)
        {
            HideLabelIfEmpty(m_label);
        }

        /// <summary>
        /// Occurs when the intUpDown value changes or the intUpDown is entered or left
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event parameters</param>
        private void m_intUpDown_ValueChanged(object sender, EventArgs e)
        {
            // InitializeComponent also attaches this handler to the editor's Enter and Leave
            // events, so the label is reformatted on focus changes as well as on edits.
            FormatSpacesCharactersLabel(LabelRight, m_intUpDown);
        }

        /// <summary>
        /// Occurs when the intUpDown is clicked
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event parameters</param>
        private void m_intUpDown_MouseClick(object sender, MouseEventArgs e)
        {
            FormatSpacesCharactersLabel(LabelRight, m_intUpDown);
        }

        /// <summary>
        /// Occurs when IAxRadioButton control is clicked
        /// </summary>
        /// <param name="sender">The object that sent the event</param>
        /// <param name="e">Event parameters</param>
        public override void OnCheckedChanged(object sender, EventArgs e)
        {
            // Siblings are unchecked before the base handler runs, so anything the base code
            // triggers already sees the group's final state.
            SyncSibilings();
            base.OnCheckedChanged(sender, e);
        }

        /// <summary>
        /// Occurs when the input focus leaves the intUpDown, the radio button or the label.
        /// </summary>
        public event EventHandler Leave
        {
            add
            {
                // One handler is told when focus leaves any of the three parts. The remove
                // accessor must detach from the same three controls, or the handler stays
                // attached.
                IntUpDown.Leave += value;
                RadioButton.Leave += value;
                LabelRight.Leave += value;
            }
            remove
            {
                IntUpDown.Leave -= value;
                RadioButton.Leave -= value;
                LabelRight.Leave -= value;
            }
        }

        /// <summary>
        /// Occurs when value has been changed
        /// </summary>
        public event EventHandler ValueChanged
        {
            // Only changes to the number are reported here; checking or unchecking the radio
            // button does not raise this event.
            add { IntUpDown.ValueChanged += value; }
            remove { IntUpDown.ValueChanged -= value; }
        }

        /// <summary>
        /// Occurs when/after mouse button is clicked 
        /// </summary>
        public event MouseEventHandler MouseClick
        {
            add
            {
                // Clicks on the editor, the radio button and the label all reach the same handler,
                // but clicks on the info tip do not.
                IntUpDown.MouseClick += value;
                RadioButton.MouseClick += value;
                LabelRight.MouseClick += value;
            }
            remove
            {
                IntUpDown.MouseClick -= value;
                RadioButton.MouseClick -= value;
                LabelRight.MouseClick -= value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the base Dispose is always called
            // afterwards, whether or not disposing is true.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelRadioButtonIntUpDown = new TableLayoutPanel();
            this.m_infoTip = new AxInfoTip();
            this.m_label = new Label();
            this.m_intUpDown = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.m_radioButton = new RadioButton();
            this.tableLayoutPanelRadioButtonIntUpDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelRadioButtonIntUpDown
            // 
            this.tableLayoutPanelRadioButtonIntUpDown.ColumnCount = 6;
            this.tableLayoutPanelRadioButtonIntUpDown.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelRadioButtonIntUpDown.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 45F));
            this.tableLayoutPanelRadioButtonIntUpDown.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanelRadioButtonIntUpDown.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 2F));
            this.tableLayoutPanelRadioButtonIntUpDown.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanelRadioButtonIntUpDown.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelRadioButtonIntUpDown.Controls.Add(this.m_infoTip, 4, 0);
            this.tableLayoutPanelRadioButtonIntUpDown.Controls.Add(this.m_label, 2, 0);
            this.tableLayoutPanelRadioButtonIntUpDown.Controls.Add(this.m_intUpDown, 1, 0);
            this.tableLayoutPanelRadioButtonIntUpDown.Controls.Add(this.m_radioButton, 0, 0);
            this.tableLayoutPanelRadioButtonIntUpDown.Location = new Point(0, 0);
            this.tableLayoutPanelRadioButtonIntUpDown.MaximumSize = new Size(0, 22);
            this.tableLayoutPanelRadioButtonIntUpDown.MinimumSize = new Size(350, 22);
            this.tableLayoutPanelRadioButtonIntUpDown.Name = "tableLayoutPanelRadioButtonIntUpDown";
            this.tableLayoutPanelRadioButtonIntUpDown.RowCount = 1;
            this.tableLayoutPanelRadioButtonIntUpDown.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanelRadioButtonIntUpDown.Size = new Size(350, 22);
            this.tableLayoutPanelRadioButtonIntUpDown.TabIndex = 5;
            // 
            // m_infoTip
            // 
            this.m_infoTip.AutoSize = true;
            this.m_infoTip.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.m_infoTip.BackColor = Color.White;
            this.m_infoTip.Dock = DockStyle.Right;
            this.m_infoTip.Location = new Point(229, 0);
            this.m_infoTip.Margin = new Padding(0, 0, 3, 0);
            this.m_infoTip.MinimumSize = new Size(31, 16);
            this.m_infoTip.Name = "m_infoTip";
            this.m_infoTip.Size = new Size(31, 22);
            this.m_infoTip.TabIndex = 8;
            this.m_infoTip.ToolTipText = null;
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.BackColor = Color.White;
            this.m_label.Dock = DockStyle.Right;
            this.m_label.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.m_label.Location = new Point(195, 0);
            this.m_label.Margin = new Padding(0);
            this.m_label.MaximumSize = new Size(0, 22);
            this.m_label.MinimumSize = new Size(0, 22);
            this.m_label.Name = "m_label";
            this.m_label.Size = new Size(32, 22);
            this.m_label.TabIndex = 7;
            this.m_label.Text = "label";
            this.m_label.TextAlign = ContentAlignment.MiddleLeft;
            this.m_label.TextChanged += new EventHandler(this.m_label_TextChanged);
            // 
            // m_intUpDown
            // 
            this.m_intUpDown.BackColor = Color.White;
            this.m_intUpDown.Dock = DockStyle.Fill;
            this.m_intUpDown.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.m_intUpDown.Location = new Point(150, 0);
            this.m_intUpDown.Margin = new Padding(0, 0, 2, 0);
            this.m_intUpDown.Name = "m_intUpDown";
            this.m_intUpDown.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
            this.m_intUpDown.Office2007CustomColor = Color.White;
            this.m_intUpDown.Size = new Size(43, 22);
            this.m_intUpDown.TabIndex = 6;
            this.m_intUpDown.Value = 10;
            this.m_intUpDown.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.m_intUpDown.ValueChanged += new EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.Enter += new EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.Leave += new EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.MouseClick += new MouseEventHandler(this.m_intUpDown_MouseClick);
            // 
            // m_radioButton
            // 
            this.m_radioButton.AutoSize = true;
            this.m_radioButton.BackColor = Color.White;
            this.m_radioButton.Dock = DockStyle.Left;
            this.m_radioButton.FlatStyle = FlatStyle.Flat;
            this.m_radioButton.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.m_radioButton.Location = new Point(0, 0);
            this.m_radioButton.Margin = new Padding(0);
            this.m_radioButton.Name = "m_radioButton";
            this.m_radioButton.Padding = new Padding(60, 0, 0, 0);
            this.m_radioButton.Size = new Size(150, 22);
            this.m_radioButton.TabIndex = 5;
            this.m_radioButton.TabStop = true;
            this.m_radioButton.Text = "RadioButton";
            this.m_radioButton.UseVisualStyleBackColor = false;
            this.m_radioButton.CheckedChanged += new EventHandler(this.OnCheckedChanged);
            // 
            // AxRadioButtonIntUpDown
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanelRadioButtonIntUpDown);
            this.Margin = new Padding(0);
            this.MaximumSize = new Size(0, 22);
            this.MinimumSize = new Size(350, 22);
            this.Name = "AxRadioButtonIntUpDown";
            this.Size = new Size(350, 22);
            this.tableLayoutPanelRadioButtonIntUpDown.ResumeLayout(false);
            this.tableLayoutPanelRadioButtonIntUpDown.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
