/*
 * Offers two choices after updates are downloaded and reports the pick through the OnSelection
 * callback. It passes true when the complete-update button is clicked and false for the close
 * button. Both button descriptions come from the constructor and replace the designer defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Metro;

namespace SelsaRen.Common.UpdaterService.UI
{
    internal class CompletedPage : UserControl
    {
        private IContainer components;
        private Label lblHeader;
        private TableLayoutPanel tlpMain;
        private PictureBox pbError;
        private AxMetroButton btnClose;
        private AxMetroButton btnCompleteUpdate;

        public CompletedPage(Action<bool> onSelection, string completeDesc, string closeDesc)
        {
            InitializeComponent();
            btnCompleteUpdate.Description = completeDesc;
            btnClose.Description = closeDesc;
            OnSelection = onSelection;
        }
        /// <summary>
        /// The constructor assigns its delegate here, replacing any earlier handlers; the click
        /// handlers do nothing while it is null.
        /// </summary>
        public event Action<bool> OnSelection;
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (OnSelection != null)
                OnSelection(false);
        }

        private void btnCompleteUpdate_Click(object sender, EventArgs e)
        {
            if (OnSelection != null)
                OnSelection(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CompletedPage));
            this.lblHeader = new Label();
            this.tlpMain = new TableLayoutPanel();
            this.btnClose = new AxMetroButton();
            this.btnCompleteUpdate = new AxMetroButton();
            this.pbError = new PictureBox();
            this.tlpMain.SuspendLayout();
            ((ISupportInitialize)(this.pbError)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.Dock = DockStyle.Fill;
            this.lblHeader.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new Point(33, 3);
            this.lblHeader.Margin = new Padding(3);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(461, 24);
            this.lblHeader.TabIndex = 15;
            this.lblHeader.Text = "Updates downloaded successfully";
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.btnClose, 1, 3);
            this.tlpMain.Controls.Add(this.btnCompleteUpdate, 1, 2);
            this.tlpMain.Controls.Add(this.pbError, 0, 0);
            this.tlpMain.Controls.Add(this.lblHeader, 1, 0);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpMain.Size = new Size(497, 342);
            this.tlpMain.TabIndex = 16;
            // 
            // btnClose
            // 
            this.btnClose.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.Description = "You can start update process manually by running downloaded installer file from";
            this.btnClose.Dock = DockStyle.Fill;
            this.btnClose.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.LargeFont = true;
            this.btnClose.Location = new Point(33, 182);
            this.btnClose.Margin = new Padding(3);
            this.btnClose.Name = "btnClose";
            this.btnClose.ShowImage = true;
            this.btnClose.Size = new Size(461, 81);
            this.btnClose.TabIndex = 23;
            this.btnClose.Text = "Cancel";
            this.btnClose.TitleImage = ((Image)(resources.GetObject("btnClose.TitleImage")));
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // btnCompleteUpdate
            // 
            this.btnCompleteUpdate.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.btnCompleteUpdate.BackColor = Color.Transparent;
            this.btnCompleteUpdate.Description = "Exit the application and start update process";
            this.btnCompleteUpdate.Dock = DockStyle.Fill;
            this.btnCompleteUpdate.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnCompleteUpdate.LargeFont = true;
            this.btnCompleteUpdate.Location = new Point(33, 108);
            this.btnCompleteUpdate.Margin = new Padding(3, 3, 3, 5);
            this.btnCompleteUpdate.Name = "btnCompleteUpdate";
            this.btnCompleteUpdate.ShowImage = true;
            this.btnCompleteUpdate.Size = new Size(461, 66);
            this.btnCompleteUpdate.TabIndex = 22;
            this.btnCompleteUpdate.Text = "Complete the update";
            this.btnCompleteUpdate.TitleImage = SelsaRen.Common.Properties.Resources.Run;
            this.btnCompleteUpdate.Click += new EventHandler(this.btnCompleteUpdate_Click);
            // 
            // pbError
            // 
            this.pbError.Dock = DockStyle.Fill;
            this.pbError.Image = SelsaRen.Common.Properties.Resources.Information_medium;
            this.pbError.Location = new Point(3, 3);
            this.pbError.Name = "pbError";
            this.pbError.Size = new Size(24, 24);
            this.pbError.TabIndex = 19;
            this.pbError.TabStop = false;
            // 
            // CompletedPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tlpMain);
            this.Name = "CompletedPage";
            this.Size = new Size(497, 342);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((ISupportInitialize)(this.pbError)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
