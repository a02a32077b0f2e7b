/*
 * Shows a failed update's exception message in a read-only box, with a link to a downloads page
 * for getting the latest version manually.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX.EditControls;

namespace SelsaRen.Common.UpdaterService.UI
{
    internal class ErrorPage : UserControl
    {
        private IContainer components;
        private Label lblHeader;
        private TableLayoutPanel tlpMain;
        private PictureBox pbError;
        private LinkLabel lblDownload;
        private EditBox txtError;

        public ErrorPage(Exception ex)
        {
            InitializeComponent();
            // Only the exception's Message is shown; inner exceptions are not listed.
            txtError.Text = ex.Message;
        }

        private void lblInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // If starting the downloads page throws a SystemException, it is reported in a message
            // box instead of leaving the click handler.
            try
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/downloads.asp");
            }
            catch (SystemException ex)
            {
                Common.UI.Forms.MetroMessage.Exception(null, ex);
            }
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
            this.lblHeader = new Label();
            this.tlpMain = new TableLayoutPanel();
            this.pbError = new PictureBox();
            this.lblDownload = new LinkLabel();
            this.txtError = new EditBox();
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
            this.lblHeader.Text = "Error";
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lblHeader, 1, 0);
            this.tlpMain.Controls.Add(this.pbError, 0, 0);
            this.tlpMain.Controls.Add(this.lblDownload, 0, 2);
            this.tlpMain.Controls.Add(this.txtError, 0, 1);
            this.tlpMain.Dock = DockStyle.Fill;
            this.tlpMain.Location = new Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new RowStyle());
            this.tlpMain.Size = new Size(497, 183);
            this.tlpMain.TabIndex = 16;
            // 
            // pbError
            // 
            this.pbError.Dock = DockStyle.Fill;
            this.pbError.Image = SelsaRen.Common.Properties.Resources.Error_medium;
            this.pbError.Location = new Point(3, 3);
            this.pbError.Name = "pbError";
            this.pbError.Size = new Size(24, 24);
            this.pbError.TabIndex = 16;
            this.pbError.TabStop = false;
            // 
            // lblDownload
            // 
            this.lblDownload.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.lblDownload, 2);
            this.lblDownload.Dock = DockStyle.Fill;
            this.lblDownload.LinkArea = new LinkArea(18, 17);
            this.lblDownload.Location = new Point(3, 160);
            this.lblDownload.Margin = new Padding(3);
            this.lblDownload.Name = "lblDownload";
            this.lblDownload.Size = new Size(491, 20);
            this.lblDownload.TabIndex = 17;
            this.lblDownload.TabStop = true;
            this.lblDownload.Text = "You can visit the SelsaRen Downloads page  to download the latest version manually.";
            this.lblDownload.UseCompatibleTextRendering = true;
            this.lblDownload.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblInfo_LinkClicked);
            // 
            // txtError
            // 
            this.txtError.ButtonEnabled = false;
            this.tlpMain.SetColumnSpan(this.txtError, 2);
            this.txtError.Dock = DockStyle.Fill;
            this.txtError.Location = new Point(10, 40);
            this.txtError.Margin = new Padding(10);
            this.txtError.Multiline = true;
            this.txtError.Name = "txtError";
            this.txtError.ReadOnly = true;
            this.txtError.Size = new Size(477, 107);
            this.txtError.TabIndex = 18;
            // 
            // ErrorPage
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.tlpMain);
            this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ErrorPage";
            this.Size = new Size(497, 183);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((ISupportInitialize)(this.pbError)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
