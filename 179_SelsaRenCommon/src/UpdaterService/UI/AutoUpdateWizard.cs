/*
 * Runs a multi-page update wizard in which Next and Previous map the page type held in
 * currentPageType to the next step. Long steps (manifest processing, downloads, package
 * extraction) run on thread-pool threads through delegate BeginInvoke, and DownloadStarted,
 * DownloadCompleted and ExtractCompleted each marshal back to the UI thread, end the call to get
 * its string result, store it in a field and clear iarCurrentOperation. LoadSettings reads the
 * options and OnClosed writes them back. CheckUpdatesForAddin holds a named mutex for the whole
 * dialog so one check per product name runs at a time, and temporary manifest and package files
 * are deleted by Dispose and DeleteFile.
 */
namespace SelsaRen.Common.UpdaterService.UI
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
	using System.Configuration;
	using System.Diagnostics;
	using System.Threading;

	using SelsaRen.Common.Logging;
	using SelsaRen.Common.Settings;
	using SelsaRen.Common.Misc;
	using SelsaRen.Common.Activation;

	public partial class AutoUpdateWizard : Form
	{
        internal const string strSelsaRenLatestVersionUrl = "http://www.vendor.example/downloads.asp";
        
        #region Design Controls

        private System.ComponentModel.IContainer components = null;
        private PictureBox pbxLogo;
        private Panel pnlButtons;
        private Button btnNext;
        private Button btnCancel;
        private GroupBox gbxBottomDivider;
        private SplitContainer splitContainer;
        private InfoPage infoPage;
        private Button btnOptions;
        private Button btnPrevious;

        #endregion Design Controls

		private PackageTransferManager packageTransferManager;

		private UpdaterOptions appOptions;

		private AutoUpdatePageType currentPageType;
		private WizardPage currentPage;

		private readonly string strAppFolder;
		private readonly string strAppName;
		private string strAppVersion;
		private Version appVersion;
		private string strUpdateManifestLocation;
		private bool bHttpManifestLocation;

		/// <summary>
		/// Result of the pending async call; each completion callback resets it to null in its
		/// finally block, whether the call succeeded or threw.
		/// </summary>
		private IAsyncResult iarCurrentOperation;
		private string strUpdateInfoContents;
		private string strFilePathUpdatePackageDownloaded;
		/// <summary>
		/// Set by the download callbacks to the step that should follow, before
		/// ContinueAfterDownload runs.
		/// </summary>
		private MethodInvoker invokeDelegate;
		/// <summary>
		/// Path returned by package extraction; Dispose deletes this file.
		/// </summary>
		private string strUpdateManifestFilePath;
		private string strUpdateManifest;
		private UpdateAction updateActionType;

		private readonly ActivationManager activationManager;
		private readonly bool isAddInUpdater;

		/// <summary>
		/// Static, so a value set through HelpTopic applies to every wizard instance afterwards.
		/// </summary>
		private static string helpTopic = "Common/autoupdater.htm";

		#region Constructors

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The extracted manifest is temporary, so it is removed here; a failed delete is
				// ignored so disposal still completes.
				if (!String.IsNullOrEmpty(strUpdateManifestFilePath))
				{
					try
					{
						File.Delete(strUpdateManifestFilePath);
					}
					catch (SystemException) {}
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutoUpdateWizard));
			this.pbxLogo = new System.Windows.Forms.PictureBox();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnPrevious = new System.Windows.Forms.Button();
			this.btnOptions = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbxBottomDivider = new System.Windows.Forms.GroupBox();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.infoPage = new SelsaRen.Common.UpdaterService.UI.InfoPage();
			((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
			this.pnlButtons.SuspendLayout();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// pbxLogo
			// 
			this.pbxLogo.BackColor = System.Drawing.Color.White;
			this.pbxLogo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pbxLogo.Image")));
			this.pbxLogo.Location = new System.Drawing.Point(0, 0);
			this.pbxLogo.Margin = new System.Windows.Forms.Padding(0);
			this.pbxLogo.Name = "pbxLogo";
			this.pbxLogo.Size = new System.Drawing.Size(164, 313);
			this.pbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxLogo.TabIndex = 1;
			this.pbxLogo.TabStop = false;
			// 
			// pnlButtons
			// 
			this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
			this.pnlButtons.Controls.Add(this.btnPrevious);
			this.pnlButtons.Controls.Add(this.btnOptions);
			this.pnlButtons.Controls.Add(this.btnNext);
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 315);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(588, 40);
			this.pnlButtons.TabIndex = 2;
			// 
			// btnPrevious
			// 
			this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPrevious.Location = new System.Drawing.Point(344, 8);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(75, 23);
			this.btnPrevious.TabIndex = 2;
			this.btnPrevious.Text = "< &Previous";
			this.btnPrevious.UseVisualStyleBackColor = true;
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnOptions
			// 
			this.btnOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOptions.Location = new System.Drawing.Point(8, 8);
			this.btnOptions.Name = "btnOptions";
			this.btnOptions.Size = new System.Drawing.Size(75, 23);
			this.btnOptions.TabIndex = 1;
			this.btnOptions.Text = "&Options";
			this.btnOptions.UseVisualStyleBackColor = true;
			this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
			// 
			// btnNext
			// 
			this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNext.Location = new System.Drawing.Point(426, 8);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(75, 23);
			this.btnNext.TabIndex = 3;
			this.btnNext.Text = "&Next >";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(506, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// gbxBottomDivider
			// 
			this.gbxBottomDivider.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gbxBottomDivider.Location = new System.Drawing.Point(0, 313);
			this.gbxBottomDivider.Margin = new System.Windows.Forms.Padding(0);
			this.gbxBottomDivider.Name = "gbxBottomDivider";
			this.gbxBottomDivider.Padding = new System.Windows.Forms.Padding(0);
			this.gbxBottomDivider.Size = new System.Drawing.Size(588, 2);
			this.gbxBottomDivider.TabIndex = 1;
			this.gbxBottomDivider.TabStop = false;
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.IsSplitterFixed = true;
			this.splitContainer.Location = new System.Drawing.Point(0, 0);
			this.splitContainer.Margin = new System.Windows.Forms.Padding(0);
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.pbxLogo);
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.infoPage);
			this.splitContainer.Size = new System.Drawing.Size(588, 313);
			this.splitContainer.SplitterDistance = 164;
			this.splitContainer.SplitterWidth = 1;
			this.splitContainer.TabIndex = 0;
			this.splitContainer.TabStop = false;
			// 
			// infoPage
			// 
			this.infoPage.BackColor = System.Drawing.Color.White;
			this.infoPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoPage.Location = new System.Drawing.Point(0, 0);
			this.infoPage.Name = "infoPage";
			this.infoPage.Padding = new System.Windows.Forms.Padding(8);
			this.infoPage.Size = new System.Drawing.Size(423, 313);
			this.infoPage.TabIndex = 0;
			// 
			// AutoUpdateWizard
			// 
			this.AcceptButton = this.btnNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(588, 355);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.gbxBottomDivider);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AutoUpdateWizard";
			this.ShowInTaskbar = false;
			this.Text = "SelsaRen Automatic Update Service";
			((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
			this.pnlButtons.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Add-in variant: after the chained constructor runs, it fixes HTTP transfer, takes the
		/// manifest location and version from productInfo, and selects the download-via-website
		/// action.
		/// </summary>
		private AutoUpdateWizard(IProductInfo productInfo)
			: this(productInfo.ActivationManager, false)
		{
			strAppName = productInfo.Name;
			appVersion = productInfo.Version;
			strAppVersion = appVersion.ToString();
			bHttpManifestLocation = true;
			packageTransferManager = new PackageTransferManager(TransferType.HTTP);
			strUpdateManifestLocation = productInfo.UpdateManifestLocation;
			isAddInUpdater = true;
			updateActionType = UpdateAction.DownloadViaWebSite;

			Text = String.Format("Check for the Latest Version of {0}", strAppName);
		}

		#endregion Constructors

		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			ShowHelp();
			// Marking the event handled keeps the help request from also reaching parent controls.
			hevent.Handled = true;
			base.OnHelpRequested(hevent);
		}

		protected override void OnHelpButtonClicked(CancelEventArgs e)
		{
			if(!e.Cancel)
			{
				ShowHelp();
				// Cancelling the click stops the form from switching into its context-help cursor
				// mode, so the button opens the help topic directly.
				e.Cancel = true;
			}
			base.OnHelpButtonClicked(e);
		}

		private void OnAutoUpdateWizard_Shown(object sender, EventArgs e)
		{
			if( btnNext.Enabled)
			{
				btnNext.Select();
			}
		}

		/// <summary>
		/// Exactly one of the two keys must be non-blank (null or whitespace counts as blank); with
		/// neither set, the first exception fires, and with both set, the second one does.
		/// </summary>
		private void LoadConfiguration()
		{
			string strHttpManifestLocation =
				ConfigurationManager.AppSettings["HttpManifestLocation"];
			string strServerManifestLocation =
				ConfigurationManager.AppSettings["ServerManifestLocation"];
			if ((strHttpManifestLocation == null || strHttpManifestLocation.Trim().Length == 0))
			{
				if(strServerManifestLocation == null || strServerManifestLocation.Trim().Length == 0)
				{
					throw new ApplicationException("Unable to determine manifest file location.\nPleace check '.config' file settings.");
				}
				else
				{
					strUpdateManifestLocation = strServerManifestLocation;
					// Only the server path clears the HTTP flag; the HTTP path leaves it at
					// whatever value it already had.
					bHttpManifestLocation = false;
				}
			}
			else
			{
				strUpdateManifestLocation = strHttpManifestLocation;
			}

			if( strHttpManifestLocation != null && strHttpManifestLocation.Trim().Length != 0 &&
				strServerManifestLocation != null && strServerManifestLocation.Trim().Length != 0)
			{
				throw new ApplicationException("Unable to determine manifest file location.\nSpecified both 'HttpManifestLocation' and 'ServerManifestLocation' keys.\nPleace check '.config' file settings.");
			}

			appVersion = new Version(Application.ProductVersion);
			strAppVersion = ProductInfo.FormatVersion;
		}

		#region Routing

		/// <summary>
		/// False while the manifest is processing or after the website fallback, which the
		/// callbacks use to skip the next step.
		/// </summary>
		private bool CanContinue
		{
			get
			{
				switch(currentPageType)
				{
					case AutoUpdatePageType.ProcessingManifest:
					case AutoUpdatePageType.DoneDownloadViaWebSite:
						return false;
					default:
						return true;
				}
			}
		}

		private void ClearPage()
		{
			if(currentPage != null)
			{
				// The page is removed from the panel before disposal, and currentPage is nulled so
				// a second call does nothing.
				splitContainer.Panel2.Controls.Remove(currentPage);
				currentPage.Dispose();
				currentPage = null;
			}
		}

		#endregion Routing

		#region Events

		#region Next/Exit button clicks

		/// <summary>
		/// Page types not listed, such as ProcessingManifest, make Next do nothing.
		/// </summary>
		private void btnNext_Click(object sender, EventArgs e)
		{
			switch(currentPageType)
			{
				case AutoUpdatePageType.FirstPage:
					GotoLatestVersionPage();
					break;
				case AutoUpdatePageType.LatestVersion:
					GotoPackageSelectionPage();
					break;
				case AutoUpdatePageType.PackageSelection:
					StartUpdate();
					break;
				case AutoUpdatePageType.ReadyToUpdate:
					GotoExitPage();
					break;
			}
		}

		private void btnPrevious_Click(object sender, EventArgs e)
		{
			switch(currentPageType)
			{
				case AutoUpdatePageType.ReadyToUpdate:
					ReturnToPackageSelectionPage();
					break;
				case AutoUpdatePageType.PackageSelection:
					ReturnToLatestVersionPage();
					break;
			}
		}

		private void OpenDownloadWebSite()
		{
			// The page switch comes first, so the done page shows even if launching the browser
			// fails.
			GotoDoneDownloadViaWebSitePage();
			try
			{
				Process.Start(strSelsaRenLatestVersionUrl);
			}
			catch (SystemException exp)
			{
				ShowException(exp);
			}
		}

		private void DownloadCompleted(IAsyncResult ar)
		{
			if(InvokeRequired)
			{
				if(IsHandleCreated)
				{
					// BeginInvoke needs a created window handle, so when there is none the
					// callback returns without ending the call.
					BeginInvoke(new AsyncCallback(DownloadCompleted), new object[]{ar});
				}
				return;
			}
			try
			{
				try
				{
					UpdatePackageDownload del = ((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate as UpdatePackageDownload;
					strFilePathUpdatePackageDownloaded = del.EndInvoke(ar);
					if (CanContinue)
					{
						invokeDelegate = new MethodInvoker(this.EnableNext);
						ContinueAfterDownload();
					}
				}
				catch (CommunicationException)
				{
					// A communication failure goes to PrepareExitForm rather than the generic
					// error box.
					PrepareExitForm();
				}
				catch (Exception exp)
				{
					ShowException(exp);
				}
			}
			finally
			{
				iarCurrentOperation = null;
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);

			if(appOptions != null)
			{
				try
				{
					SharedSerialization.SaveXml(appOptions, SharedSettings.UpdaterSettingsFile);
				}
				catch(Exception exp)
				{
					ShowExceptionWarning(exp, "Saving settings is failed.");
				}
				// Only the standalone updater mirrors CheckAtStart and RestartAfterUpdate into the
				// per-application file; a failure there is silent, while a failure saving the
				// shared file warns.
				if(!isAddInUpdater)
				{
					try
					{
						UpdaterAppOptions settings = new UpdaterAppOptions();
						settings.CheckAtStart = appOptions.CheckAtStart;
						settings.RestartAfterUpdate = appOptions.RestartAfterUpdate;
						SharedSerialization.SaveXml(settings, ApplicationOptionsFile);
					}
					catch(Exception){}
				}
			}
		}

		private void DeleteFile()
		{
			if(!String.IsNullOrEmpty(strFilePathUpdatePackageDownloaded))
			{
				try
				{
					FileHelper.Delete(strFilePathUpdatePackageDownloaded);
				}
				catch (SystemException) {}
			}
		}

		private void DownloadStarted(IAsyncResult ar)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new AsyncCallback(DownloadStarted), new object[]{ar});
				return;
			}
			try
			{
				try
				{
					ZippedPackageDownload del = ((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate as ZippedPackageDownload;
					strUpdateInfoContents = del.EndInvoke(ar);

					// Unlike DownloadCompleted, the follow-up step is assigned before the
					// CanContinue check.
					invokeDelegate = new MethodInvoker(this.CreateLatestVersionPage);
					if (CanContinue)
					{
						ContinueAfterDownload();
					}
				}
				catch (CommunicationException)
				{
					PrepareExitForm();
				}
				catch (Exception exp)
				{
					ShowException(exp);
				}
			}
			finally
			{
				iarCurrentOperation = null;
			}
		}

		#endregion Next/Exit button clicks

		#region Pages Selection

		private void GotoLatestVersionPage()
		{
			try
			{
				// we're going to do an asyn operation. Disable next btn during op
				btnNext.Enabled = false;
				// Switching to the processing page also makes CanContinue false until the page
				// changes again.
				GotoProcessingManifestPage();

				MethodInvoker func = new MethodInvoker(this.ProcessManifest);

				// the callback is called whenever the async code completes
				iarCurrentOperation = func.BeginInvoke(new AsyncCallback(ProcessManifestCompleted), null);
			}
			catch(Exception exp)
			{
				ShowException(exp);
			}
		}

		private bool ShowOptionsDialog()
		{
			using(OptionsForm form = new OptionsForm(this, activationManager))
			{
				form.Font = new Font("Tahoma", 8f);
				form.Icon = Icon;

				return DialogResult.OK == form.ShowDialog((IWin32Window)this);
			}
		}

		#endregion Pages Selection

		#region Update

		private void StartUpdate()
		{
			// When a manifest is already loaded, extraction is skipped and ExtractUpdatePackage is
			// called with null instead of a file path.
			if(strUpdateManifest != null)
			{
				ExtractUpdatePackage(null);
				return;
			}

			CreateProgressForm();

			try
			{
				// Both navigation buttons stay disabled while extraction runs on the thread pool;
				// ExtractCompleted continues the flow.
				btnNext.Enabled = false;
				btnPrevious.Enabled = false;
				ZippedPackageExtraction func = new ZippedPackageExtraction(packageTransferManager.ExtractPackage);
				iarCurrentOperation = func.BeginInvoke(new AsyncCallback(ExtractCompleted), null);
			}
			catch(Exception exp)
			{
				ShowException(exp);
			}
		}

		private void ExtractCompleted(IAsyncResult ar)
		{
			if(InvokeRequired)
			{
				BeginInvoke(new AsyncCallback(ExtractCompleted), new object[]{ar});
				return;
			}
			try
			{
				try
				{
					ZippedPackageExtraction del =
						((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate as ZippedPackageExtraction;

					strUpdateManifestFilePath = del.EndInvoke(ar);

					// ExtractCompleted may occure after cancel (or even close) is pressed.
					// In this case the form is already disposed.
					if(!Disposing && !IsDisposed && currentPageType == AutoUpdatePageType.PackageSelection)
					{
						ExtractUpdatePackage(strUpdateManifestFilePath);
					}
				}
				catch (CommunicationException)
				{
					PrepareExitForm();
				}
				catch (Exception exp)
				{
					ShowException(exp);
				}
			}
			finally
			{
				iarCurrentOperation = null;
			}
		}

		private void SwitchToCloseMode()
		{
			btnCancel.Text = "&Close";
		}

		#endregion Update
		#endregion Events

		#region Properties

		private static string ApplicationOptionsFile
		{
			get
			{
				// A per-application file next to the shared settings; an ApplicationName of "Tool"
				// gives "Tool.options" in UpdaterSettingsDirectory.
				return Path.Combine(
					SharedSettings.UpdaterSettingsDirectory,
					SharedSettings.ApplicationName + ".options");
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// The shared file is tried first; if it is missing and no settings version exists,
		/// old-format settings are loaded; a fresh UpdaterOptions is the fallback. A standalone
		/// updater then overrides two flags from its own options file, mirroring what OnClosed
		/// writes.
		/// </summary>
		private void LoadSettings()
		{
			if(File.Exists(SharedSettings.UpdaterSettingsFile))
			{
				try
				{
					appOptions =
						SharedSerialization.LoadXml<UpdaterOptions>(SharedSettings.UpdaterSettingsFile);

				}
				catch(Exception) {}
			}
			else if(!UpdaterOptions.SettingsVersionExists())
			{
				appOptions = UpdaterOptions.LoadOldSettings();
			}
			if(appOptions == null)
			{
				appOptions = new UpdaterOptions();
			}

			if(!isAddInUpdater && File.Exists(ApplicationOptionsFile) )
			{
				try
				{
					UpdaterAppOptions settings = SharedSerialization.LoadXml<UpdaterAppOptions>(ApplicationOptionsFile);

					appOptions.CheckAtStart = settings.CheckAtStart;
					appOptions.RestartAfterUpdate = settings.RestartAfterUpdate;
				}
				catch(Exception) {}
			}
		}

		public static string HelpTopic
		{
			get { return helpTopic; }
			set { helpTopic = value; }
		}

		public static void CheckUpdatesForAddin(IWin32Window parent, Icon icon, IProductInfo productInfo)
		{
			// The mutex is held until the dialog closes and the using block disposes it.
			using(MutexLifeTime mutex = new MutexLifeTime(MutexName)){
				bool isOwned = false;
				try{
					isOwned = mutex.Lock();
				} catch(Exception ex){
					MessageBox.Show(String.Format("Check for updates failed: {0}", ex.Message),
						productInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				// Reached both when another holder owns the mutex and when Lock threw, since
				// isOwned then stays false.
				if(!isOwned){
					MessageBox.Show("Check for updates failed.",
						productInfo.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				using(AutoUpdateWizard wizard = new AutoUpdateWizard(productInfo))
				{
					wizard.Icon = icon;
					// Without a parent window the wizard needs its own taskbar entry to be
					// reachable.
					wizard.ShowInTaskbar = parent == null;
					wizard.StartPosition = FormStartPosition.CenterScreen;

					wizard.ShowDialog(parent);
				}
			}
		}

		private static string MutexName
		{
			get
			{
				// The name is built from the upper-cased product name, so "Tool" gives "Update
				// TOOL" and differently cased names share one mutex.
				return String.Format("Update {0}", ProductInfo.ProductName.ToUpper());
			}
		}

		private static void ShowHelp()
		{
			ProductHelp.ShowTopic(helpTopic);
		}

		#endregion Methods

		#region Utils

		#region Async methods

		private delegate string ZippedPackageDownload(string outputDir);
		private delegate string ZippedPackageExtraction();
		private delegate string UpdatePackageDownload(string url, string outputDir, string fileName);

		#endregion Async methods

		internal void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Retrieve link data
				string strTarget = e.Link.LinkData as string;

				// Tell the OS to navigate to it
				if(String.IsNullOrEmpty(strTarget)) { return; }
				try
				{
					Process.Start(strTarget);
				}
				catch (SystemException exp)
				{
					ShowExceptionWarning(exp);
				}
			}
		}

		#region ShowException
		internal DialogResult ShowExceptionWarning(Exception exp)
		{
			return ShowExceptionWarning(exp, "");
		}
		internal DialogResult ShowExceptionWarning(Exception exp, string strPrefixMessage)
		{
			return ShowWarning(exp.Message, strPrefixMessage);
		}
		#endregion ShowException

		#region Question
		internal DialogResult ShowQuestion(string strMessage, MessageBoxButtons buttons)
		{
			return Show(
				strMessage,
				null,
				buttons,
				MessageBoxIcon.Question);
		}
		#endregion Question

		#region Information
		internal DialogResult ShowInformation(string strMessage, string strPrefixMessage)
		{
			return Show(
				strMessage,
				strPrefixMessage,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information);
		}
		#endregion Information

		#region Warning
		internal DialogResult ShowWarning(string strMessage, string strPrefixMessage, MessageBoxButtons buttons)
		{
			return Show(
				strMessage,
				strPrefixMessage,
				buttons,
				MessageBoxIcon.Warning);
		}

		internal DialogResult ShowWarning(string strMessage)
		{
			return ShowWarning(strMessage, null);
		}

		internal DialogResult ShowWarning(string strMessage, string strPrefixMessage)
		{
			return Show(
				strMessage,
				strPrefixMessage,
				MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
		}
		#endregion Warning

		private DialogResult Show(string strMessage, string strPrefixMessage, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			string strFullMessage;
			// A non-empty prefix goes on its own line above the message; the box caption is always
			// strAppName.
			if(!string.IsNullOrEmpty(strPrefixMessage))
			{
				strFullMessage = strPrefixMessage + Environment.NewLine + strMessage;
			}
			else
			{
				strFullMessage = strMessage;
			}
			return MessageBox.Show(strFullMessage, strAppName, buttons, icon);
		}

		/// <summary>
		/// Scopes a named mutex to a using block and releases it only if this instance acquired it.
		/// </summary>
		private class MutexLifeTime : IDisposable
		{
			private readonly string strMutexName;

			private Mutex mutex;
			private bool mutextOwned;

			public MutexLifeTime(string strMutexName)
			{
				this.strMutexName = strMutexName;
			}

			public bool Lock()
			{
				if(mutex != null)
				{
					// Each instance locks at most once; a second Lock call throws.
					throw new System.InvalidOperationException();
				}
				bool peresentAndOwned;
				// Requesting initial ownership with the created flag means true only when this
				// call created the mutex and now owns it; if another holder already has the name,
				// Lock returns false.
				mutex = new Mutex(true, strMutexName, out peresentAndOwned);
				mutextOwned = peresentAndOwned;
				return mutextOwned;
			}

			public void Dispose()
			{
				if(mutex != null)
				{
					// Releasing a mutex the thread does not own would throw, so the release is
					// gated on the ownership flag.
					if(mutextOwned)
					{
						mutex.ReleaseMutex();
					}
					mutex.Dispose();
					mutex = null;
				}
			}
		}

		/// <summary>
		/// ProcessingManifest and DoneDownloadViaWebSite are the two states in which CanContinue
		/// returns false.
		/// </summary>
		private enum AutoUpdatePageType
		{
			FirstPage = 0,
			LatestVersion = 1,
			PackageSelection = 2,
			ReadyToUpdate = 3,
			ProcessingManifest = 4,
			DoneDownloadViaWebSite = 5
		}
		#endregion Utils

	}
}
