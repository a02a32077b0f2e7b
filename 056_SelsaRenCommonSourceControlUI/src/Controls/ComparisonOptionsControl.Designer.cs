using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    partial class ComparisonOptionsControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Overridden

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise,
		/// false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this
		/// method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel = new DevExpress.XtraEditors.PanelControl();
			this.axScrollBar = new DevExpress.XtraEditors.VScrollBar();
			((System.ComponentModel.ISupportInitialize)(this.panel)).BeginInit();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Appearance.Options.UseBackColor = true;
			this.panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Margin = new System.Windows.Forms.Padding(0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(593, 560);
			this.panel.TabIndex = 2;
			// 
			// axScrollBar
			// 
			this.axScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.axScrollBar.Location = new System.Drawing.Point(596, 0);
			this.axScrollBar.Name = "axScrollBar";
			this.axScrollBar.Opacity = 1F;
			this.axScrollBar.Size = new System.Drawing.Size(19, 535);
			this.axScrollBar.TabIndex = 3;
			this.axScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.AxScrollBarScroll);
			// 
			// ComparisonOptionsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.axScrollBar);
			this.Controls.Add(this.panel);
			this.Name = "ComparisonOptionsControl";
			this.Size = new System.Drawing.Size(615, 535);
			this.SizeChanged += new System.EventHandler(this.ComparisonPageSizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.panel)).EndInit();
			this.ResumeLayout(false);

		}

		#region private data
		/// <summary>
		/// Panel
		/// </summary>
		private DevExpress.XtraEditors.PanelControl panel;

		/// <summary>
		/// Vertical scroll bar
		/// </summary>
		private DevExpress.XtraEditors.VScrollBar axScrollBar;
		#endregion
	}
}
