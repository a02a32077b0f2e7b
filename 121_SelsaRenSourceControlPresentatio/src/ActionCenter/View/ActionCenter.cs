/*
 * Runs one shared panel that lists differences between a database and source control in a grid,
 * shows a merge-diff view of the selected item, and applies chosen changes to the database. The
 * Instance property builds the control under a lock and rebuilds it once the cached one is
 * disposed, and the private constructor wires grid, splitter and branch-combo events. When
 * applying, ApplyMigrationScripts first turns the grid's migration scripts into separate pre and
 * post script sets. ApplyToDatabase then builds one sync result for preview, asks for
 * confirmation, and runs the pre scripts, the main sync script, static data and the post scripts,
 * stopping at the first failure. Methods that touch controls re-run themselves on the control's
 * thread through Invoke when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff.Enums;
using SelsaRen.Common.MergeDiff.Model;
using SelsaRen.Common.MergeDiff.Utils;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Extensions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.UI.Controls;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Enums;
using SelsaRen.Diff.Engine.Scripting;
using SelsaRen.Diff.Model;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraWaitForm;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Services;
using SelsaRen.SourceControl.Domain.Settings;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.MergeDiffTool;
using SelsaRen.SourceControl.Presentation.MergeDiffTool.Configuration;
using SelsaRen.SourceControl.Presentation.ObjectSyncForm;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.SourceControl.Presentation.Theme;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
	[ComVisible(true)]
	public partial class ActionCenter : XtraUserControl
	{
		private const string BOTH = "Both";
		private readonly BindingSource m_bindingSource = new BindingSource();

		/// <summary>
		/// Readonly, so it is set only in the constructor, from the comment box colour after the
		/// designer has run; in design mode the constructor returns first and it keeps the default
		/// colour.
		/// </summary>
		private readonly Color m_textColor;
		private ActionCenterObject m_aco;
		/// <summary>
		/// Holds the one cached control; Instance replaces it when it is null or disposed.
		/// </summary>
		private static ActionCenter s_instance;
		private ImageCollection m_actionImageCollection;
		private int m_commitCount;
		private int m_conflictsCount;
		private GridControl gridDifferences;
		private GridView gridViewDifferences;
		private RepositoryItemImagedComboBoxEdit repoItemTypes;
		private RepositoryItemImagedComboBoxEdit repoItemAction;
		private GridColumn colType;
		private GridColumn colDatabaseColumn;
		private GridColumn colActionType;
		private GridColumn colSourceControlColumn;
		private GridColumn colSchema;
		private GridColumn colChangeType;
		private GridColumn colObjectPath;
		private GridColumn colResolveScript;
		private GridColumn colName;
		private GridColumn colMigrationScriptGuid;
		private GridColumn colEditedBy;
		private PanelControl pnlCommitPage;
		private PanelControl pnlWorkOfflineLabel;
		private PanelControl pnlConflict;
		private PanelControl pnlComment;
		private PanelControl pnlRefresh;
		private LabelControl lblChanges;
		private LabelControl lblMessage;
		private LabelControl lblActiveBranch;
		private LabelControl lblResolve;
		private LabelControl lblConflictExplanation;
		private LabelControl lblOffline;
		private LabelControl lblChangesCount;
		private LabelControl lblRefreshInfo;
		private SplitContainerControl splitContainer1;
		private RichEditControl txtComment;
		private SimpleButton btnApply;
		private SimpleButton btnRefresh;
		private SimpleButton btnUndo;
		private SimpleButton btnResolve;
		private ProgressBarControl uiProgressBar;
		private ToolTip toolTipMerge;
		private ToolTip toolTipWorkingOffline;
		private ContextMenuStrip contextMenuGrid;
		private ToolStripMenuItem contextChangeAction;
		private ToolStripMenuItem contextAddMigrationScripts;
		private ComboBoxEdit cmbActiveBranch;
		private ComboBoxEdit cmbConflict;
		private IContainer components;
		private ProgressPanel progressPanel1;
		private RibbonControl ribbonControl;
		private RibbonStatusBar ribbonStatusBar;
		private BarStaticItem statusDatabase;
		private BarStaticItem statusModel;
		private BarStaticItem statusScSystem;
		private BarStaticItem statusRepositoryPath;
		private BarStaticItem statusCollection;
		private BarStaticItem statusDepot;
		private ToolStripMenuItem selectAllToolStripMenuItem;
		private ToolStripMenuItem checkAllToolStripMenuItem;
		private ToolStripMenuItem uncheckAllToolStripMenuItem;
		private ToolStripMenuItem checkSelectedToolStripMenuItem;
		private ToolStripMenuItem uncheckSelectedToolStripMenuItem;
		private GridColumn colIsChecked;
		private RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private ToolTipController toolTipController;
		public ObjectsInGridHistory History = new ObjectsInGridHistory();

		/// <summary>
		/// Private, so callers get the control only through Instance. Any exception here is logged
		/// and swallowed, which can leave a control whose later wiring steps never ran.
		/// </summary>
		private ActionCenter()
		{
			try
			{
				InitializeComponent();
				SetTypeImages();
				SetActionImages();
				SetIcons();
				// In the designer, only images and icons are set up, and the runtime handlers
				// below are never attached.
				if (ControlsHelper.IsInDesignMode(this))
				{
					return;
				}

				toolTipMerge.SetToolTip(cmbConflict, GUIStrings.SOLUTION_FOR_CONFLICT);
				MergeDiffTool.RemoveBordersFromNextPrev();
				MergeDiffTool.ShowSeparator(true);
				m_textColor = txtComment.ForeColor;
				gridViewDifferences.RowClick += GridViewDifferencesClick;
				gridViewDifferences.MouseUp += GridViewDifferencesMouseUp;
				gridViewDifferences.MouseDown += GridViewDifferencesMouseDown;
				splitContainer1.SizeChanged += SplitContainer1SizeChanged;
				// Keeps the branch combo in step with the event's value, and writes the text only
				// when it differs from what the combo already shows.
				ActiveBranchChanged += activeBranch =>
				{
					if (activeBranch != cmbActiveBranch.Text)
					{
						cmbActiveBranch.Text = activeBranch;
					}
				};
				// Hides a visible hint before the branch dropdown opens.
				cmbActiveBranch.BeforePopup += (o, args) =>
				{
					if (toolTipController.ActiveTipState == ToolTipControllerState.TipVisible)
					{
						toolTipController.HideHint();
					}
				};
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

		public string ActiveDatabase { get; private set; }

		public string ActiveServer { get; private set; }

		/// <summary>
		/// Yields null when the grid's data source is not a List of ActionCenterObject. The Where
		/// is lazy, so the flags are read when the caller enumerates, not when the property is
		/// read.
		/// </summary>
		private IEnumerable<ActionCenterObject> CheckedObjectsForActionCenter
		{
			get
			{
				var list = gridDifferences.DataSource as List<ActionCenterObject>;
				return list?.Where(o => o.CheckedForProcessing);
			}
		}

		/// <summary>
		/// True when any row in the grid's list has the commit-to-source-control action; false when
		/// there is no such list.
		/// </summary>
		public bool HasPendingChanges()
		{
			var list = gridDifferences.DataSource as List<ActionCenterObject>;
			return list?.Any(o => o.ActionType == Domain.ActionType.CommitToSourceControl) ?? false;
		}

		public string Comment
		{
			get
			{
				// When a comment is required and ApplyButtonActionArrowChange returns true, the
				// raw text is returned even if it is empty. Otherwise empty text falls back to the
				// default comment: RequireComment false and "" gives DEFAULT_COMMENT.
				if (RequireComment && ApplyButtonActionArrowChange())
				{
					return txtComment.Text;
				}

				if (!string.IsNullOrEmpty(txtComment.Text))
				{
					return txtComment.Text;
				}

				return GUIStrings.DEFAULT_COMMENT;
			}
			set => txtComment.Text = value;
		}

		/// <summary>
		/// Always false; nothing in this class ever sets it.
		/// </summary>
		public bool InProgress => false;

		/// <summary>
		/// Gets the singleton instance of the ActionCenter class.
		/// </summary>
		public static ActionCenter Instance
		{
			get
			{
				lock (s_balanceLock)
				{
					// The null-conditional plus "?? true" treats both "never created" and
					// "disposed" as needing a new control.
					if (s_instance?.IsDisposed ?? true)
					{
						s_instance = new ActionCenter();
					}

					return s_instance;
				}
			}
		}

		public static DateTime LastActionCenterRefresh { get; set; }

		public LinkDatabaseInfo LinkDatabaseInfo { get; set; }

		public SelsaRen.SourceControlUI.UI.Controls.MergeDiffTool MergeDiffTool { get; set; }

		/// <summary>
		/// True while the refresh panel is shown.
		/// </summary>
		private bool MessageDisplayedInActionCenter => pnlRefresh.Visible;

		public string RefreshInfoMessageDisplayed { get; set; }

		public bool RequireComment { get; set; }

		public bool ShowComment { get; set; }

		public string ShowDiffAs { private get; set; }

		public bool ShowDiffsOnly { private get; set; }

		public event ActiveBranchChangedHandler ActiveBranchChanged;

		/// <summary>
		/// On no migration scripts, both returned dictionaries are empty but not null, so
		/// ApplyToDatabase can call Any and Values on them safely. Otherwise GetDeserializedScripts
		/// fills the pre result and the post out value, and the same script list is then passed
		/// with the change list to RemoveObjectsForPreMigScripts.
		/// </summary>
		public Dictionary<string, string> ApplyMigrationScripts(List<string> changesForDatabase, out Dictionary<string, string> syncScriptsPost)
		{
			if (!GetMigrationScripts().Any())
			{
				syncScriptsPost = new Dictionary<string, string>();
				return new Dictionary<string, string>();
			}

			var migrationScripts = GetMigrationScripts().ToList();

			var migrationScriptSyncScriptsPre =
				GetDeserializedScripts(migrationScripts, out syncScriptsPost);

			RemoveObjectsForPreMigScripts(migrationScripts, changesForDatabase);

			return migrationScriptSyncScriptsPre;
		}

		public bool ApplyToDatabase(List<string> scripts, string staticSyncScript,
			Dictionary<string, string> migrationScriptSyncScriptsPre, Dictionary<string, string> syncScriptsPost)
		{
			// Returns false without opening anything when all four inputs are empty. For example,
			// no scripts, a null static script and two empty dictionaries gives false.
			if (!(scripts.Any() || !string.IsNullOrEmpty(staticSyncScript) ||
				migrationScriptSyncScriptsPre.Any() || syncScriptsPost.Any()))
			{
				return false;
			}

			var applyToDatabaseGetScriptTelemetry =
				new FeatureSensor("Forms.ActionCenter.ApplyToDatabase", "OpeningGetChangesWindow");

			// Script errors stop the busy indicator and show the errors in the sync form instead
			// of the preview.
			var scripter = Domain.Common.DiffEngine.CreateScripter(scripts.ToList(), out var errors, LinkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath);

			if (errors.Any())
			{
				Initializer.Stop();
				ObjectSyncForm.ObjectSyncForm.ShowErrorsInForm(PresentationLayer.MainWindow, errors);
				return false;
			}
			
			var syncResult = LinkDatabaseInfo.DatabaseInfo.CurrentSession.CreateSyncResult(scripts, scripter);
			GetStaticDataSummary(staticSyncScript, syncResult);

			var synchronizationScripts = new List<string>();
			// Keeps the main script before the next lines overwrite SynchronizationScript with the
			// combined preview text. Only this main script is executed later, and the pre, static
			// and post parts run separately.
			var synchronizationScript = syncResult.SynchronizationScript;

			// The preview text is joined in this order: pre scripts, main script, post scripts,
			// static data.
			synchronizationScripts.AddRange(migrationScriptSyncScriptsPre.Values);
			synchronizationScripts.Add(syncResult.SynchronizationScript);
			synchronizationScripts.AddRange(syncScriptsPost.Values);
			synchronizationScripts.Add(staticSyncScript);

			syncResult.SynchronizationScript = string.Join(Environment.NewLine, synchronizationScripts.ToArray()).Trim();

			// Each pre script gets an Order of long.MinValue and each post script long.MaxValue,
			// the lowest and highest Order values any summary can have.
			foreach (var synchronizationTitlePre in migrationScriptSyncScriptsPre.Keys)
			{
				syncResult.Summaries.Add(new Summary("Migration script " + synchronizationTitlePre,
					ScriptActionType.Execute, new ServerRole { Order = long.MinValue }));
			}

			foreach (var synchronizationTitlePost in syncScriptsPost.Keys)
			{
				syncResult.Summaries.Add(new Summary("Migration script " + synchronizationTitlePost,
					ScriptActionType.Execute, new ServerRole { Order = long.MaxValue }));
			}

			//Split to remove single GO statements
			staticSyncScript = string.Join(";", MsSQLConnection.SplitScriptByGo(staticSyncScript).Select(o => o.Statement.Trim()).Where(a => !string.IsNullOrEmpty(a)));

			// Both the telemetry sensor and the busy indicator end before the modal preview, so
			// waiting on the user is not counted or covered.
			applyToDatabaseGetScriptTelemetry.Dispose();
			Initializer.Stop();

			var ob = ObjectSyncForm.ObjectSyncForm.ShowForm(syncResult);
			// Any result other than OK skips execution and returns false.
			if (ob == DialogResult.OK)
			{
				try
				{
					Initializer.Start(GUIStrings.APPLYING);

					// Runs in this order: pre scripts, main script, static data, then post
					// scripts. Each step returns false on failure, so later steps do not run.
					if (!ApplyPreMigrationScripts(migrationScriptSyncScriptsPre))
					{
						return false;
					}

					if (!LinkDatabaseInfo.DatabaseInfo.CurrentSession.ExecuteScript(synchronizationScript, false, true))
					{
						return false;
					}

					var applyStaticDataTelemetry =
						new FeatureSensor("Forms.ActionCenter.ApplyToDatabase", "Applying_static_data");

					var staticDataApplied = LinkDatabaseInfo.DatabaseInfo.CurrentSession.ExecuteScript(staticSyncScript, true, false);

					applyStaticDataTelemetry.Dispose();

					if (!staticDataApplied)
					{
						return false;
					}

					// Post scripts run in dictionary order, and the first failure ends the method.
					foreach (var script in syncScriptsPost.Values)
					{
						if (!LinkDatabaseInfo.DatabaseInfo.CurrentSession.ExecuteScript(script, true, false))
						{
							return false;
						}
					}

					return true;
				}
				catch (Exception ex)
				{
					// Exceptions are logged and fall through to the final false.
					AddinLogger.Instance.Exception(ex);
				}
			}

			return false;
		}

		/// <summary>
		/// Through the short-circuit "||", the first failing script skips all later ones: with A
		/// failing, B is never executed. If the user chooses Yes, the indicator restarts and true
		/// is returned even though the skipped scripts never ran.
		/// </summary>
		private bool ApplyPreMigrationScripts(Dictionary<string, string> migrationScriptSyncScriptsPre)
		{
			var prefailed = false;

			foreach (var script in migrationScriptSyncScriptsPre.Values)
			{
				prefailed = prefailed || !LinkDatabaseInfo.DatabaseInfo.CurrentSession.ExecuteScript(script, true, false);
			}

			if (prefailed)
			{
				WaitForInitializerToStart();
				Initializer.Stop();

				if (MetroMessage.Question(PresentationLayer.MainWindow,
					    GUIStrings.SYNC_SC_DATABASE_CONTINUE_EXECUTION, MessageBoxButtons.YesNo) != DialogResult.Yes)
				{
					AddinLogger.Instance.Warning("Applying pre migration scripts failed. Applying to database stopped");
					return false;
				}

				Initializer.Start(string.Empty);
			}

			return true;
		}

		/// <summary>
		/// Spins until the busy indicator reports started, then waits half a second, so the Stop
		/// that follows does not run before Start has taken effect. This blocks the calling thread
		/// while it spins.
		/// </summary>
		private static void WaitForInitializerToStart()
		{
			do
			{

			} while (!Initializer.Started);

			Thread.Sleep(500);
		}

		public void CompareScripts(string databaseScript, string sourceControlScript, bool isStaticData = false)
		{
			try
			{
				// Different-rows-only mode applies only to static data, and only when the option
				// is on.
				var diffOnly = isStaticData && NewApplicationOptions.Instance.ActionCenter.ShowDifferentRowsOnly;
				MergeDiffTool.CompareScripts(databaseScript, sourceControlScript, diffOnly);
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

		public void CreateActionCenter()
		{
			try
			{
				EventHandlerHelper.ActionCenterWindow.Invoke(this);
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

		/// <summary>
		/// When called off the UI thread, it re-runs itself through Invoke and casts the result.
		/// Errors are logged and rethrown.
		/// </summary>
		public List<ActionCenterObject> GetActionCenterDataSource()
		{
			try
			{
				if (gridDifferences.InvokeRequired)
				{
					return gridDifferences.Invoke(new Func<List<ActionCenterObject>>(GetActionCenterDataSource)) as List<ActionCenterObject>;
				}

				return gridDifferences.DataSource as List<ActionCenterObject>;
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		/// <summary>
		/// Returns the first row whose migration script Guid matches, or null when none matches or
		/// there is no list.
		/// </summary>
		public ActionCenterObject GetActionCenterObjectWithAttachedMigrationScript(Guid migrationScriptGuid)
		{
			var list = gridDifferences.DataSource as List<ActionCenterObject>;
			return list?.Where(o => o.MigrationScriptGuid == migrationScriptGuid).FirstOrDefault();
		}

		/// <summary>
		/// Sets the offline label from the link's offline flag and returns at once when the link is
		/// already online. Otherwise it deletes the local source-control root, empties the
		/// database's local folder, remaps the repository, and copies the project folder into the
		/// database folder. Only then does it clear the offline flag and refresh.
		/// </summary>
		public void GoOnline(LinkDatabaseInfo linkDatabaseInfo)
		{
			SetWorkingOfflineLabel(!linkDatabaseInfo.IsLinkedInOffline, true);
			if (!linkDatabaseInfo.IsLinkedInOffline)
			{
				return;
			}

			try
			{
				Initializer.Start(GUIStrings.GOING_ONLINE);

				IOHelper.DeleteDirectory(linkDatabaseInfo.SourceControlConnectionInfo.LocalRootPath, true);
				IOHelper.CleanDirectory(linkDatabaseInfo.DatabaseInfo.LocalPath, true);

				var result = SourceControlDriver.Driver(linkDatabaseInfo.SourceControlConnectionInfo).InvokeSafe(sc =>
				{
					return sc.MapRepository();
				});

				// A failed mapping stops here and logs, and the link stays marked offline.
				if (result == false)
				{
					Initializer.Stop();
					AddinLogger.Instance.Error("Mapping repository did not succeeded");
					return;
				}

				IOHelper.CopyDirectory(linkDatabaseInfo.SourceControlConnectionInfo.LocalProjectPath,
					linkDatabaseInfo.DatabaseInfo.LocalPath, true, false);

				Initializer.Stop();

				LinkDatabaseInfo.IsLinkedInOffline = false;
				RefreshActionCenter(false);
			}
			catch (Exception ex)
			{
				Initializer.Stop();
				AddinLogger.Instance.Exception(ex);
			}
		}

		public event GridViewDifferencesFocusedRowChangedHandler GridExDifferencesSelection;

		/// <summary>
		/// Marshals onto the UI thread, hides the comment block only if it is visible, and clears
		/// the change count.
		/// </summary>
		public void HideCommentAndChangesLabel()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(HideCommentAndChangesLabel));
				return;
			}

			try
			{
				if (pnlComment.Visible)
				{
					HideCommentBlock();
				}

				lblChangesCount.Text = string.Empty;
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		public void HideConflictControls()
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(HideConflictControls));
				return;
			}

			try
			{
				MergeDiffTool.ShowSeparator(true);
				pnlConflict.Visible = false;
				pnlConflict.BackColor = Color.Transparent;
				lblResolve.Visible = false;
				cmbConflict.Visible = false;
				btnResolve.Visible = false;
				lblConflictExplanation.Visible = false;
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		public void LoadActionCenterOptions()
		{
			var connectionInfo = LinkDatabaseInfo.SourceControlConnectionInfo;

			// Both flags need the source-control driver to support a comment box. Without it they
			// are false even if a check-in policy is set; with it, either the option or the policy
			// turns the flag on.
			RequireComment = SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc => sc.SupportCommentTextBox()) &&
			                 (NewApplicationOptions.Instance.ActionCenter.RequireComments || connectionInfo.CheckInPolicy);

			ShowComment = SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc => sc.SupportCommentTextBox()) &&
			              (NewApplicationOptions.Instance.ActionCenter.ShowCommentBlock ||
			               connectionInfo.CheckInPolicy);

			ShowDiffsOnly = NewApplicationOptions.Instance.ActionCenter.ShowDifferentRowsOnly;
			ShowDiffAs = NewApplicationOptions.Instance.ActionCenter.ShowDifferencesAs.ToString();
		}

		public event EventHandler<ObjectEventArgs> OpenNewQueryWindow;

		/// <summary>
		/// Resets merge-panel state and the progress bar before a load. The server and database
		/// comparison must run before ActiveServer and ActiveDatabase are updated, so grid filters
		/// are cleared only when the connection target changed.
		/// </summary>
		public void PrepareControlForLoadingData()
		{
			try
			{
				SelsaRen.Common.MergeDiff.Configuration.Configuration.INSTANCE.IsMergePanelVisible = false;
				ManageMergeDiffWindows(true, true);

				if (ActiveServer != LinkDatabaseInfo.DatabaseInfo.CurrentSession.ServerName ||
				    ActiveDatabase != LinkDatabaseInfo.DatabaseInfo.CurrentSession.DatabaseName)
				{
					gridViewDifferences.ClearColumnsFilter();
				}

				btnApply.Image = Icons.Commit.Small();
				btnApply.Tag = GUIStrings.COMMIT;

				ActiveServer = LinkDatabaseInfo.DatabaseInfo.CurrentSession.ServerName;
				ActiveDatabase = LinkDatabaseInfo.DatabaseInfo.CurrentSession.DatabaseName;
				uiProgressBar.Properties.Maximum = 100;
				uiProgressBar.EditValue = 0;
				// The edited-by column shows only for the shared database model.
				gridViewDifferences.Columns[GridColumns.EditedBy.ToString()].Visible =
					LinkDatabaseInfo.DatabaseInfo.DatabaseModel ==
					SelsaRen.Common.SC.Enums.DatabaseModel.Shared;
				
				FormatAndPopulateStatusBar();
			}
			catch (Exception ex)
			{
				// The catch resumes drawing so the control is not left frozen, then logs and
				// rethrows.
				ControlsHelper.ResumeDrawing(this);
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		/// <summary>
		/// Marshals onto the UI thread. The tooltip is set only when the offline label is shown,
		/// and its text depends on isScDistributed.
		/// </summary>
		public void SetWorkingOfflineLabel(bool connectionAvailable, bool isScDistributed)
		{
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(() => SetWorkingOfflineLabel(connectionAvailable, isScDistributed)));
				return;
			}

			try
			{
				if (!connectionAvailable)
				{
					SetLabelOfflineVisibleState(true);
					SetLabelOfflineTooltip(isScDistributed);
				}
				else
				{
					SetLabelOfflineVisibleState(false);
				}
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}
	}
}
