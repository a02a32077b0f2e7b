/*
 * Shows an info icon filling a 16×16 control and pops up a tooltip over it on hover. Setting
 * ToolTipText flattens the text, re-wraps it and binds it to the icon's picture box.
 */
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    public class AxInfoTip : UserControl
    {
        /// <summary>
        /// Column width passed to WordWrap for tooltip text.
        /// </summary>
        private const int LINE_LENGHT = 60;
        private string m_toolTipText;

        private System.ComponentModel.IContainer components;
        private PictureBox pbInfoTip;
        private ToolTip toolTip;

        /// <summary>
        /// Information control
        /// </summary>
        public AxInfoTip()
        {
            InitializeComponent();
            
            toolTip.UseAnimation = true;
            // Keeps the tip shown for as long as the pointer rests on the icon, instead of hiding
            // it after the default delay.
            toolTip.AutoPopDelay = int.MaxValue;
        }

        /// <summary>
        /// Gets or sets the tool tip text.
        /// </summary>
        /// <value>The tool tip text.</value>
        public string ToolTipText
        {
            get
            {
                // Returns the flattened and wrapped text, not the value last assigned.
                return m_toolTipText;
            }
            set
            {
                m_toolTipText = value;
                // Existing line breaks are turned into spaces first, so the wrapped layout is set
                // by LINE_LENGHT alone.
                m_toolTipText = StringUtility.ReplaceNewLineWithSpace(m_toolTipText);

                m_toolTipText = StringUtility.WordWrap(m_toolTipText, LINE_LENGHT);
                toolTip.SetToolTip(pbInfoTip, m_toolTipText);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            this.pbInfoTip = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfoTip)).BeginInit();
            this.SuspendLayout();
            // 
            // pbInfoTip
            // 
            this.pbInfoTip.BackColor = System.Drawing.Color.Transparent;
            this.pbInfoTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbInfoTip.Image = global::SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Tip_16;
            this.pbInfoTip.Location = new System.Drawing.Point(0, 0);
            this.pbInfoTip.Name = "pbInfoTip";
            this.pbInfoTip.Size = new System.Drawing.Size(16, 16);
            this.pbInfoTip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbInfoTip.TabIndex = 1;
            this.pbInfoTip.TabStop = false;
            // 
            // toolTip
            // 
            this.toolTip.BackColor = System.Drawing.Color.White;
            // 
            // AxInfoTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pbInfoTip);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            this.Name = "AxInfoTip";
            this.Size = new System.Drawing.Size(16, 16);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfoTip)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
