/*
 * An abstract login page for a source-control connection: subclasses supply the user's input
 * through abstract properties, and this class copies that input into Model.ConnectionInfo,
 * connects, and checks the project path, working folder and label. ValidateAndSaveUserInput runs
 * DoValidateAndSaveUserInput inside a modal progress form, which calls DeleteLegacyFolder, Connect
 * (which calls ValidateAndSave), ValidateProjectPath, ValidateWorkingFolders and ValidateLabel in
 * that order, and then may fetch files. The outcome is passed back through
 * m_validateAndSaveUserInputResult. The Test button and the browse button on the project editor
 * reuse the same connect and path checks, and the branch list reuses Connect. Model must be
 * assigned before any of these run.
 */
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Core.Enum;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SourceControl.UI.Interfaces;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.UI;
using DevExpress.Utils;
using DevExpress.Utils.Extensions;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using static SelsaRen.Common.SourceControl.UI.Core.Utility;
using static SelsaRen.Common.SourceControl.UI.Forms.ProgressFormInternal;
using BackColorType = SelsaRen.Common.UI.BackColorType;
using BaseControl = SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard.Controls.Login.BaseControl;
using NotSupportedException = System.NotSupportedException;
using NotImplementedException = System.NotImplementedException;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
	/// <summary>
	/// Registers a type description provider, built from this class and UserControl, as the
	/// component-model description for this abstract type.
	/// </summary>
	[TypeDescriptionProvider(typeof(BaseLoginControlDescriptionProvider<BaseLoginControl, UserControl>))]
	internal abstract class BaseLoginControl : BaseControl, ILoginControl
	{
		#region Constants

		/// <summary>
		/// Folder names that ValidateAndSave combines with Model.LocalDataFolder to build the
		/// connection's local folders.
		/// </summary>
		private const string LAST_CHANGES = "LastChanges";
		private const string SOURCE_CONTROL = "SourceControl";
		protected const string HTTP_PROTOCOL = "http";
		protected const string HTTPS_PROTOCOL = "https";
		protected const string SSH_PROTOCOL = "ssh";
		protected const string FILE_PROTOCOL = "file";
		protected const string PREFIX_FILE = "file://";

		#endregion

		#region Fields

		/// <summary>
		/// DoValidateAndSaveUserInput writes this field from the progress form's callback, and
		/// ValidateAndSaveUserInput reads it once the dialog has closed; ValidateWorkingFolders
		/// also clears it on failure.
		/// </summary>
		private bool m_validateAndSaveUserInputResult;
		/// <summary>
		/// A single wrapper instance is shared, so the project lookup in ValidateProjectPath runs
		/// on the same wrapper that Connect last used.
		/// </summary>
		private readonly SrcControlWrapper m_wrapper = new SrcControlWrapper();
		private IContainer components;

		#endregion

		#region Constructor

		protected BaseLoginControl()
		{
			InitializeComponent();

			SelsaRen.Common.UI.Theming.EnableTextEditContextMenuTheme(this);
		}

		#endregion

		#region Propertirs

		/// <summary>
		/// Almost every method dereferences Model and its Driver without a null check, so it must
		/// be set before the control is used.
		/// </summary>
		public Forms.Model Model { get; set; }
		protected abstract bool RequiresAuthentication { get; }
		protected abstract bool GetLatestForValidation { get; }
		protected abstract bool SkipRepoStructureCheck { get; }
		protected abstract bool CanSelectProjectPath { get; }
		protected abstract bool RequiresProjectPath { get; }
		protected abstract bool LabelRequiresValidation { get; }
		/// <summary>
		/// Nullable, so comparisons with SCNativeType.GIT are false when the descriptor reports no
		/// type.
		/// </summary>
		protected SCNativeType? NativeType => Model.Driver.Descriptor.SourceControlType;

		protected virtual bool CanDeleteLegacyFolder => false;

		protected virtual bool CleanRepositoryOnConnect => false;
		protected abstract RepositoryType RepoType { get; }
		protected internal abstract string Repository { get; set; }
		protected abstract string UserName { get; set; }
		protected virtual string Passphrase { get; set; }
		protected abstract string Password { get; set; }
		protected abstract string KeyPairPath { get; }
		protected internal abstract bool StoreEncryptedPassword { get; set; }
		protected internal abstract string ProjectPath { get; set; }
		/// <summary>
		/// Throws by default; it is read only when Model.ShowLabel and LabelRequiresValidation are
		/// both true, so a subclass that returns true for LabelRequiresValidation must override it.
		/// </summary>
		protected virtual string LabelText => throw new NotSupportedException();

		#endregion
		#region Override

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// Disposes the container created in InitializeComponent before the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Methods

		private void InitializeComponent()
		{
			components = new Container();
			AutoScaleMode = AutoScaleMode.Font;
		}

		/// <summary>
		/// Puts the tooltip on button index 0, so the editor must have at least one button; the
		/// handler is attached to ButtonClick, which fires for any of the editor's buttons.
		/// </summary>
		protected void InitBrowseForProject(ButtonEdit edtProject)
		{
			SuperToolTip superTooltip = new SuperToolTip();
			ToolTipItem item = new ToolTipItem();
			superTooltip.Items.Add(item);

			item.Text = Resources.SELECT_PROJECT_PATH;
			edtProject.Properties.Buttons[0].SuperTip = superTooltip;

			edtProject.ButtonClick += BtnBrowseForProjectClick;
		}

		protected void InitBtnTest(SimpleButton btnTest)
		{
			btnTest.Image = IconsExtensions.Small(Icons.Check, BackColorType.Button);
			btnTest.Click += BtnTestClick;
		}

		/// <summary>
		/// Ignores a null control; when called off the UI thread it queues the focus change with
		/// BeginInvoke, so focus moves later, not before this method returns.
		/// </summary>
		protected void SelectTextEdit(TextEdit control)
		{
			if (control == null)
				return;

			if (control.InvokeRequired)
			{
				control.BeginInvoke(new MethodInvoker(() => control.Select()));
				return;
			}

			control.Select();
		}

		/// <summary>
		/// Called by ValidateLabel when a label is missing, so the same override rule as LabelText
		/// applies.
		/// </summary>
		protected virtual void SelectCurrentLabelControl()
		{
			throw new NotSupportedException();
		}

		protected abstract void SelectCurrentProjectControl();
		protected abstract void SelectCurrentRepositoryControl();

		internal abstract void SetCurrentEdtUserNameState(bool enable);
		internal abstract void SetCurrentEdtPasswordState(bool enable);
		internal abstract void SetCurrentStoreEncryptedPasswordState(bool enable);

		/// <summary>
		/// Receives the fullValidation flag from ValidateAndSave; returning false stops Connect
		/// before any connection attempt.
		/// </summary>
		protected abstract bool ValidateSettings(bool fullValidation);

		public abstract bool LoadOptions(bool isTypeChanged);

		/// <summary>
		/// Each step depends on the previous one: Connect fills ConnectionInfo and its folders, and
		/// ValidateProjectPath then saves the project path. Cancellation is checked between steps,
		/// and any early return leaves the result false.
		/// </summary>
		private void DoValidateAndSaveUserInput(ProgressFormInternal progress)
		{
			m_validateAndSaveUserInputResult = false;
			if (progress.IsCanceled())
			{
				return;
			}

			// Only removes the folder when the subclass allows it through CanDeleteLegacyFolder.
			DeleteLegacyFolder();

			if (!Connect(true))
			{
				m_validateAndSaveUserInputResult = false;
				return;
			}

			if (progress.IsCanceled())
			{
				return;
			}

			// Returns null on any failure after showing its own message; the null case is handled
			// by ValidateWorkingFolders, which then returns false.
			var sourceControlFolder = ValidateProjectPath(true, true);
			if (progress.IsCanceled())
			{
				return;
			}

			progress.UpdateProgressText(GuiStrings.LoginPreparingFolderStructureDedicated);

			// The local path is the SourceControlFolder that ValidateAndSave set during Connect.
			if (!ValidateWorkingFolders(sourceControlFolder, Model.ConnectionInfo.SourceControlFolder))
			{
				return;
			}

			if (!ValidateLabel(sourceControlFolder))
			{
				m_validateAndSaveUserInputResult = false;
				return;
			}

			Model.RecentConnections.AddOrUpdate(Model.ConnectionInfo, Model.IsAzure(), Model.IsAmazon());

			// A changed connection makes previously mapped objects invalid, so they are cleared
			// after the connection is recorded.
			if (Model.IsConnetionModified(Model.ConnectionInfo))
			{
				Model.ResetRecentlyMappedObjects();
			}

			if (progress.IsCanceled())
			{
				return;
			}

			try
			{
				// Non-native connections always fetch files; native ones fetch only when the
				// subclass asks for it through GetLatestForValidation.
				if (!Model.ConnectionInfo.IsNative || GetLatestForValidation)
				{
					if (!GetLatestFromSourceControl(progress))
					{
						m_validateAndSaveUserInputResult = false;
						return;
					}
				}

				// Only ApplicationException and SourceControlErrorException are caught; their
				// message goes to the progress form and the result stays false.
				Model.Driver.Implementor.Logout();
			}
			catch (ApplicationException ex)
			{
				progress.ErrorMessage = ex.Message;
				return;
			}
			catch (SourceControlErrorException ex)
			{
				progress.ErrorMessage = ex.Message;
				return;
			}

			m_validateAndSaveUserInputResult = true;
		}

		/// <summary>
		/// Invalidates the root so the lookup re-reads the tree, finds only the selected project
		/// node, and copies its files on a background worker while this thread pumps messages.
		/// </summary>
		private bool GetLatestFromSourceControl(ProgressFormInternal progress)
		{
			var result = false;

			//Towards better performance we are not doing full descendalt recursion
			//Still, on some Urls that does not restrict recursion we are getting all labels
			//Which causes very long prepairing of source control folder structure
			//To overcome that we are asking for selected project here

			var progressText = Model.ConnectionInfo.Label == string.Empty
				? GuiStrings.LoginGettingLatestFromSCDedicated
				: GuiStrings.LoginGettingLabelFromSCDedicated;
			progress.UpdateProgressText(progressText);

			Model.Driver.Implementor.Root.Invalidate();
			var projectContainer = SrcControlWrapper.FindRepositoryNodeWhenTreeDoesntExpanded(Model.Driver.Implementor, Model.ConnectionInfo.ProjectPath);
			if (projectContainer == null)
			{
				progress.ErrorMessage = string.Format(GuiStrings.ErrorProjectPathNotFound, Model.ConnectionInfo.ProjectPath);
				return false;
			}

			FileContainerBase fc = new ScFileContainer(projectContainer);

			if (progress.IsCanceled())
			{
				return false;
			}

			// The copy runs on a worker, while the loop below keeps the progress form responsive
			// with Application.DoEvents.
			var args = TypeSafeBackgroundWorker.CreateInstance();
			args.DoWork<ProgressFormInternal, bool, string>(progress,
					(inArg) =>
					{
						// The argument is the progress form passed to DoWork; the copy runs only
						// when it is non-null, otherwise result stays false.
						if (inArg.Argument != null)
						{
							result = fc.CopyFilesToLocalSourceControlFolder(Model.ConnectionInfo.IsNative);
						}

						return result;
					},
					null,
					(progArg) => { });

			// On cancel this returns false at once without waiting for the worker to finish.
			while (args.IsBusy)
			{
				Application.DoEvents();
				if (progress.IsCanceled())
				{
					return false;
				}
			}

			return result;
		}

		/// <summary>
		/// A null folder fails without a message, because ValidateProjectPath has already shown
		/// one.
		/// </summary>
		private bool ValidateWorkingFolders(ISourceControlFolder folder, string localPath)
		{
			if (folder == null)
			{
				m_validateAndSaveUserInputResult = false;
				return m_validateAndSaveUserInputResult;
			}
			// Check for valid working folder (not conflicting with other repo connections                
			try
			{
				// SetLocalPath throws InvalidArgumentException when the path is in conflict, for
				// example with a folder already mapped by another connection.
				folder.SetLocalPath(localPath, false);
			}
			catch (InvalidArgumentException invalEx)
			{
				var goNext = false;

				try
				{
					// The conflict is tolerated when the folder is already mapped to exactly this
					// path (ordinal comparison), so reconnecting to the same folder continues and
					// returns true. Any error while reading LocalPath counts as a mismatch.
					goNext = string.Compare(folder.LocalPath, localPath, StringComparison.Ordinal) == 0;
				}
				catch { }

				if (!goNext)
				{
					var sb = new StringBuilder();
					sb.AppendLine(GuiStrings.LoginPageErrorWorkingFolder1)
						.AppendLine().Append(invalEx.Message).AppendLine().AppendLine()
						.Append(GuiStrings.LoginPageErrorWorkingFolder2);

					m_validateAndSaveUserInputResult = false;
					ShowWarning(sb.ToString());
					return m_validateAndSaveUserInputResult;
				}
			}
			catch (SelsaRen.Common.SourceControl.Exceptions.SourceControlException ex)
			{
				m_validateAndSaveUserInputResult = false;
				if (ex.InnerException != null)
				{
					var message = ex.Message;
					// Appends the inner message only when it adds text, so the same sentence is
					// not shown twice.
					if (message != ex.InnerException.Message)
					{
						message += $"{Environment.NewLine}{Environment.NewLine}{ex.InnerException.Message}";
					}
					ShowWarning(message);
				}
				else
				{
					ShowException(ex);
				}
				return m_validateAndSaveUserInputResult;
			}
			return true;
		}

		/// <summary>
		/// Entry point for saving the page; returns false when the user cancels the warning or when
		/// any validation step fails.
		/// </summary>
		public bool ValidateAndSaveUserInput()
		{
			// For a Git web repository, a missing password or an unchecked store option triggers
			// the public-repository warning. For example, password "x" with StoreEncryptedPassword
			// false still prompts.
			if (NativeType == SCNativeType.GIT && RepoType == RepositoryType.Web &&
				(string.IsNullOrEmpty(Password) || !StoreEncryptedPassword))
			{
				if (MetroMessageSC.Question(this, GuiStrings.GitHubPublicRepoWarning, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
				{
					return false;
				}
			}

			using (var pf = new ProgressFormInternal())
			{
				pf.ProgressFunction += DoValidateAndSaveUserInput;
				pf.UpdateProgressText(GuiStrings.LoginValidatingProjectPath);
				// ShowDialog blocks until the progress function finishes, so the field read below
				// already holds its outcome.
				pf.ShowDialog(this);
			}

			return m_validateAndSaveUserInputResult;
		}

		/// <summary>
		/// Copies the input into Model.ConnectionInfo. Credentials are cleared when the repository
		/// needs no authentication, so values from an earlier page state are not kept.
		/// </summary>
		private bool ValidateAndSave(bool fullValidation)
		{
			if (!RequiresAuthentication)
			{
				Model.ConnectionInfo.UserName = string.Empty;
				Model.ConnectionInfo.KeyPairPath = string.Empty;
				Model.ConnectionInfo.Password = string.Empty;
				Model.ConnectionInfo.Passphrase = string.Empty;
				Model.ConnectionInfo.StoreEncryptedPassword = false;
			}
			else
			{
				// Save user input
				Model.ConnectionInfo.UserName = UserName;
				Model.ConnectionInfo.Passphrase = Passphrase;
				Model.ConnectionInfo.KeyPairPath = KeyPairPath;
				Model.ConnectionInfo.Password = Password;
				Model.ConnectionInfo.StoreEncryptedPassword = StoreEncryptedPassword;
			}

			// For example, with LocalDataFolder "C:\Data" this gives "C:\Data\LastChanges", or an
			// empty string when DatabaseModel is None.
			Model.ConnectionInfo.LastChangesFolder = Model.ConnectionInfo.DatabaseModel != DatabaseModel.None ?
				Path.Combine(Model.LocalDataFolder, LAST_CHANGES) : string.Empty;

			Model.ConnectionInfo.SourceControlFolder = Path.Combine(Model.LocalDataFolder, SOURCE_CONTROL);
			// The working folder and the source-control folder are the same path.
			Model.ConnectionInfo.WorkingFolder = Model.ConnectionInfo.SourceControlFolder;

			Model.ConnectionInfo.RepositoryType = RepoType;

			if (!ValidateSettings(fullValidation))
			{
				return false;
			}
			// Only full validation creates the local folders on disk; browsing and branch loading
			// skip it.
			if (fullValidation)
			{
				if (!ValidateFolderStructure())
				{
					// error message shows in ValidateFolderStructure
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Resolves the project node. "$" stands for the repository root when a project path cannot
		/// be chosen, the connection is non-native, or the path is empty and not required. The path
		/// is written to ConnectionInfo only when save is true, so TestConnection passes false to
		/// leave it unchanged.
		/// </summary>
		protected internal ISourceControlFolder ValidateProjectPath(bool save, bool selectControlOnError)
		{
			ISourceControlFolder projectContainer;
			string projectFolderUrl;

			if (!CanSelectProjectPath || !Model.ConnectionInfo.IsNative)
			{
				projectFolderUrl = "$";
			}
			else
			{
				if (string.IsNullOrEmpty(ProjectPath))
				{
					if (RequiresProjectPath)
					{
						if (selectControlOnError)
						{
							SelectCurrentProjectControl();
						}
						ShowInfo(GuiStrings.EnterSourceControlProject);
						return null;
					}
					projectFolderUrl = "$";
				}
				else
				{
					projectFolderUrl = ProjectPath;
				}
			}
			try
			{
				projectContainer = m_wrapper.FindRepositoryNodeWhenTreeDoesntExpanded(projectFolderUrl);
			}
			catch (Common.SourceControl.Exceptions.SourceControlException ex)
			{
				ShowWarning(ex.Message);
				return null;
			}
			catch (UriFormatException ex)
			{
				ShowInfo("Project path is invalid. " + ex.Message);
				return null;
			}
			catch (Exception)
			{
				return null;
			}

			if (projectContainer == null)
			{
				if (selectControlOnError)
				{
					SelectCurrentProjectControl();

					// Queues SelectProject so the project picker opens once the current message
					// has been handled.
					BeginInvoke(new MethodInvoker(SelectProject));
				}

				ShowInfo(string.Format(GuiStrings.LoginPageProjectMissing_0, projectFolderUrl));
				return null;
			}

			// A native repository must contain only reserved folder and file names; any other item
			// means it is not empty, so the legacy folder is removed and the path is rejected.
			if ((Model.ConnectionInfo.IsNative == true) && !SkipRepoStructureCheck)
			{
				try
				{
					foreach (var item in projectContainer.Items)
					{
						if (item is ISourceControlFolder)
						{
							if (!PathHelper.IsReservedFolderName(item.Name))
							{
								DeleteLegacyFolder();
								ShowInfo(GuiStrings.WARNING_REPOSITORY_NOT_EMPTY);
								return null;
							}
						}
						else
							if (!PathHelper.IsReservedFileName(item.Name))
						{
							DeleteLegacyFolder();
							ShowInfo(GuiStrings.WARNING_REPOSITORY_NOT_EMPTY);
							return null;
						}
					}
				}
				catch (OperationMessageException ex)
				{
					// Maps the exception's message type to the matching dialog; Warning and Error
					// share one.
					switch (ex.MessageType)
					{
						case MessageType.Info:
							ShowInfo(ex.Message);
							break;
						case MessageType.Message:
							ShowMessage(ex.Message);
							break;
						case MessageType.Warning:
						case MessageType.Error:
							ShowWarning(ex.Message);
							break;
					}
					return null;
				}
				catch (Exception exception)
				{
					ShowWarning(exception.Message);
					return null;
				}
			}

			if (save)
			{
				Model.ConnectionInfo.ProjectPath = projectFolderUrl;
			}
			return projectContainer;
		}

		/// <summary>
		/// When a label is shown and must be validated, it must match one of the folder's labels,
		/// ignoring case (for example "Release" matches "RELEASE"). Otherwise the stored label is
		/// cleared, and GetLatestFromSourceControl then fetches the latest files.
		/// </summary>
		private bool ValidateLabel(ISourceControlFolder folder)
		{
			if (Model.ShowLabel && LabelRequiresValidation)
			{
				var label = LabelText;

				if (string.IsNullOrEmpty(label))
				{
					ShowInfo(GuiStrings.SELECT_LABEL);
					return false;
				}

				var labelFound = false;
				foreach (var item in folder.Labels)
				{
					if (string.Compare(item.Name, label, StringComparison.OrdinalIgnoreCase) == 0)
					{
						labelFound = true;
						break;
					}
				}

				if (!labelFound)
				{
					var message = string.Format(GuiStrings.LoginPageLabelMissing_0, label);

					SelectCurrentLabelControl();

					ShowInfo(message);
					return false;
				}

				Model.ConnectionInfo.Label = label;
			}
			else
			{
				Model.ConnectionInfo.Label = string.Empty;
			}

			return true;
		}

		private bool ValidateFolderStructure()
		{
			// LastChangesFolder is empty when DatabaseModel is None (see ValidateAndSave), so it
			// is created only in the other case.
			if (Model.ConnectionInfo.DatabaseModel != DatabaseModel.None)
			{
				if (!CreateFolder(Model.ConnectionInfo.LastChangesFolder))
					return false;
			}

			return CreateFolder(Model.ConnectionInfo.SourceControlFolder);
		}

		/// <summary>
		/// ArgumentException, IOException and SecurityException derive from SystemException, so
		/// they must be caught before it. The SystemException branch shows a message only when the
		/// text contains the path-not-supported resource, and otherwise fails silently.
		/// </summary>
		private bool CreateFolder(string path)
		{
			DirectoryInfo info2;
			try
			{
				info2 = new DirectoryInfo(path);
			}
			catch (ArgumentException ex)
			{
				ShowException(ex);
				return false;
			}
			catch (IOException ex)
			{
				ShowException(ex);
				return false;
			}
			catch (SecurityException ex)
			{
				ShowException(ex);
				return false;
			}
			catch (SystemException ex)
			{
				if (ex.Message.Contains(Resources.EX_PATH_NOT_SUPPORTED))
					ShowInfo(Resources.PATH_NOT_SUPPORTED);

				return false;
			}

			if (!info2.Exists)
			{
				try
				{
					// Only an IOException from Create is turned into a message; other exceptions
					// leave this method.
					info2.Create();
				}
				catch (IOException ex)
				{
					ShowException(ex);
					return false;
				}
			}
			return true;
		}

		protected static bool RepositoryFound(string fullPath)
		{
			int index = fullPath.IndexOf("//");
			if (index > 0)
			{
				string search = fullPath.Substring(index + 2);
				if (!String.IsNullOrEmpty(search))
				{
					return search.IndexOf("/") > 0;
				}
			}

			return false;
		}

		/// <summary>
		/// Deletes legacy folder used for testing connection
		/// </summary>
		private void DeleteLegacyFolder(bool checkForLegacy = true)
		{
			// With the default argument nothing happens unless the subclass allows it;
			// SelectProject passes false to force the deletion.
			if (checkForLegacy && !CanDeleteLegacyFolder)
			{
				return;
			}

			// Logs the driver out before removing the whole LocalDataFolder tree.
			Model.Driver.Implementor.Logout();

			if (Directory.Exists(Model.LocalDataFolder))
			{
				var directory = new DirectoryInfo(Model.LocalDataFolder)
				{
					Attributes = FileAttributes.Normal
				};

				DeleteDirectoryWithReadOnlyFiles(directory);
			}
		}

		/// <summary>
		/// ThrowExceptionOnMessage is switched on only while the progress runs and is reset in
		/// finally, even if the test throws.
		/// </summary>
		private void BtnTestClick(object sender, EventArgs e)
		{
			var testResult = false;
			try
			{
				ThrowExceptionOnMessage = true;

				ComparisonOptions.Utility.ShowProgress(this, GuiStrings.CONNECTING_, GuiStrings.CONNECTION_TESTING,
					(form) => { testResult = TestConnection(form); });
			}
			finally
			{
				ThrowExceptionOnMessage = false;
			}

			if (testResult)
			{
				// The format string is padded to 70 characters before {0} is filled in, which
				// widens the message box.
				ShowMessage(string.Format("{0} succeeded".PadRight(70), GuiStrings.TEST));
			}
		}

		/// <summary>
		/// A lighter version of DoValidateAndSaveUserInput: it has no working-folder check, no
		/// fetch, and does not save the project path. Connect(true) still writes ConnectionInfo,
		/// creates the local folders and records the connection.
		/// </summary>
		private bool TestConnection(ProgressFormInternal progress)
		{
			if (progress.IsCanceled())
			{
				return false;
			}

			DeleteLegacyFolder();

			if (!CheckConnection())
			{
				return false;
			}

			if (progress.IsCanceled())
			{
				return false;
			}

			var projectContainer = ValidateProjectPath(false, true);

			if (projectContainer == null)
			{
				return false;
			}

			if (progress.IsCanceled())
			{
				return false;
			}

			if (!ValidateLabel(projectContainer))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// ValidateAndSave runs first, so the wrapper receives a copy (ScConnectionInfo.Init) of
		/// freshly saved settings. When browsing, a subclass can blank the repository in that copy
		/// through CleanRepositoryOnConnect.
		/// </summary>
		protected internal bool Connect(bool fullValidation, bool browse = false)
		{
			if (!ValidateAndSave(fullValidation))
			{
				return false;
			}

			var newConnectionInfo = new ScConnectionInfo();
			newConnectionInfo.Init(Model.ConnectionInfo, Model.IsAzure(), Model.IsAmazon());

			if (this.CleanRepositoryOnConnect & browse)
				newConnectionInfo.Repository = string.Empty;

			var isBitBucketServer = RepoType == RepositoryType.File;
			var isAzureDevopsServer = RepoType == RepositoryType.Ssh;

			// When this attempt fails and the driver's ToString is "Team Foundation Server", the
			// server-unavailable message is shown and the method stops. In every other case the
			// wrapper's Connect runs again below, and that second result decides.
			if (!m_wrapper.Connect(Model.Driver, newConnectionInfo, Model.Wizard.Timeout, browse, isBitBucketServer, isAzureDevopsServer) &&
				Model.Driver.ToString() == "Team Foundation Server")
			{
				MetroMessageSC.Info(this, GuiStrings.TFS_SERVER_UNAVAILABLE);
				return false;
			}

			if (!m_wrapper.Connect(Model.Driver, newConnectionInfo, Model.Wizard.Timeout, browse, isBitBucketServer, isAzureDevopsServer))
			{
				ShowMessage(m_wrapper.ErrorMessage);
				return false;
			}

			// Recent connections are updated only after a successful connect.
			Model.RecentConnections.AddOrUpdate(Model.ConnectionInfo, Model.IsAzure(), Model.IsAmazon());

			return true;
		}

		private bool CheckConnection()
		{
			return Connect(true);
		}

		/// <summary>
		/// Connects without full validation (no folders are created), with browse set, and opens
		/// the project picker only after the progress form closes.
		/// </summary>
		private void BtnBrowseForProjectClick(object sender, EventArgs e)
		{
			var connectResult = false;
			try
			{
				ThrowExceptionOnMessage = true;

				ComparisonOptions.Utility.ShowProgress(this, GuiStrings.CONNECTING_, GuiStrings.OPENING_PROJECTS,
					(form) =>
					{
						DeleteLegacyFolder();

						connectResult = Connect(false, true);
					});
			}
			finally
			{
				ThrowExceptionOnMessage = false;
			}

			if (connectResult)
			{
				BeginInvoke(new MethodInvoker(SelectProject));
			}
		}

		/// <summary>
		/// Returns true even when the driver has no branches. A NotImplementedException from
		/// drivers without branch support is written to the console and still counts as success.
		/// </summary>
		private bool LoadBranches(ComboBoxEdit comboBoxEdit)
		{
			if (!Connect(false))
			{
				return false;
			}

			List<string> branchesList;
			try
			{
				branchesList = Model.Driver.Implementor.BranchesList;
				if (branchesList.Count > 0)
				{
					// Invoke, unlike BeginInvoke, waits until the combo box is filled on the UI
					// thread.
					if (comboBoxEdit.InvokeRequired)
					{
						comboBoxEdit.Invoke(new Action(() =>
						{
							FillBranches(comboBoxEdit, branchesList);
						}));
						return true;
					}
					else
					{
						FillBranches(comboBoxEdit, branchesList);
					}
				}
			}
			catch(NotImplementedException ex)
			{
				Console.WriteLine(ex);
			}
			return true;
		}

		/// <summary>
		/// Appends to the existing items, so callers clear the list first, as
		/// RefreshBranchesControl does.
		/// </summary>
		private static void FillBranches(ComboBoxEdit comboBoxEdit, List<string> branchesList)
		{
			foreach (var itemText in branchesList)
			{
				comboBoxEdit.Properties.Items.Add(itemText);
			}
			comboBoxEdit.ShowPopup();
		}

		/// <summary>
		/// Resets the combo box to the default branch, then loads branches under a progress form.
		/// Message and Info notices are shown directly, while other OperationMessageException types
		/// are rethrown to the outer handler, which keeps any OperationException for display after
		/// the form closes.
		/// </summary>
		internal void RefreshBranchesControl(ComboBoxEdit comboBoxEdit, string defaultBranch, string text)
		{
			comboBoxEdit.Properties.Items.Clear();
			comboBoxEdit.Text = defaultBranch;
			comboBoxEdit.ClosePopup();
			OperationException exception = null;
			try
			{
				ThrowExceptionOnMessage = true;

				ComparisonOptions.Utility.ShowProgress(this, GuiStrings.LOADING_, text,
					(form) =>
					{
						try
						{
							try
							{
								LoadBranches(comboBoxEdit);
							}
							catch (OperationMessageException ex)
							{
								if (ex.MessageType == MessageType.Message ||
									ex.MessageType == MessageType.Info)
								{
									MetroMessageSC.Message(this, ex.Message);
								}
								else
								{
									throw;
								}
							}
						}
						catch (OperationException operationException)
						{
							exception = operationException;
						}
					});
			}
			finally
			{
				// Whatever the outcome, the driver is logged out and the temporary LocalDataFolder
				// is deleted.
				ThrowExceptionOnMessage = false;
				Model.Driver.Implementor.Logout();
				if (Directory.Exists(Model.LocalDataFolder))
				{
					var directory = new DirectoryInfo(Model.LocalDataFolder)
					{
						Attributes = FileAttributes.Normal
					};

					DeleteDirectoryWithReadOnlyFiles(directory);
				}
			}

			if (exception != null)
			{
				ShowWarning(exception.Message);
			}
		}

		/// <summary>
		/// Reading Root can fail on connection or URL errors, which are reported as warnings before
		/// any dialog opens.
		/// </summary>
		private void SelectProject()
		{
			ISourceControlFolder root;
			try
			{
				root = Model.Driver.Implementor.Root;
			}
			catch (Common.SourceControl.Exceptions.SourceControlException ex)
			{
				ShowWarning(ex.Message);
				return;
			}
			catch (UriFormatException ex)
			{
				ShowWarning(ex.Message);
				return;
			}

			using (var form = new SelectProjectForm(this, root, NativeType))
			{
				// Preselects the current project path; only OK writes the choice back.
				form.SelectedPath = ProjectPath;

				switch (form.ShowDialog(this))
				{
					case DialogResult.OK:
						ProjectPath = form.SelectedPath;
						break;

					case DialogResult.Cancel:
						// Cancelling on Git forces the legacy folder deletion, bypassing
						// CanDeleteLegacyFolder.
						if (Model.Driver.Descriptor.SourceControlType == SCNativeType.GIT)
						{
							DeleteLegacyFolder(false);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Depth-first: children are deleted before their directory, and attributes are reset to
		/// Normal so read-only entries can be removed. On any failure the entry is retried once; if
		/// that also fails, a message names the path and the walk goes on.
		/// </summary>
		private void DeleteDirectoryWithReadOnlyFiles(FileSystemInfo fileSystemInfo)
		{
			var directory = fileSystemInfo as DirectoryInfo;
			try
			{
				if (directory != null)
				{
					var subFileSystemInfos = directory.GetFileSystemInfos();
					foreach (var subFileSystemInfo in subFileSystemInfos)
					{
						DeleteDirectoryWithReadOnlyFiles(subFileSystemInfo);
					}
				}

				fileSystemInfo.Attributes = FileAttributes.Normal;
				fileSystemInfo.Delete();
			}
			catch
			{
				try
				{
					fileSystemInfo.Attributes = FileAttributes.Normal;
					fileSystemInfo.Delete();
				}
				catch
				{
					ShowMessage("DeleteDirectoryWithReadOnlyFiles: Problem deleting file '" + fileSystemInfo.FullName + "'.");
				}
			}
		}

		public static bool HasEmptyProtocol(string url)
		{
			return HasProtocol(url);
		}

		protected internal static bool HasProtocol(string url, params string[] protocols)
		{
			if (String.IsNullOrEmpty(url))
			{
				return false;
			}

			var protocolSeparator = "://";
			var findProtocols = (protocols != null) && protocols.Length > 0;

			if (!url.Contains(protocolSeparator) && !findProtocols)
			{
				return true;
			}

			var splitUrl = url.Split(new[] { protocolSeparator }, StringSplitOptions.RemoveEmptyEntries);
			return protocols.Contains(splitUrl[0], StringComparer.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Treats any path containing ":\" as local: "C:\Repo" is true, "\\server\share" is false.
		/// </summary>
		public static bool IsLocalPath(string path)
		{
			return path.Contains(":\\");
		}

		/// <summary>
		/// Picks the control for the current repository type; the Ssh control defaults to null, and
		/// any other type throws.
		/// </summary>
		protected T GetCtrl<T>(T controlWeb, T controlFile, T controlSsh = null) where T : class
		{
			switch (RepoType)
			{
				case RepositoryType.Web:
					return controlWeb;
				case RepositoryType.File:
					return controlFile;
				case RepositoryType.Ssh:
					return controlSsh;
				default:
					throw new NotSupportedException();
			}
		}

		protected static string GetText(TextEdit control)
		{
			// A null control gives an empty string; text is trimmed, so "  x " becomes "x".
			return (control?.Text.Trim()) ?? string.Empty;
		}

		protected static void SetText(TextEdit textEdit, string value)
		{
			// These helpers ignore null controls, so subclasses can pass controls that a
			// repository type does not have; GetChecked returns false for null.
			if (textEdit != null)
				textEdit.Text = value;
		}

		protected static void SetEnabled(Control control, bool enable)
		{
			if (control != null)
				control.Enabled = enable;
		}

		protected static bool GetChecked(CheckEdit checkbox)
		{
			if (checkbox == null)
				return false;

			return checkbox.Checked;
		}

		protected static void SetChecked(CheckEdit checkBox, bool value)
		{
			if (checkBox != null)
				checkBox.Checked = value;
		}

		#endregion
	}
}
