namespace SelsaRen.Common.Formatting.UI.Controls
{
    partial class AxLabelIntUpDown
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_infoTip = new SelsaRen.Common.Formatting.UI.Controls.AxInfoTip();
            this.m_labelRight = new System.Windows.Forms.Label();
            this.m_intUpDown = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.m_label = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_infoTip, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_labelRight, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_intUpDown, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_label, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.MaximumSize = new System.Drawing.Size(0, 22);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(214, 22);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(214, 22);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // m_infoTip
            // 
            this.m_infoTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_infoTip.BackColor = System.Drawing.Color.White;
            this.m_infoTip.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_infoTip.Location = new System.Drawing.Point(172, 0);
            this.m_infoTip.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_infoTip.MinimumSize = new System.Drawing.Size(26, 16);
            this.m_infoTip.Name = "m_infoTip";
            this.m_infoTip.Padding = new System.Windows.Forms.Padding(2, 0, 5, 0);
            this.m_infoTip.Size = new System.Drawing.Size(26, 22);
            this.m_infoTip.TabIndex = 6;
            this.m_infoTip.ToolTipText = null;
            // 
            // m_labelRight
            // 
            this.m_labelRight.AutoSize = true;
            this.m_labelRight.BackColor = System.Drawing.Color.White;
            this.m_labelRight.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_labelRight.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_labelRight.Location = new System.Drawing.Point(107, 0);
            this.m_labelRight.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.m_labelRight.MaximumSize = new System.Drawing.Size(0, 22);
            this.m_labelRight.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_labelRight.Name = "m_labelRight";
            this.m_labelRight.Size = new System.Drawing.Size(60, 22);
            this.m_labelRight.TabIndex = 5;
            this.m_labelRight.Text = "labelRight";
            this.m_labelRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_labelRight.TextChanged += new System.EventHandler(this.m_labelRight_TextChanged);
            // 
            // m_intUpDown
            // 
            this.m_intUpDown.BackColor = System.Drawing.Color.White;
            this.m_intUpDown.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_intUpDown.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_intUpDown.Location = new System.Drawing.Point(55, 0);
            this.m_intUpDown.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_intUpDown.MinimumSize = new System.Drawing.Size(50, 0);
            this.m_intUpDown.Name = "m_intUpDown";
            this.m_intUpDown.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
            this.m_intUpDown.Office2007CustomColor = System.Drawing.Color.White;
            this.m_intUpDown.Size = new System.Drawing.Size(50, 22);
            this.m_intUpDown.TabIndex = 3;
            this.m_intUpDown.Value = 10;
            this.m_intUpDown.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.m_intUpDown.ValueChanged += new System.EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.Enter += new System.EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.Leave += new System.EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_intUpDown_MouseClick);
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.BackColor = System.Drawing.Color.White;
            this.m_label.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_label.Location = new System.Drawing.Point(20, 0);
            this.m_label.Margin = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.m_label.MaximumSize = new System.Drawing.Size(0, 22);
            this.m_label.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(32, 22);
            this.m_label.TabIndex = 2;
            this.m_label.Text = "label";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AxLabelIntUpDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximumSize = new System.Drawing.Size(0, 22);
            this.MinimumSize = new System.Drawing.Size(0, 22);
            this.Name = "AxLabelIntUpDown";
            this.Size = new System.Drawing.Size(253, 22);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private AxInfoTip m_infoTip;
        private System.Windows.Forms.Label m_labelRight;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown m_intUpDown;
        private System.Windows.Forms.Label m_label;
    }
}
