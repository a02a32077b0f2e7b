using SelsaRen.Common.SourceControl.UI.Controls.Login.Pages.Mercurial;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
	partial class MercurialLoginControl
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
			this.tlpGitConnType = new System.Windows.Forms.TableLayoutPanel();
			this.tabPaneProtocol = new DevExpress.XtraBars.Navigation.TabPane();
			this.tabNavigationPageHttps = new DevExpress.XtraBars.Navigation.TabNavigationPage();
			this.tabNavigationPageSsh = new DevExpress.XtraBars.Navigation.TabNavigationPage();
			this.tabNavigationPageFile = new DevExpress.XtraBars.Navigation.TabNavigationPage();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciHttpsSsh = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciEncryptedPass2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.navigationFrameLogin = new DevExpress.XtraBars.Navigation.NavigationFrame();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.navigationPageHttps = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.navigationPageSsh = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.navigationPageFile = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.mercurialLoginHttpPage = new MercurialLoginHttpPage();
			this.mercurialLoginSshPage = new MercurialLoginSshPage();
			this.mercurialLoginFilePage = new MercurialLoginFilePage();
			this.tlpGitConnType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.tabPaneProtocol)).BeginInit();
			this.tabPaneProtocol.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.lciHttpsSsh)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.lciEncryptedPass2)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.navigationFrameLogin)).BeginInit();
			this.navigationFrameLogin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize) (this.layoutControlItem1)).BeginInit();
			this.navigationPageHttps.SuspendLayout();
			this.navigationPageSsh.SuspendLayout();
			this.navigationPageFile.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpGitConnType
			// 
			this.tlpGitConnType.ColumnCount = 1;
			this.tlpGitConnType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.5F));
			this.tlpGitConnType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 84.5F));
			this.tlpGitConnType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 174F));
			this.tlpGitConnType.Controls.Add(this.tabPaneProtocol, 0, 1);
			this.tlpGitConnType.Location = new System.Drawing.Point(2, 2);
			this.tlpGitConnType.MaximumSize = new System.Drawing.Size(0, 34);
			this.tlpGitConnType.MinimumSize = new System.Drawing.Size(0, 40);
			this.tlpGitConnType.Name = "tlpGitConnType";
			this.tlpGitConnType.RowCount = 2;
			this.tlpGitConnType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
			this.tlpGitConnType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpGitConnType.Size = new System.Drawing.Size(533, 40);
			this.tlpGitConnType.TabIndex = 8;
			// 
			// tabPaneProtocol
			// 
			this.tabPaneProtocol.Controls.Add(this.tabNavigationPageHttps);
			this.tabPaneProtocol.Controls.Add(this.tabNavigationPageSsh);
			this.tabPaneProtocol.Controls.Add(this.tabNavigationPageFile);
			this.tabPaneProtocol.Location = new System.Drawing.Point(3, 6);
			this.tabPaneProtocol.Name = "tabPaneProtocol";
			this.tabPaneProtocol.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
			this.tabNavigationPageHttps,
			this.tabNavigationPageSsh,
			this.tabNavigationPageFile});
			this.tabPaneProtocol.RegularSize = new System.Drawing.Size(467, 30);
			this.tabPaneProtocol.SelectedPage = this.tabNavigationPageHttps;
			this.tabPaneProtocol.Size = new System.Drawing.Size(467, 30);
			this.tabPaneProtocol.TabIndex = 14;
			this.tabPaneProtocol.Text = "tabPaneProtocol";
			this.tabPaneProtocol.SelectedPageChanged += new DevExpress.XtraBars.Navigation.SelectedPageChangedEventHandler(this.TabPaneSelectedPageChanged);
			// 
			// tabNavigationPageHttps
			// 
			this.tabNavigationPageHttps.Caption = "HTTP(S)";
			this.tabNavigationPageHttps.Name = "tabNavigationPageHttps";
			this.tabNavigationPageHttps.Size = new System.Drawing.Size(449, 0);
			// 
			// tabNavigationPageSsh
			// 
			this.tabNavigationPageSsh.Caption = "SSH";
			this.tabNavigationPageSsh.Name = "tabNavigationPageSsh";
			this.tabNavigationPageSsh.Size = new System.Drawing.Size(467, 30);
			// 
			// tabNavigationPageFile
			// 
			this.tabNavigationPageFile.Caption = "File";
			this.tabNavigationPageFile.Name = "tabNavigationPageFile";
			this.tabNavigationPageFile.Size = new System.Drawing.Size(467, 30);
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.navigationFrameLogin);
			this.layoutControl1.Controls.Add(this.tlpGitConnType);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 245, 406, 462);
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(537, 600);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "layoutControl1";
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.lciHttpsSsh,
			this.layoutControlItem1});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(537, 600);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// lciHttpsSsh
			// 
			this.lciHttpsSsh.Control = this.tlpGitConnType;
			this.lciHttpsSsh.Location = new System.Drawing.Point(0, 0);
			this.lciHttpsSsh.MaxSize = new System.Drawing.Size(0, 40);
			this.lciHttpsSsh.MinSize = new System.Drawing.Size(24, 40);
			this.lciHttpsSsh.Name = "lciToggle";
			this.lciHttpsSsh.Size = new System.Drawing.Size(537, 40);
			this.lciHttpsSsh.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciHttpsSsh.TextSize = new System.Drawing.Size(0, 0);
			this.lciHttpsSsh.TextVisible = false;
			// 
			// lciEncryptedPass2
			// 
			this.lciEncryptedPass2.Location = new System.Drawing.Point(77, 113);
			this.lciEncryptedPass2.Name = "lciEncryptedPass2";
			this.lciEncryptedPass2.Size = new System.Drawing.Size(158, 24);
			this.lciEncryptedPass2.TextSize = new System.Drawing.Size(0, 0);
			this.lciEncryptedPass2.TextVisible = false;
			// 
			// navigationFrameLogin
			// 
			this.navigationFrameLogin.AllowTransitionAnimation = DevExpress.Utils.DefaultBoolean.False;
			this.navigationFrameLogin.Controls.Add(this.navigationPageHttps);
			this.navigationFrameLogin.Controls.Add(this.navigationPageSsh);
			this.navigationFrameLogin.Controls.Add(this.navigationPageFile);
			this.navigationFrameLogin.Location = new System.Drawing.Point(2, 42);
			this.navigationFrameLogin.Name = "navigationFrameLogin";
			this.navigationFrameLogin.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
			this.navigationPageHttps,
			this.navigationPageSsh,
			this.navigationPageFile});
			this.navigationFrameLogin.SelectedPage = this.navigationPageHttps;
			this.navigationFrameLogin.Size = new System.Drawing.Size(533, 556);
			this.navigationFrameLogin.TabIndex = 9;
			this.navigationFrameLogin.Text = "navigationFrame1";
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.navigationFrameLogin;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 40);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(537, 560);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem1.TextVisible = false;
			// 
			// navigationPageHttps
			// 
			this.navigationPageHttps.Controls.Add(this.mercurialLoginHttpPage);
			this.navigationPageHttps.Name = "navigationPageHttps";
			this.navigationPageHttps.Size = new System.Drawing.Size(533, 556);
			// 
			// navigationPageSsh
			// 
			this.navigationPageSsh.Controls.Add(this.mercurialLoginSshPage);
			this.navigationPageSsh.Name = "navigationPageSsh";
			this.navigationPageSsh.Size = new System.Drawing.Size(533, 556);
			// 
			// navigationPageFile
			// 
			this.navigationPageFile.Controls.Add(this.mercurialLoginFilePage);
			this.navigationPageFile.Name = "navigationPageFile";
			this.navigationPageFile.Size = new System.Drawing.Size(533, 556);
			// 
			// mercurialLoginHttpPage
			// 
			this.mercurialLoginHttpPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mercurialLoginHttpPage.Location = new System.Drawing.Point(0, 0);
			this.mercurialLoginHttpPage.Name = "mercurialLoginHttpPage";
			this.mercurialLoginHttpPage.Size = new System.Drawing.Size(533, 556);
			this.mercurialLoginHttpPage.TabIndex = 0;
			// 
			// mercurialLoginSshPage
			// 
			this.mercurialLoginSshPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mercurialLoginSshPage.Location = new System.Drawing.Point(0, 0);
			this.mercurialLoginSshPage.Name = "mercurialLoginSshPage";
			this.mercurialLoginSshPage.Size = new System.Drawing.Size(533, 556);
			this.mercurialLoginSshPage.TabIndex = 0;
			// 
			// mercurialLoginFilePage
			// 
			this.mercurialLoginFilePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mercurialLoginFilePage.Location = new System.Drawing.Point(0, 0);
			this.mercurialLoginFilePage.Name = "mercurialLoginFilePage";
			this.mercurialLoginFilePage.Size = new System.Drawing.Size(533, 556);
			this.mercurialLoginFilePage.TabIndex = 0;
			// 
			// MercurialLoginControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.layoutControl1);
			this.Name = "MercurialLoginControl";
			this.Size = new System.Drawing.Size(537, 600);
			this.tlpGitConnType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.tabPaneProtocol)).EndInit();
			this.tabPaneProtocol.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.lciHttpsSsh)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.lciEncryptedPass2)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.navigationFrameLogin)).EndInit();
			this.navigationFrameLogin.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.layoutControlItem1)).EndInit();
			this.navigationPageHttps.ResumeLayout(false);
			this.navigationPageSsh.ResumeLayout(false);
			this.navigationPageFile.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem lciHttpsSsh;
		private System.Windows.Forms.TableLayoutPanel tlpGitConnType;
		private DevExpress.XtraBars.Navigation.TabPane tabPaneProtocol;
		private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageHttps;
		private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageSsh;
		private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPageFile;
		private DevExpress.XtraLayout.LayoutControlItem lciEncryptedPass2;
		private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrameLogin;
		private DevExpress.XtraBars.Navigation.NavigationPage navigationPageHttps;
		private DevExpress.XtraBars.Navigation.NavigationPage navigationPageSsh;
		private DevExpress.XtraBars.Navigation.NavigationPage navigationPageFile;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private MercurialLoginHttpPage mercurialLoginHttpPage;
		private MercurialLoginSshPage mercurialLoginSshPage;
		private MercurialLoginFilePage mercurialLoginFilePage;
	}
}
