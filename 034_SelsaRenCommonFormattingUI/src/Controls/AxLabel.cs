/*
 * A 19-pixel-high row that pairs a text label with an AxInfoTip icon placed to its right, both
 * docked left. TextLeft reads and writes the inner label's text directly, and LabelLeft hands out
 * the label itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    public class AxLabel : AxControl, IAxLabelLeft
    {
        #region Attributes

        private System.ComponentModel.IContainer components;
        private AxInfoTip m_infoTip;
        /// <summary>
        /// Added after m_infoTip in InitializeComponent. With both docked Left, this label is
        /// docked first and takes the leftmost slot; swapping the Add calls would put the icon
        /// first.
        /// </summary>
        private Label m_label;

        #endregion

        #region Constructors

        public AxLabel()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the left label.
        /// </summary>
        /// <value>The left label.</value>
        public Label LabelLeft
        {
            // Returns the inner Label itself, so callers can change its font, size or text
            // directly.
            get { return this.m_label; }
        }

        /// <summary>
        /// Gets or sets text.
        /// </summary>
        /// <value>The text.</value>
        [Description("Gets or sets text.")]
        [Category("Appearance")]
        [DefaultValue("label")]
        public override string TextLeft
        {
            get
            {
                return m_label.Text;
            }

            set
            {
                m_label.Text = value;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_infoTip = new SelsaRen.Common.Formatting.UI.Controls.AxInfoTip();
            this.m_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_infoTip
            // 
            this.m_infoTip.AutoSize = true;
            this.m_infoTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_infoTip.BackColor = System.Drawing.Color.White;
            this.m_infoTip.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_infoTip.Location = new System.Drawing.Point(32, 0);
            this.m_infoTip.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_infoTip.MinimumSize = new System.Drawing.Size(16, 16);
            this.m_infoTip.Name = "m_infoTip";
            this.m_infoTip.Size = new System.Drawing.Size(16, 19);
            this.m_infoTip.TabIndex = 0;
            this.m_infoTip.ToolTipText = null;
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.BackColor = System.Drawing.Color.White;
            this.m_label.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_label.Location = new System.Drawing.Point(0, 0);
            this.m_label.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_label.MaximumSize = new System.Drawing.Size(0, 19);
            this.m_label.MinimumSize = new System.Drawing.Size(0, 19);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(32, 19);
            this.m_label.TabIndex = 1;
            this.m_label.Text = "label";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AxLabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_infoTip);
            this.Controls.Add(this.m_label);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(0, 19);
            this.MinimumSize = new System.Drawing.Size(0, 19);
            this.Name = "AxLabel";
            this.Size = new System.Drawing.Size(48, 19);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
