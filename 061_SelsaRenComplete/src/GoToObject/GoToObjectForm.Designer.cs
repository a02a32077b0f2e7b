using System.Windows;

namespace SelsaRen.Complete.GoToObject
{
    partial class GoToObjectForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDatabase = new System.Windows.Forms.Label();
            this.pbDatabase = new System.Windows.Forms.PictureBox();
            this.lblObjCount = new System.Windows.Forms.Label();
            this.tlpStatusBar = new System.Windows.Forms.TableLayoutPanel();
            this.pbObjects = new System.Windows.Forms.PictureBox();
            this.axInfoTip_ObjectsCount = new SelsaRen.Common.Formatting.UI.Controls.AxInfoTip();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.goToObjectCombo = new SelsaRen.Complete.Controls.GoToObjectCombo();
            this.usrBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDatabase)).BeginInit();
            this.tlpStatusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbObjects)).BeginInit();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tlpStatusBar);
            this.usrBottomBar.Location = new System.Drawing.Point(3, 365);
            this.usrBottomBar.Padding = new System.Windows.Forms.Padding(8, 5, 8, 3);
            this.usrBottomBar.Size = new System.Drawing.Size(514, 28);
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.BackColor = System.Drawing.Color.Transparent;
            this.lblDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDatabase.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblDatabase.Location = new System.Drawing.Point(19, 3);
            this.lblDatabase.Margin = new System.Windows.Forms.Padding(3);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(49, 21);
            this.lblDatabase.TabIndex = 9;
            this.lblDatabase.Text = "Databse";
            this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbDatabase
            // 
            this.pbDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbDatabase.Location = new System.Drawing.Point(0, 0);
            this.pbDatabase.Margin = new System.Windows.Forms.Padding(0);
            this.pbDatabase.Name = "pbDatabase";
            this.pbDatabase.Size = new System.Drawing.Size(16, 27);
            this.pbDatabase.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbDatabase.TabIndex = 10;
            this.pbDatabase.TabStop = false;
            // 
            // lblObjCount
            // 
            this.lblObjCount.AutoSize = true;
            this.lblObjCount.BackColor = System.Drawing.Color.Transparent;
            this.lblObjCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblObjCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblObjCount.Location = new System.Drawing.Point(97, 3);
            this.lblObjCount.Margin = new System.Windows.Forms.Padding(3);
            this.lblObjCount.Name = "lblObjCount";
            this.lblObjCount.Size = new System.Drawing.Size(52, 21);
            this.lblObjCount.TabIndex = 11;
            this.lblObjCount.Text = "Objects: ";
            this.lblObjCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tlpStatusBar
            // 
            this.tlpStatusBar.ColumnCount = 8;
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpStatusBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatusBar.Controls.Add(this.pbObjects, 3, 0);
            this.tlpStatusBar.Controls.Add(this.pbDatabase, 0, 0);
            this.tlpStatusBar.Controls.Add(this.lblObjCount, 4, 0);
            this.tlpStatusBar.Controls.Add(this.lblDatabase, 1, 0);
            this.tlpStatusBar.Controls.Add(this.axInfoTip_ObjectsCount, 6, 0);
            this.tlpStatusBar.Location = new System.Drawing.Point(7, 1);
            this.tlpStatusBar.Name = "tlpStatusBar";
            this.tlpStatusBar.RowCount = 1;
            this.tlpStatusBar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpStatusBar.Size = new System.Drawing.Size(500, 27);
            this.tlpStatusBar.TabIndex = 12;
            // 
            // pbObjects
            // 
            this.pbObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbObjects.Location = new System.Drawing.Point(78, 0);
            this.pbObjects.Margin = new System.Windows.Forms.Padding(0);
            this.pbObjects.Name = "pbObjects";
            this.pbObjects.Size = new System.Drawing.Size(16, 27);
            this.pbObjects.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbObjects.TabIndex = 13;
            this.pbObjects.TabStop = false;
            // 
            // axInfoTip_ObjectsCount
            // 
            this.axInfoTip_ObjectsCount.BackColor = System.Drawing.Color.White;
            this.axInfoTip_ObjectsCount.Location = new System.Drawing.Point(160, 6);
            this.axInfoTip_ObjectsCount.Margin = new System.Windows.Forms.Padding(1, 6, 0, 0);
            this.axInfoTip_ObjectsCount.MinimumSize = new System.Drawing.Size(16, 16);
            this.axInfoTip_ObjectsCount.Name = "axInfoTip_ObjectsCount";
            this.axInfoTip_ObjectsCount.Size = new System.Drawing.Size(16, 16);
            this.axInfoTip_ObjectsCount.TabIndex = 12;
            this.axInfoTip_ObjectsCount.ToolTipText = null;
            // 
            // elementHost1
            // 
            this.elementHost1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.elementHost1.Location = new System.Drawing.Point(10, 57);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(500, 291);
            this.elementHost1.TabIndex = 4;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.goToObjectCombo;
            // 
            // GoToObjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(520, 396);
            this.Controls.Add(this.elementHost1);
            this.MaximumSize = new System.Drawing.Size(520, 800);
            this.MinimumSize = new System.Drawing.Size(520, 300);
            this.Name = "GoToObjectForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Resizable = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Go to object";
            this.Load += new System.EventHandler(this.GoToObjectForm_Load);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.elementHost1, 0);
            this.usrBottomBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDatabase)).EndInit();
            this.tlpStatusBar.ResumeLayout(false);
            this.tlpStatusBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbObjects)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Controls.GoToObjectCombo goToObjectCombo;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.PictureBox pbDatabase;
        private System.Windows.Forms.Label lblObjCount;
        private System.Windows.Forms.TableLayoutPanel tlpStatusBar;
        private Common.Formatting.UI.Controls.AxInfoTip axInfoTip_ObjectsCount;
        private System.Windows.Forms.PictureBox pbObjects;
    }
}
