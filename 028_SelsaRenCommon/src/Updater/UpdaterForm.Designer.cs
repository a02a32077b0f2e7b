namespace SelsaRen.Common.Updater
{
	partial class UpdaterForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tlpButtons;
		private System.Windows.Forms.Button btnCancel;
		private Janus.Windows.UI.Tab.UITab tabsMain;
		private Janus.Windows.UI.Tab.UITabPage tabProgress;
		private System.Windows.Forms.TableLayoutPanel tlpProgress;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Janus.Windows.UI.Tab.UITabPage tabUpdateAvailable;
		private Janus.Windows.UI.Tab.UITabPage tabError;
		private Janus.Windows.UI.Tab.UITabPage tabDownloading;
		private Janus.Windows.UI.Tab.UITabPage tabLatest;
		private System.Windows.Forms.Label lblChecking;
		private System.Windows.Forms.TableLayoutPanel tlpError;
		private System.Windows.Forms.Label lblError;
		private System.Windows.Forms.PictureBox pbError;
		private System.Windows.Forms.LinkLabel lblDownload;
		private System.Windows.Forms.TableLayoutPanel tlpDownloading;
		private System.Windows.Forms.PictureBox pbDownloading;
		private System.Windows.Forms.Label txtDownloading;
		private Janus.Windows.EditControls.UIProgressBar pgProgress;
		private System.Windows.Forms.TableLayoutPanel tlpLatest;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Label txtLatest;
		private Janus.Windows.UI.Tab.UITabPage uiTabPage1;
		private System.Windows.Forms.TableLayoutPanel tlpUpdates;
		private UpdateInfoControl uicRelease;
		private UpdateInfoControl uicPatch;
		private System.Windows.Forms.CheckBox chkCheckForPatches;
		private System.Windows.Forms.CheckBox chkCheckForUpdatesAtStartup;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.RadioButton rbRelease;
		private System.Windows.Forms.RadioButton rbPatch;
		private System.Windows.Forms.Label lblCurrentVersion;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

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
			tlpButtons = new System.Windows.Forms.TableLayoutPanel();
			btnCancel = new System.Windows.Forms.Button();
			btnUpdate = new System.Windows.Forms.Button();
			chkCheckForPatches = new System.Windows.Forms.CheckBox();
			chkCheckForUpdatesAtStartup = new System.Windows.Forms.CheckBox();
			tabsMain = new Janus.Windows.UI.Tab.UITab();
			tlpUpdates = new System.Windows.Forms.TableLayoutPanel();
			rbRelease = new System.Windows.Forms.RadioButton();
			rbPatch = new System.Windows.Forms.RadioButton();
			lblCurrentVersion = new System.Windows.Forms.Label();
			tlpProgress = new System.Windows.Forms.TableLayoutPanel();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			lblChecking = new System.Windows.Forms.Label();
			tlpError = new System.Windows.Forms.TableLayoutPanel();
			lblDownload = new System.Windows.Forms.LinkLabel();
			lblError = new System.Windows.Forms.Label();
			pbError = new System.Windows.Forms.PictureBox();
			tlpDownloading = new System.Windows.Forms.TableLayoutPanel();
			pgProgress = new Janus.Windows.EditControls.UIProgressBar();
			pbDownloading = new System.Windows.Forms.PictureBox();
			txtDownloading = new System.Windows.Forms.Label();
			tlpLatest = new System.Windows.Forms.TableLayoutPanel();
			pictureBox2 = new System.Windows.Forms.PictureBox();
			txtLatest = new System.Windows.Forms.Label();
			uiTabPage1 = new Janus.Windows.UI.Tab.UITabPage();
			tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			tabUpdateAvailable = new Janus.Windows.UI.Tab.UITabPage();
			tabProgress = new Janus.Windows.UI.Tab.UITabPage();
			tabError = new Janus.Windows.UI.Tab.UITabPage();
			tabDownloading = new Janus.Windows.UI.Tab.UITabPage();
			tabLatest = new Janus.Windows.UI.Tab.UITabPage();
			uicRelease = new UpdateInfoControl();
			uicPatch = new UpdateInfoControl();
			usrBottomBar.SuspendLayout();
			tlpButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(tabsMain)).BeginInit();
			tabsMain.SuspendLayout();
			tlpUpdates.SuspendLayout();
			tlpProgress.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
			tlpError.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pbError)).BeginInit();
			tlpDownloading.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pbDownloading)).BeginInit();
			tlpLatest.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
			tableLayoutPanel2.SuspendLayout();
			tabUpdateAvailable.SuspendLayout();
			tabProgress.SuspendLayout();
			tabError.SuspendLayout();
			tabDownloading.SuspendLayout();
			tabLatest.SuspendLayout();
			SuspendLayout();
			// 
			// usrBottomBar
			// 
			usrBottomBar.Controls.Add(tlpButtons);
			usrBottomBar.Location = new System.Drawing.Point(1, 329);
			usrBottomBar.Size = new System.Drawing.Size(458, 41);
			// 
			// tlpButtons
			// 
			tlpButtons.ColumnCount = 3;
			tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
			tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
			tlpButtons.Controls.Add(btnCancel, 2, 0);
			tlpButtons.Controls.Add(btnUpdate, 1, 0);
			tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			tlpButtons.Location = new System.Drawing.Point(10, 5);
			tlpButtons.Name = "tlpButtons";
			tlpButtons.RowCount = 1;
			tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tlpButtons.Size = new System.Drawing.Size(438, 31);
			tlpButtons.TabIndex = 0;
			// 
			// btnCancel
			// 
			btnCancel.BackColor = System.Drawing.Color.White;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
			btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
			btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			btnCancel.Location = new System.Drawing.Point(360, 3);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(75, 25);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = false;
			// 
			// btnUpdate
			// 
			btnUpdate.BackColor = System.Drawing.Color.White;
			btnUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
			btnUpdate.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			btnUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
			btnUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnUpdate.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			btnUpdate.Location = new System.Drawing.Point(279, 3);
			btnUpdate.Name = "btnUpdate";
			btnUpdate.Size = new System.Drawing.Size(75, 25);
			btnUpdate.TabIndex = 3;
			btnUpdate.Text = "Update";
			btnUpdate.UseVisualStyleBackColor = false;
			btnUpdate.Click += new System.EventHandler(btnUpdate_Click);
			// 
			// chkCheckForPatches
			// 
			chkCheckForPatches.AutoSize = true;
			chkCheckForPatches.Dock = System.Windows.Forms.DockStyle.Left;
			chkCheckForPatches.Location = new System.Drawing.Point(19, 42);
			chkCheckForPatches.Margin = new System.Windows.Forms.Padding(0);
			chkCheckForPatches.Name = "chkCheckForPatches";
			chkCheckForPatches.Size = new System.Drawing.Size(98, 18);
			chkCheckForPatches.TabIndex = 3;
			chkCheckForPatches.Text = "Show patches";
			chkCheckForPatches.UseVisualStyleBackColor = true;
			chkCheckForPatches.CheckedChanged += new System.EventHandler(chkCheckForPatches_CheckedChanged_1);
			// 
			// chkCheckForUpdatesAtStartup
			// 
			chkCheckForUpdatesAtStartup.AutoSize = true;
			chkCheckForUpdatesAtStartup.Checked = true;
			chkCheckForUpdatesAtStartup.CheckState = System.Windows.Forms.CheckState.Checked;
			chkCheckForUpdatesAtStartup.Dock = System.Windows.Forms.DockStyle.Left;
			chkCheckForUpdatesAtStartup.Location = new System.Drawing.Point(19, 25);
			chkCheckForUpdatesAtStartup.Margin = new System.Windows.Forms.Padding(0);
			chkCheckForUpdatesAtStartup.Name = "chkCheckForUpdatesAtStartup";
			chkCheckForUpdatesAtStartup.Size = new System.Drawing.Size(177, 17);
			chkCheckForUpdatesAtStartup.TabIndex = 2;
			chkCheckForUpdatesAtStartup.Text = "Check for updates on startup";
			chkCheckForUpdatesAtStartup.UseVisualStyleBackColor = true;
			// 
			// tabsMain
			// 
			tabsMain.BackColor = System.Drawing.Color.White;
			tabsMain.Dock = System.Windows.Forms.DockStyle.Top;
			tabsMain.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			tabsMain.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			tabsMain.Location = new System.Drawing.Point(1, 48);
			tabsMain.Name = "tabsMain";
			tabsMain.PageBorder = Janus.Windows.UI.Tab.PageBorder.None;
			tabsMain.PanelFormatStyle.BackColor = System.Drawing.Color.White;
			tabsMain.ShowTabs = false;
			tabsMain.Size = new System.Drawing.Size(458, 217);
			tabsMain.TabIndex = 3;
			tabsMain.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
				tabUpdateAvailable,
				tabProgress,
				tabError,
				tabDownloading,
				tabLatest});
			tabsMain.TabsStateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
			tabsMain.TabsStateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			tabsMain.TabsStateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			tabsMain.TabsStateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			tabsMain.TabStripFormatStyle.BackColor = System.Drawing.Color.White;
			tabsMain.TabStripFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			tabsMain.UseThemes = false;
			tabsMain.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Normal;
			// 
			// tlpUpdates
			// 
			tlpUpdates.ColumnCount = 4;
			tlpUpdates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			tlpUpdates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			tlpUpdates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			tlpUpdates.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tlpUpdates.Controls.Add(uicRelease, 3, 3);
			tlpUpdates.Controls.Add(uicPatch, 3, 4);
			tlpUpdates.Controls.Add(rbRelease, 2, 3);
			tlpUpdates.Controls.Add(rbPatch, 2, 4);
			tlpUpdates.Controls.Add(lblCurrentVersion, 2, 0);
			tlpUpdates.Dock = System.Windows.Forms.DockStyle.Fill;
			tlpUpdates.Location = new System.Drawing.Point(0, 0);
			tlpUpdates.Name = "tlpUpdates";
			tlpUpdates.RowCount = 6;
			tlpUpdates.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			tlpUpdates.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			tlpUpdates.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpUpdates.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpUpdates.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpUpdates.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpUpdates.Size = new System.Drawing.Size(458, 217);
			tlpUpdates.TabIndex = 0;
			// 
			// rbRelease
			// 
			rbRelease.AutoSize = true;
			rbRelease.BackColor = System.Drawing.Color.Transparent;
			rbRelease.Checked = true;
			rbRelease.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbRelease.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			rbRelease.Location = new System.Drawing.Point(40, 43);
			rbRelease.Margin = new System.Windows.Forms.Padding(0, 26, 3, 3);
			rbRelease.Name = "rbRelease";
			rbRelease.Size = new System.Drawing.Size(17, 17);
			rbRelease.TabIndex = 4;
			rbRelease.TabStop = true;
			rbRelease.Text = "radioButton1";
			rbRelease.UseVisualStyleBackColor = false;
			// 
			// rbPatch
			// 
			rbPatch.AutoSize = true;
			rbPatch.BackColor = System.Drawing.Color.Transparent;
			rbPatch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			rbPatch.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			rbPatch.Location = new System.Drawing.Point(40, 155);
			rbPatch.Margin = new System.Windows.Forms.Padding(0, 26, 3, 3);
			rbPatch.Name = "rbPatch";
			rbPatch.Size = new System.Drawing.Size(17, 17);
			rbPatch.TabIndex = 5;
			rbPatch.Text = "radioButton2";
			rbPatch.UseVisualStyleBackColor = false;
			// 
			// lblCurrentVersion
			// 
			lblCurrentVersion.AutoSize = true;
			lblCurrentVersion.BackColor = System.Drawing.Color.Transparent;
			tlpUpdates.SetColumnSpan(lblCurrentVersion, 2);
			lblCurrentVersion.Dock = System.Windows.Forms.DockStyle.Fill;
			lblCurrentVersion.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			lblCurrentVersion.Location = new System.Drawing.Point(43, 0);
			lblCurrentVersion.Name = "lblCurrentVersion";
			lblCurrentVersion.Size = new System.Drawing.Size(412, 20);
			lblCurrentVersion.TabIndex = 6;
			lblCurrentVersion.Text = "Current version:";
			lblCurrentVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tlpProgress
			// 
			tlpProgress.ColumnCount = 4;
			tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpProgress.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpProgress.Controls.Add(pictureBox1, 1, 1);
			tlpProgress.Controls.Add(lblChecking, 2, 1);
			tlpProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			tlpProgress.Location = new System.Drawing.Point(0, 0);
			tlpProgress.Name = "tlpProgress";
			tlpProgress.RowCount = 3;
			tlpProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpProgress.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpProgress.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpProgress.Size = new System.Drawing.Size(458, 208);
			tlpProgress.TabIndex = 0;
			// 
			// pictureBox1
			// 
			pictureBox1.Image = SelsaRen.Common.Properties.Resources.Progress;
			pictureBox1.Location = new System.Drawing.Point(131, 88);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(32, 32);
			pictureBox1.TabIndex = 0;
			pictureBox1.TabStop = false;
			// 
			// lblChecking
			// 
			lblChecking.AutoSize = true;
			lblChecking.BackColor = System.Drawing.Color.Transparent;
			lblChecking.Dock = System.Windows.Forms.DockStyle.Fill;
			lblChecking.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblChecking.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			lblChecking.Location = new System.Drawing.Point(169, 85);
			lblChecking.Name = "lblChecking";
			lblChecking.Size = new System.Drawing.Size(157, 38);
			lblChecking.TabIndex = 1;
			lblChecking.Text = "Checking for updates";
			lblChecking.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tlpError
			// 
			tlpError.ColumnCount = 2;
			tlpError.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpError.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tlpError.Controls.Add(lblDownload, 1, 1);
			tlpError.Controls.Add(lblError, 1, 0);
			tlpError.Controls.Add(pbError, 0, 0);
			tlpError.Dock = System.Windows.Forms.DockStyle.Fill;
			tlpError.Location = new System.Drawing.Point(0, 0);
			tlpError.Name = "tlpError";
			tlpError.Padding = new System.Windows.Forms.Padding(10);
			tlpError.RowCount = 2;
			tlpError.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpError.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tlpError.Size = new System.Drawing.Size(514, 226);
			tlpError.TabIndex = 0;
			// 
			// lblDownload
			// 
			lblDownload.AutoSize = true;
			lblDownload.BackColor = System.Drawing.Color.Transparent;
			lblDownload.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			lblDownload.LinkArea = new System.Windows.Forms.LinkArea(0, 24);
			lblDownload.LinkColor = System.Drawing.Color.FromArgb(43, 87, 154);
			lblDownload.Location = new System.Drawing.Point(47, 67);
			lblDownload.Margin = new System.Windows.Forms.Padding(3, 23, 3, 3);
			lblDownload.Name = "lblDownload";
			lblDownload.Size = new System.Drawing.Size(150, 13);
			lblDownload.TabIndex = 18;
			lblDownload.TabStop = true;
			lblDownload.Text = "Download update manually";
			lblDownload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lblDownload_LinkClicked);
			// 
			// lblError
			// 
			lblError.AutoSize = true;
			lblError.BackColor = System.Drawing.Color.Transparent;
			lblError.Dock = System.Windows.Forms.DockStyle.Fill;
			lblError.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			lblError.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			lblError.Location = new System.Drawing.Point(47, 13);
			lblError.Margin = new System.Windows.Forms.Padding(3);
			lblError.Name = "lblError";
			lblError.Size = new System.Drawing.Size(454, 28);
			lblError.TabIndex = 0;
			lblError.Text = "Error:";
			lblError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pbError
			// 
			pbError.Image = SelsaRen.Common.Properties.Resources.Error_medium;
			pbError.Location = new System.Drawing.Point(15, 15);
			pbError.Margin = new System.Windows.Forms.Padding(5);
			pbError.Name = "pbError";
			pbError.Size = new System.Drawing.Size(24, 24);
			pbError.TabIndex = 1;
			pbError.TabStop = false;
			// 
			// tlpDownloading
			// 
			tlpDownloading.ColumnCount = 2;
			tlpDownloading.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpDownloading.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tlpDownloading.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			tlpDownloading.Controls.Add(pgProgress, 0, 2);
			tlpDownloading.Controls.Add(pbDownloading, 0, 1);
			tlpDownloading.Controls.Add(txtDownloading, 1, 1);
			tlpDownloading.Dock = System.Windows.Forms.DockStyle.Fill;
			tlpDownloading.Location = new System.Drawing.Point(0, 0);
			tlpDownloading.Name = "tlpDownloading";
			tlpDownloading.Padding = new System.Windows.Forms.Padding(10);
			tlpDownloading.RowCount = 4;
			tlpDownloading.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpDownloading.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpDownloading.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpDownloading.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpDownloading.Size = new System.Drawing.Size(514, 226);
			tlpDownloading.TabIndex = 0;
			// 
			// pgProgress
			// 
			pgProgress.BackgroundFormatStyle.BackColor = System.Drawing.Color.White;
			pgProgress.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
			tlpDownloading.SetColumnSpan(pgProgress, 2);
			pgProgress.Dock = System.Windows.Forms.DockStyle.Top;
			pgProgress.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			pgProgress.Location = new System.Drawing.Point(13, 129);
			pgProgress.Margin = new System.Windows.Forms.Padding(3, 23, 3, 3);
			pgProgress.Name = "pgProgress";
			pgProgress.ProgressFormatStyle.BackColor = System.Drawing.Color.FromArgb(43, 87, 154);
			pgProgress.Size = new System.Drawing.Size(488, 25);
			pgProgress.TabIndex = 5;
			pgProgress.UseThemes = false;
			// 
			// pbDownloading
			// 
			pbDownloading.Image = SelsaRen.Common.Properties.Resources.Progress;
			pbDownloading.Location = new System.Drawing.Point(13, 71);
			pbDownloading.Name = "pbDownloading";
			pbDownloading.Size = new System.Drawing.Size(32, 32);
			pbDownloading.TabIndex = 0;
			pbDownloading.TabStop = false;
			// 
			// txtDownloading
			// 
			txtDownloading.AutoSize = true;
			txtDownloading.BackColor = System.Drawing.Color.Transparent;
			txtDownloading.Dock = System.Windows.Forms.DockStyle.Fill;
			txtDownloading.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			txtDownloading.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			txtDownloading.Location = new System.Drawing.Point(51, 68);
			txtDownloading.Name = "txtDownloading";
			txtDownloading.Size = new System.Drawing.Size(450, 38);
			txtDownloading.TabIndex = 1;
			txtDownloading.Text = "Downloading update";
			txtDownloading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tlpLatest
			// 
			tlpLatest.ColumnCount = 2;
			tlpLatest.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpLatest.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tlpLatest.Controls.Add(pictureBox2, 0, 1);
			tlpLatest.Controls.Add(txtLatest, 1, 1);
			tlpLatest.Dock = System.Windows.Forms.DockStyle.Fill;
			tlpLatest.Location = new System.Drawing.Point(10, 10);
			tlpLatest.Name = "tlpLatest";
			tlpLatest.RowCount = 3;
			tlpLatest.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpLatest.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tlpLatest.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tlpLatest.Size = new System.Drawing.Size(494, 206);
			tlpLatest.TabIndex = 0;
			// 
			// pictureBox2
			// 
			pictureBox2.Image = SelsaRen.Common.Properties.Resources.Tick_medium;
			pictureBox2.Location = new System.Drawing.Point(3, 91);
			pictureBox2.Name = "pictureBox2";
			pictureBox2.Size = new System.Drawing.Size(24, 24);
			pictureBox2.TabIndex = 0;
			pictureBox2.TabStop = false;
			// 
			// txtLatest
			// 
			txtLatest.AutoSize = true;
			txtLatest.BackColor = System.Drawing.Color.Transparent;
			txtLatest.Dock = System.Windows.Forms.DockStyle.Fill;
			txtLatest.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			txtLatest.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			txtLatest.Location = new System.Drawing.Point(33, 88);
			txtLatest.Name = "txtLatest";
			txtLatest.Size = new System.Drawing.Size(458, 30);
			txtLatest.TabIndex = 1;
			txtLatest.Text = "You are running the latest version";
			txtLatest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// uiTabPage1
			// 
			uiTabPage1.Location = new System.Drawing.Point(0, 20);
			uiTabPage1.Name = "uiTabPage1";
			uiTabPage1.Size = new System.Drawing.Size(200, 80);
			uiTabPage1.TabStop = true;
			uiTabPage1.Text = "New Tab";
			// 
			// tableLayoutPanel2
			// 
			tableLayoutPanel2.ColumnCount = 2;
			tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 439F));
			tableLayoutPanel2.Controls.Add(chkCheckForUpdatesAtStartup, 1, 1);
			tableLayoutPanel2.Controls.Add(chkCheckForPatches, 1, 2);
			tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
			tableLayoutPanel2.Location = new System.Drawing.Point(1, 265);
			tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			tableLayoutPanel2.Name = "tableLayoutPanel2";
			tableLayoutPanel2.RowCount = 3;
			tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			tableLayoutPanel2.Size = new System.Drawing.Size(458, 60);
			tableLayoutPanel2.TabIndex = 4;
			// 
			// tabUpdateAvailable
			// 
			tabUpdateAvailable.Controls.Add(tlpUpdates);
			tabUpdateAvailable.Location = new System.Drawing.Point(0, 0);
			tabUpdateAvailable.Name = "tabUpdateAvailable";
			tabUpdateAvailable.PanelFormatStyle.BackColor = System.Drawing.Color.White;
			tabUpdateAvailable.Size = new System.Drawing.Size(458, 217);
			tabUpdateAvailable.TabStop = true;
			tabUpdateAvailable.Text = "Updates";
			// 
			// tabProgress
			// 
			tabProgress.Controls.Add(tlpProgress);
			tabProgress.Location = new System.Drawing.Point(0, 0);
			tabProgress.Name = "tabProgress";
			tabProgress.PanelFormatStyle.BackColor = System.Drawing.Color.White;
			tabProgress.Size = new System.Drawing.Size(458, 208);
			tabProgress.TabStop = true;
			tabProgress.Text = "Check";
			// 
			// tabError
			// 
			tabError.Controls.Add(tlpError);
			tabError.Location = new System.Drawing.Point(0, 20);
			tabError.Name = "tabError";
			tabError.PanelFormatStyle.BackColor = System.Drawing.Color.White;
			tabError.Size = new System.Drawing.Size(514, 226);
			tabError.TabStop = true;
			tabError.Text = "Error";
			// 
			// tabDownloading
			// 
			tabDownloading.Controls.Add(tlpDownloading);
			tabDownloading.Location = new System.Drawing.Point(0, 20);
			tabDownloading.Name = "tabDownloading";
			tabDownloading.PanelFormatStyle.BackColor = System.Drawing.Color.White;
			tabDownloading.Size = new System.Drawing.Size(514, 226);
			tabDownloading.TabStop = true;
			tabDownloading.Text = "Downloading";
			// 
			// tabLatest
			// 
			tabLatest.Controls.Add(tlpLatest);
			tabLatest.Location = new System.Drawing.Point(0, 20);
			tabLatest.Name = "tabLatest";
			tabLatest.Padding = new System.Windows.Forms.Padding(10);
			tabLatest.PanelFormatStyle.BackColor = System.Drawing.Color.White;
			tabLatest.Size = new System.Drawing.Size(514, 226);
			tabLatest.TabStop = true;
			tabLatest.Text = "Latest";
			// 
			// uicRelease
			// 
			uicRelease.AutoSize = true;
			uicRelease.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			uicRelease.Dock = System.Windows.Forms.DockStyle.Fill;
			uicRelease.Location = new System.Drawing.Point(60, 37);
			uicRelease.Margin = new System.Windows.Forms.Padding(0, 20, 20, 20);
			uicRelease.Name = "uicRelease";
			uicRelease.Size = new System.Drawing.Size(378, 72);
			uicRelease.TabIndex = 0;
			// 
			// uicPatch
			// 
			uicPatch.AutoSize = true;
			uicPatch.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			uicPatch.Dock = System.Windows.Forms.DockStyle.Fill;
			uicPatch.Location = new System.Drawing.Point(60, 149);
			uicPatch.Margin = new System.Windows.Forms.Padding(0, 20, 20, 20);
			uicPatch.Name = "uicPatch";
			uicPatch.Size = new System.Drawing.Size(378, 72);
			uicPatch.TabIndex = 1;
			// 
			// UpdaterForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(460, 371);
			Controls.Add(tableLayoutPanel2);
			Controls.Add(tabsMain);
			Name = "UpdaterForm";
			Text = "Manage updates";
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(UpdaterForm_FormClosing);
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(UpdaterForm_FormClosed);
			Load += new System.EventHandler(UpdaterForm_Load);
			Controls.SetChildIndex(usrBottomBar, 0);
			Controls.SetChildIndex(tabsMain, 0);
			Controls.SetChildIndex(tableLayoutPanel2, 0);
			usrBottomBar.ResumeLayout(false);
			tlpButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(tabsMain)).EndInit();
			tabsMain.ResumeLayout(false);
			tlpUpdates.ResumeLayout(false);
			tlpUpdates.PerformLayout();
			tlpProgress.ResumeLayout(false);
			tlpProgress.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
			tlpError.ResumeLayout(false);
			tlpError.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pbError)).EndInit();
			tlpDownloading.ResumeLayout(false);
			tlpDownloading.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pbDownloading)).EndInit();
			tlpLatest.ResumeLayout(false);
			tlpLatest.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
			tableLayoutPanel2.ResumeLayout(false);
			tableLayoutPanel2.PerformLayout();
			tabUpdateAvailable.ResumeLayout(false);
			tabProgress.ResumeLayout(false);
			tabError.ResumeLayout(false);
			tabDownloading.ResumeLayout(false);
			tabLatest.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
