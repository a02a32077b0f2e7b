namespace SelsaRen.Search.Forms
{
	partial class ProgressSplashScreen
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressSplashScreen));
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.lblCancel = new System.Windows.Forms.Label();
			this.pbSplashProgress = new DevExpress.XtraEditors.ProgressBarControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lblStatus = new DevExpress.XtraLayout.SimpleLabelItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.ProgressSplashScreen2layoutControl2ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.tmrFading = new System.Windows.Forms.Timer(this.components);
			this.tmrProgress = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbSplashProgress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblStatus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ProgressSplashScreen2layoutControl2ConvertedLayout)).BeginInit();
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.lblCancel);
			this.layoutControl1.Controls.Add(this.pbSplashProgress);
			this.layoutControl1.Location = new System.Drawing.Point(12, 12);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(309, 70);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// lblCancel
			// 
			this.lblCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.lblCancel.Location = new System.Drawing.Point(156, 2);
			this.lblCancel.Name = "lblCancel";
			this.lblCancel.Size = new System.Drawing.Size(151, 20);
			this.lblCancel.TabIndex = 5;
			this.lblCancel.Text = "Press escape to cancel";
			this.lblCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// pbSplashProgress
			// 
			this.pbSplashProgress.EditValue = "0";
			this.pbSplashProgress.Location = new System.Drawing.Point(2, 26);
			this.pbSplashProgress.MaximumSize = new System.Drawing.Size(0, 20);
			this.pbSplashProgress.MinimumSize = new System.Drawing.Size(0, 20);
			this.pbSplashProgress.Name = "pbSplashProgress";
			this.pbSplashProgress.Size = new System.Drawing.Size(305, 20);
			this.pbSplashProgress.StyleController = this.layoutControl1;
			this.pbSplashProgress.TabIndex = 4;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lblStatus,
			this.layoutControlItem2,
			this.layoutControlItem3});
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(309, 70);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// lblStatus
			// 
			this.lblStatus.AllowHotTrack = false;
			this.lblStatus.Location = new System.Drawing.Point(0, 0);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(154, 24);
			this.lblStatus.Text = "Initializing";
			this.lblStatus.TextSize = new System.Drawing.Size(47, 13);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.pbSplashProgress;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(309, 46);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.lblCancel;
			this.layoutControlItem3.Location = new System.Drawing.Point(154, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(155, 24);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// ProgressSplashScreen2layoutControl2ConvertedLayout
			// 
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.AllowCustomization = false;
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.Controls.Add(this.layoutControl1);
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.Location = new System.Drawing.Point(0, 0);
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.Name = "ProgressSplashScreen2layoutControl2ConvertedLayout";
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.Root = this.layoutControlGroup2;
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.Size = new System.Drawing.Size(333, 94);
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.TabIndex = 1;
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1});
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Size = new System.Drawing.Size(333, 94);
			this.layoutControlGroup2.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.layoutControl1;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControl1item";
			this.layoutControlItem1.Size = new System.Drawing.Size(313, 74);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// tmrFading
			// 
			this.tmrFading.Tick += new System.EventHandler(this.timerFading_Tick);
			// 
			// tmrProgress
			// 
			this.tmrProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
			// 
			// ProgressSplashScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(333, 94);
			this.Controls.Add(this.ProgressSplashScreen2layoutControl2ConvertedLayout);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProgressSplashScreen";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SelsaRen Search";
			this.Shown += new System.EventHandler(this.ProgressSplashScreen_Shown);
			this.DoubleClick += new System.EventHandler(this.SplashScreen_DoubleClick);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SplashScreen_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbSplashProgress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblStatus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ProgressSplashScreen2layoutControl2ConvertedLayout)).EndInit();
			this.ProgressSplashScreen2layoutControl2ConvertedLayout.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControl ProgressSplashScreen2layoutControl2ConvertedLayout;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraEditors.ProgressBarControl pbSplashProgress;
		private DevExpress.XtraLayout.SimpleLabelItem lblStatus;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private System.Windows.Forms.Timer tmrFading;
		private System.Windows.Forms.Timer tmrProgress;
		private System.Windows.Forms.Label lblCancel;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
	}
}
