namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
	#region Using Directives
	using System;
	using System.Windows.Forms;
	
	using SelsaRen.Common.SourceControl.Interfaces;
	using SelsaRen.Common.SC;
	
	using SelsaRen.Common.SourceControl.UI.Properties;
	using SelsaRen.Common.UI;
	using DevExpress.XtraEditors;
	using DevExpress.Utils;
	using SelsaRen.Common.Logging;
	
	#endregion Using Directives

	/// <summary>
	/// Summary description for TFSLoginControl.
	/// </summary>
	internal partial class TfsLoginControl : BaseLoginControl
	{
		private const string PREFIX_HTTP = "http://";
		private const string PREFIX_HTTP_S = "https://";
		private const string DEFAULT_TFS_COLLECTION = "DefaultCollection";
		private const string VSO_ID = "visualstudio.com";

		#region Protected Properties

		/// <summary>
		/// Credentials are required only while Windows authentication is unchecked.
		/// </summary>
		protected override bool RequiresAuthentication => !chkUseWindowsAuthentication.Checked;

		protected override bool GetLatestForValidation => true;

		protected override bool SkipRepoStructureCheck => false;

		protected override bool CanSelectProjectPath => true;

		protected override bool RequiresProjectPath => true;

		/// <summary>
		/// Label validation applies only when the second option (index 1) of the version panel's
		/// radio group is selected.
		/// </summary>
		protected override bool LabelRequiresValidation => getVersion.radioGroup1.SelectedIndex == 1;

		protected override string LabelText => getVersion.cmbLabel.Text;

		protected override RepositoryType RepoType => RepositoryType.TFS2010;

		/// <summary>
		/// Reads as empty and ignores assignments; ValidateSettings also clears
		/// Model.ConnectionInfo.Repository to match.
		/// </summary>
		protected internal override string Repository
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		protected override string UserName
		{
			get
			{
				// Trimmed on read, so surrounding spaces typed by the user never reach the base
				// control.
				return edtUserName.Text.Trim();
			}
			set
			{
				edtUserName.Text = value;
			}
		}

		protected override string Password
		{
			get
			{
				return edtPassword.Text.Trim();
			}
			set
			{
				edtPassword.Text = value;
			}
		}

		protected override string KeyPairPath => string.Empty;

		protected internal override bool StoreEncryptedPassword
		{
			get
			{
				return chkStoreEncryptedPassword.Checked;
			}
			set
			{
				chkStoreEncryptedPassword.Checked = value;
			}
		}

		protected internal override string ProjectPath
		{
			get
			{
				return edtProject.Text.Trim();
			}
			set
			{
				edtProject.Text = value;
			}
		}
		#endregion Protected Properties

		#region Construction/Destruction

		public TfsLoginControl()
		{
			InitializeComponent();
			SetIcons();
			// The version panel's back reference can only be set after InitializeComponent has
			// created it.
			getVersion.ParentControl = this;
		}

		#endregion Construction/Destruction

		#region Protected Methods

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			InitBrowseForProject(edtProject);
			InitBtnTest(btnTest);
			chkUseWindowsAuthentication.CheckedChanged += ChkUseWindowsAuthenticationCheckedChanged;
		}

		protected override void SelectCurrentProjectControl()
		{
			SelectTextEdit(edtProject);
		}

		protected override void SelectCurrentRepositoryControl()
		{
		}

		internal override void SetCurrentEdtUserNameState(bool enable)
		{
			edtUserName.Enabled = enable;
		}

		internal override void SetCurrentEdtPasswordState(bool enable)
		{
			edtPassword.Enabled = enable;
		}

		internal override void SetCurrentStoreEncryptedPasswordState(bool enable)
		{
			chkStoreEncryptedPassword.Enabled = enable;
		}

		/// <summary>
		/// The credential check blocks only Visual Studio Online addresses that have an empty user
		/// name or password; other servers go on with blank credentials.
		/// </summary>
		protected override bool ValidateSettings(bool fullValidation)
		{
			if (!chkUseWindowsAuthentication.Checked)
			{
			    if ((string.IsNullOrEmpty(edtUserName.Text.Trim()) || string.IsNullOrEmpty(edtPassword.Text.Trim())) &&
			        IsVisualStudioOnline(edtServer.Text))
			    {
			        ShowMessage(GuiStrings.EnterSourceControlUserAndPass);
			        return false;
			    }
			}

			string serverText = edtServer.Text.Trim();
			if (!serverText.StartsWith(PREFIX_HTTP, StringComparison.OrdinalIgnoreCase) &&
				!serverText.StartsWith(PREFIX_HTTP_S, StringComparison.OrdinalIgnoreCase))
			{
				Model.ConnectionInfo.Server = PREFIX_HTTP + serverText;
			}
			else
			{
				Model.ConnectionInfo.Server = serverText;
			}

			if (!string.IsNullOrEmpty(edtProject.Text))
			{
				// For example, "$/Proj/Sub" becomes "\Proj\Sub". This value is appended to
				// SourceControlFolder, and also to LastChangesFolder unless the database model is
				// ModelFirst.
				string projectPath = edtProject.Text.Replace("$", string.Empty);
				projectPath = projectPath.Replace("/", "\\");
				Model.ConnectionInfo.ProjectPath = projectPath;

				if (Model.ConnectionInfo.DatabaseModel != DatabaseModel.ModelFirst)
				{
					Model.ConnectionInfo.LastChangesFolder = Model.ConnectionInfo.LastChangesFolder + projectPath;
				}
				Model.ConnectionInfo.SourceControlFolder = Model.ConnectionInfo.SourceControlFolder + projectPath;
			}

			if (!ValidateAndFormatCollections(fullValidation))
			{
				return false;
			}

			if (IsVisualStudioOnline(serverText))
			{
				edtServer.BeginInvoke(new MethodInvoker(() => cmbCollections.Text = DEFAULT_TFS_COLLECTION));
			}

			if (fullValidation)
			{
				// On full validation, the trimmed editor text replaces the rewritten path stored
				// above.
				Model.ConnectionInfo.ProjectPath = ProjectPath;
			}
			Model.ConnectionInfo.Repository = string.Empty;
			return true;
		}

		#endregion Protected Methods

		#region Private Methods

		private bool ValidateAndFormatCollections(bool fullValidation)
		{
			try
			{
				if (fullValidation)
				{
					// Set first as the fallback, so it remains when no later branch assignment
					// applies.
					Model.ConnectionInfo.Branch = DEFAULT_TFS_COLLECTION;
				}

				if (!string.IsNullOrEmpty(edtServer.Text) && !IsVisualStudioOnline(Model.ConnectionInfo.Server))
				{
					string[] deconstructedServer = Model.ConnectionInfo.Server.Split(new[] { @"/" },
						StringSplitOptions.RemoveEmptyEntries);
					if (deconstructedServer.Length > 3)
					{
						Model.ConnectionInfo.Server = deconstructedServer[0] + @"//" + deconstructedServer[1] + @"/" + deconstructedServer[2];
						string collection = deconstructedServer[3];
						if (fullValidation)
						{
							Model.ConnectionInfo.Branch = collection;
						}

						edtServer.BeginInvoke(new MethodInvoker(() => edtServer.Text = Model.ConnectionInfo.Server));
						edtServer.BeginInvoke(new MethodInvoker(() => cmbCollections.Text = collection));
					}
					else if (string.IsNullOrEmpty(cmbCollections.Text) && fullValidation)
					{
						// With no collection in either the address or the combo, full validation
						// fails and focus moves to the combo.
						edtServer.BeginInvoke(new MethodInvoker(() => cmbCollections.Select()));
						ShowInfo(GuiStrings.EnterTfsServerCollection);
						return false;
					}
					else if (fullValidation)
					{
						Model.ConnectionInfo.Branch = cmbCollections.Text;
					}
				}
				else if (fullValidation)
				{
					Model.ConnectionInfo.Branch = cmbCollections.Text;
				}

				if (IsVisualStudioOnline(Model.ConnectionInfo.Server))
				{
					if (Model.ConnectionInfo.Server.Contains(DEFAULT_TFS_COLLECTION))
					{
						// This cuts the address at the start of DefaultCollection, dropping the
						// name and anything after it.
						Model.ConnectionInfo.Server = Model.ConnectionInfo.Server.Substring(0,
							Model.ConnectionInfo.Server.IndexOf(DEFAULT_TFS_COLLECTION, StringComparison.Ordinal));
						edtServer.BeginInvoke(new MethodInvoker(() => edtServer.Text = Model.ConnectionInfo.Server));
					}

					// Visual Studio Online always receives DefaultCollection, overriding any
					// branch chosen above, even on partial validation.
					Model.ConnectionInfo.Branch = DEFAULT_TFS_COLLECTION;
					edtServer.BeginInvoke(new MethodInvoker(() => cmbCollections.Text = Model.ConnectionInfo.Branch));
				}

				return true;
			}
            catch (Exception ex)
            {
                // Any exception is logged and validation reports failure instead of propagating.
                Logger.Exception(ex);
            }

            return false;
        }

		private void BtnRefreshCollectionsClick(object sender, EventArgs e)
		{
			// Refreshing is refused for Visual Studio Online addresses, which support only the
			// default collection.
			if (IsVisualStudioOnline(edtServer.Text.Trim()))
			{
				ShowMessage(GuiStrings.VSO_SUPPORTS_ONLY_DEFAULT);
				return;
			}

			RefreshBranchesControl(cmbCollections, DEFAULT_TFS_COLLECTION, GuiStrings.COLLECTIONS_LOADING);
		}

		public override bool LoadOptions(bool isTypeChanged)
		{
			chkUseWindowsAuthentication.Visible = true;
			// With Windows authentication already checked, the credential editors are cleared and
			// disabled, and remembering the password is switched off.
			if (chkUseWindowsAuthentication.Checked)
			{
				edtUserName.Text = string.Empty;
				edtPassword.Text = string.Empty;
				edtUserName.Enabled = false;
				edtPassword.Enabled = false;
				chkStoreEncryptedPassword.Checked = false;
			}
			else if (string.IsNullOrEmpty(Model.ConnectionInfo.UserName) || !string.IsNullOrEmpty(edtUserName.Text))
			{
				// This branch runs when the model has no user name or the editor already holds
				// one. The box is checked first and then unchecked again if a user name exists; in
				// that case the editor keeps its own values, trimmed through the UserName and
				// Password getters.
				chkUseWindowsAuthentication.Checked = true;
				if (!string.IsNullOrEmpty(edtUserName.Text))
				{
					chkUseWindowsAuthentication.Checked = false;
					edtUserName.Text = UserName;
					edtPassword.Text = Password;
					chkStoreEncryptedPassword.Checked = StoreEncryptedPassword;
				}
				else
				{
					edtUserName.Text = string.Empty;
					edtPassword.Text = string.Empty;
					chkStoreEncryptedPassword.Checked = false;
				}
			}
			else
			{
				// Otherwise the stored model credentials fill the editors.
				chkUseWindowsAuthentication.Checked = false;
				edtUserName.Text = Model.ConnectionInfo.UserName;
				edtPassword.Text = Model.ConnectionInfo.Password;
				chkStoreEncryptedPassword.Checked = Model.ConnectionInfo.StoreEncryptedPassword;
			}

			// The version panel is shown only when the model asks for labels.
			lciGetVersion.ContentVisible = Model.ShowLabel;

			if (isTypeChanged)
			{
				InitTFS();
			}
			// Called directly because the property changes above may run before OnLoad has
			// attached the CheckedChanged handler.
			UpdateWindowsAuthLoginControlsState(chkUseWindowsAuthentication);
			return true;
		}

		private void InitTFS()
		{
			edtServer.Text = Model.ConnectionInfo.Server;
			edtProject.Text = Model.ConnectionInfo.ProjectPath;
			cmbCollections.Text = Model.ConnectionInfo.Branch;

			// An empty stored branch falls back to DefaultCollection.
			if (string.IsNullOrEmpty(cmbCollections.Text))
			{
				cmbCollections.Text = DEFAULT_TFS_COLLECTION;
			}
		}

		private void ChkUseWindowsAuthenticationCheckedChanged(object sender, EventArgs e)
		{
			UpdateWindowsAuthLoginControlsState(sender as CheckEdit);
		}
		
		private void UpdateWindowsAuthLoginControlsState(CheckEdit chkUseWindowsAuthentication)
		{
			// The editors are enabled when the sender is not a CheckEdit (null after the cast),
			// when the box is hidden, or when it is unchecked.
			var enable = (chkUseWindowsAuthentication == null || !chkUseWindowsAuthentication.Visible || !chkUseWindowsAuthentication.Checked);

			SetCurrentEdtUserNameState(enable);
			SetCurrentEdtPasswordState(enable);
			SetCurrentStoreEncryptedPasswordState(enable);
		}

		private bool IsVisualStudioOnline(string url)
		{
			// A plain, case-sensitive substring test; url must not be null.
			return url.Contains(VSO_ID);
		}

		private void SetIcons()
		{
			btnRefreshCollections.Image = IconsExtensions.Small(Icons.Refresh, BackColorType.Control);
			btnTest.Image = IconsExtensions.Small(Icons.Testing, BackColorType.Control);
			pbServerTooltip.Image = IconsExtensions.Small(Icons.Support, BackColorType.Control);
			// Button 0 is the glyph button added to the project editor by the designer.
			edtProject.Properties.Buttons[0].ImageOptions.Image = IconsExtensions.Small(Icons.Browse, BackColorType.Control);
		}
		
        private void pbServerTooltip_MouseHover(object sender, EventArgs e)
		{
            if (!(sender is PictureEdit)) return;

			if (!(sender is PictureEdit)) return;
			// A new tooltip is built on every hover and replaces the previous one.
			SuperToolTip superToolTip = new SuperToolTip();
			ToolTipItem toolTipItem = new ToolTipItem();
			superToolTip.Items.Add(toolTipItem);
			toolTipItem.Text = GuiStrings.TFS_TOOLTIP;
			pbServerTooltip.SuperTip = superToolTip;
		}

        #endregion Private Methods
    }
}
