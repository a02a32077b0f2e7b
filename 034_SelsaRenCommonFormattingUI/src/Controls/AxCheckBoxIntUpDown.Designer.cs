namespace SelsaRen.Common.Formatting.UI.Controls
{
    partial class AxCheckBoxIntUpDown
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelCheckBoxIntUpDown = new System.Windows.Forms.TableLayoutPanel();
            this.m_infoTip = new SelsaRen.Common.Formatting.UI.Controls.AxInfoTip();
            this.m_label = new System.Windows.Forms.Label();
            this.m_intUpDown = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.m_checkBox = new Janus.Windows.EditControls.UICheckBox();
            this.tableLayoutPanelCheckBoxIntUpDown.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelCheckBoxIntUpDown
            // 
            this.tableLayoutPanelCheckBoxIntUpDown.ColumnCount = 6;
            this.tableLayoutPanelCheckBoxIntUpDown.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelCheckBoxIntUpDown.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanelCheckBoxIntUpDown.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelCheckBoxIntUpDown.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanelCheckBoxIntUpDown.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCheckBoxIntUpDown.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCheckBoxIntUpDown.Controls.Add(this.m_infoTip, 4, 0);
            this.tableLayoutPanelCheckBoxIntUpDown.Controls.Add(this.m_label, 2, 0);
            this.tableLayoutPanelCheckBoxIntUpDown.Controls.Add(this.m_intUpDown, 1, 0);
            this.tableLayoutPanelCheckBoxIntUpDown.Controls.Add(this.m_checkBox, 0, 0);
            this.tableLayoutPanelCheckBoxIntUpDown.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCheckBoxIntUpDown.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelCheckBoxIntUpDown.MaximumSize = new System.Drawing.Size(0, 22);
            this.tableLayoutPanelCheckBoxIntUpDown.MinimumSize = new System.Drawing.Size(385, 22);
            this.tableLayoutPanelCheckBoxIntUpDown.Name = "tableLayoutPanelCheckBoxIntUpDown";
            this.tableLayoutPanelCheckBoxIntUpDown.RowCount = 1;
            this.tableLayoutPanelCheckBoxIntUpDown.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCheckBoxIntUpDown.Size = new System.Drawing.Size(385, 22);
            this.tableLayoutPanelCheckBoxIntUpDown.TabIndex = 8;
            // 
            // m_infoTip
            // 
            this.m_infoTip.AutoSize = true;
            this.m_infoTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_infoTip.BackColor = System.Drawing.Color.White;
            this.m_infoTip.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_infoTip.Location = new System.Drawing.Point(178, 0);
            this.m_infoTip.Margin = new System.Windows.Forms.Padding(0);
            this.m_infoTip.MinimumSize = new System.Drawing.Size(31, 16);
            this.m_infoTip.Name = "m_infoTip";
            this.m_infoTip.Size = new System.Drawing.Size(31, 22);
            this.m_infoTip.TabIndex = 11;
            this.m_infoTip.ToolTipText = null;
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.BackColor = System.Drawing.Color.White;
            this.m_label.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_label.Location = new System.Drawing.Point(144, 0);
            this.m_label.Margin = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.m_label.MaximumSize = new System.Drawing.Size(0, 22);
            this.m_label.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(32, 22);
            this.m_label.TabIndex = 10;
            this.m_label.Text = "label";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label.TextChanged += new System.EventHandler(this.m_label_TextChanged);
            // 
            // m_intUpDown
            // 
            this.m_intUpDown.BackColor = System.Drawing.Color.White;
            this.m_intUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_intUpDown.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_intUpDown.Location = new System.Drawing.Point(93, 0);
            this.m_intUpDown.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.m_intUpDown.MinimumSize = new System.Drawing.Size(43, 22);
            this.m_intUpDown.Name = "m_intUpDown";
            this.m_intUpDown.Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Custom;
            this.m_intUpDown.Office2007CustomColor = System.Drawing.Color.White;
            this.m_intUpDown.Size = new System.Drawing.Size(49, 22);
            this.m_intUpDown.TabIndex = 9;
            this.m_intUpDown.Value = 10;
            this.m_intUpDown.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.m_intUpDown.ValueChanged += new System.EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.Enter += new System.EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.Leave += new System.EventHandler(this.m_intUpDown_ValueChanged);
            this.m_intUpDown.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_intUpDown_MouseClick);
            // 
            // m_checkBox
            // 
            this.m_checkBox.AutoSize = true;
            this.m_checkBox.BackColor = System.Drawing.Color.White;
            this.m_checkBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_checkBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_checkBox.Location = new System.Drawing.Point(0, 0);
            this.m_checkBox.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.m_checkBox.Name = "m_checkBox";
            this.m_checkBox.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.m_checkBox.Size = new System.Drawing.Size(91, 22);
            this.m_checkBox.TabIndex = 8;
            this.m_checkBox.Text = "CheckBox";
            this.m_checkBox.TextChanged += new System.EventHandler(this.m_checkBox_TextChanged);
            this.m_checkBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_checkBox_MouseClick);
            // 
            // AxCheckBoxIntUpDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelCheckBoxIntUpDown);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(385, 22);
            this.Name = "AxCheckBoxIntUpDown";
            this.Size = new System.Drawing.Size(385, 22);
            this.tableLayoutPanelCheckBoxIntUpDown.ResumeLayout(false);
            this.tableLayoutPanelCheckBoxIntUpDown.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCheckBoxIntUpDown;
        private AxInfoTip m_infoTip;
        private System.Windows.Forms.Label m_label;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown m_intUpDown;
        private Janus.Windows.EditControls.UICheckBox m_checkBox;
    }
}
