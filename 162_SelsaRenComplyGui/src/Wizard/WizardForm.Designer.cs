using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Comply.Gui.Wizard
{
	partial class WizardForm<T>
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlCentral;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnJoker;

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

		#region Windows Form Designer generated code

		/// <summary>
		/// The header panel
		/// </summary>
		private Panel pnlHeader;

		/// <summary>
		/// The lbl header
		/// </summary>
		private Label lblHeader;

		/// <summary>
		/// The pic header
		/// </summary>
		private PictureBox picHeader;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlCentral = new System.Windows.Forms.Panel();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnJoker = new System.Windows.Forms.Button();
			this.pnlHeader = new System.Windows.Forms.Panel();
			this.lblHeader = new System.Windows.Forms.Label();
			this.picHeader = new System.Windows.Forms.PictureBox();
			this.usrBottomBar.SuspendLayout();
			this.pnlHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
			this.SuspendLayout();
			// 
			// usrBottomBar
			// 
			this.usrBottomBar.Controls.Add(this.btnPrevious);
			this.usrBottomBar.Controls.Add(this.btnClose);
			this.usrBottomBar.Controls.Add(this.btnJoker);
			this.usrBottomBar.Location = new System.Drawing.Point(1, 400);
			this.usrBottomBar.Size = new System.Drawing.Size(591, 40);
			// 
			// pnlCentral
			// 
			this.pnlCentral.BackColor = System.Drawing.Color.White;
			this.pnlCentral.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlCentral.Location = new System.Drawing.Point(1, 89);
			this.pnlCentral.Name = "pnlCentral";
			this.pnlCentral.Size = new System.Drawing.Size(591, 311);
			this.pnlCentral.TabIndex = 0;
			// 
			// btnPrevious
			// 
			this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrevious.BackColor = System.Drawing.Color.White;
			this.btnPrevious.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			this.btnPrevious.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
			this.btnPrevious.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrevious.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.btnPrevious.Location = new System.Drawing.Point(323, 9);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(75, 23);
			this.btnPrevious.TabIndex = 100;
			this.btnPrevious.Text = "← &Previous";
			this.btnPrevious.UseVisualStyleBackColor = false;
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.BackColor = System.Drawing.Color.White;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
			this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.btnClose.Location = new System.Drawing.Point(496, 9);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 102;
			this.btnClose.Text = "Cancel";
			this.btnClose.UseVisualStyleBackColor = false;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnJoker
			// 
			this.btnJoker.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnJoker.BackColor = System.Drawing.Color.White;
			this.btnJoker.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			this.btnJoker.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
			this.btnJoker.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.btnJoker.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnJoker.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.btnJoker.Location = new System.Drawing.Point(404, 9);
			this.btnJoker.Name = "btnJoker";
			this.btnJoker.Size = new System.Drawing.Size(86, 23);
			this.btnJoker.TabIndex = 101;
			this.btnJoker.Text = "&Next →";
			this.btnJoker.UseVisualStyleBackColor = false;
			this.btnJoker.Click += new System.EventHandler(this.btnJoker_Click);
			// 
			// pnlHeader
			// 
			this.pnlHeader.BackColor = System.Drawing.Color.White;
			this.pnlHeader.Controls.Add(this.lblHeader);
			this.pnlHeader.Controls.Add(this.picHeader);
			this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlHeader.Location = new System.Drawing.Point(1, 48);
			this.pnlHeader.Name = "pnlHeader";
			this.pnlHeader.Size = new System.Drawing.Size(591, 41);
			this.pnlHeader.TabIndex = 4;
			this.pnlHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlHeader_Paint);
			// 
			// lblHeader
			// 
			this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.lblHeader.BackColor = System.Drawing.Color.Transparent;
			this.lblHeader.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblHeader.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.lblHeader.Location = new System.Drawing.Point(50, 3);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(532, 32);
			this.lblHeader.TabIndex = 1;
			this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// picHeader
			// 
			this.picHeader.Image = global::SelsaRen.Comply.Gui.Resources.Wizard;
			this.picHeader.Location = new System.Drawing.Point(15, 3);
			this.picHeader.Name = "picHeader";
			this.picHeader.Size = new System.Drawing.Size(32, 32);
			this.picHeader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picHeader.TabIndex = 0;
			this.picHeader.TabStop = false;
			// 
			// WizardForm
			// 
			this.AcceptButton = this.btnJoker;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(593, 441);
			this.Controls.Add(this.pnlCentral);
			this.Controls.Add(this.pnlHeader);
			this.Name = "WizardForm";
			this.ShowIcon = true;
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Controls.SetChildIndex(this.usrBottomBar, 0);
			this.Controls.SetChildIndex(this.pnlHeader, 0);
			this.Controls.SetChildIndex(this.pnlCentral, 0);
			this.usrBottomBar.ResumeLayout(false);
			this.pnlHeader.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
