// The action center's designer half: the toolbar (changes, active branch, refresh, undo, apply), the refresh notice,
// the differences grid with its context menu, the comment box and the conflict bar over the compare pane (200's
// MergeDiffTool), and the status bar.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraWaitForm;
using SelsaRen.Common.SourceControl.UI.Controls;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
	public partial class ActionCenter
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pnlCommitPage = new PanelControl();
			this.lblChanges = new LabelControl();
			this.lblChangesCount = new LabelControl();
			this.lblActiveBranch = new LabelControl();
			this.cmbActiveBranch = new ComboBoxEdit();
			this.btnRefresh = new SimpleButton();
			this.btnUndo = new SimpleButton();
			this.btnApply = new SimpleButton();
			this.pnlWorkOfflineLabel = new PanelControl();
			this.lblOffline = new LabelControl();
			this.pnlRefresh = new PanelControl();
			this.lblRefreshInfo = new LabelControl();
			this.splitContainer1 = new SplitContainerControl();
			this.gridDifferences = new GridControl();
			this.gridViewDifferences = new GridView();
			this.colIsChecked = new GridColumn();
			this.colType = new GridColumn();
			this.colSchema = new GridColumn();
			this.colName = new GridColumn();
			this.colDatabaseColumn = new GridColumn();
			this.colActionType = new GridColumn();
			this.colSourceControlColumn = new GridColumn();
			this.colChangeType = new GridColumn();
			this.colEditedBy = new GridColumn();
			this.colObjectPath = new GridColumn();
			this.colResolveScript = new GridColumn();
			this.colMigrationScriptGuid = new GridColumn();
			this.repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
			this.repoItemTypes = new RepositoryItemImagedComboBoxEdit();
			this.repoItemAction = new RepositoryItemImagedComboBoxEdit();
			this.contextMenuGrid = new ContextMenuStrip(this.components);
			this.contextChangeAction = new ToolStripMenuItem();
			this.contextAddMigrationScripts = new ToolStripMenuItem();
			this.selectAllToolStripMenuItem = new ToolStripMenuItem();
			this.checkAllToolStripMenuItem = new ToolStripMenuItem();
			this.uncheckAllToolStripMenuItem = new ToolStripMenuItem();
			this.checkSelectedToolStripMenuItem = new ToolStripMenuItem();
			this.uncheckSelectedToolStripMenuItem = new ToolStripMenuItem();
			this.pnlComment = new PanelControl();
			this.txtComment = new RichEditControl();
			this.pnlConflict = new PanelControl();
			this.lblResolve = new LabelControl();
			this.cmbConflict = new ComboBoxEdit();
			this.btnResolve = new SimpleButton();
			this.lblConflictExplanation = new LabelControl();
			this.lblMessage = new LabelControl();
			this.uiProgressBar = new ProgressBarControl();
			this.progressPanel1 = new ProgressPanel();
			this.MergeDiffTool = new SelsaRen.SourceControlUI.UI.Controls.MergeDiffTool();
			this.ribbonControl = new RibbonControl();
			this.ribbonStatusBar = new RibbonStatusBar();
			this.statusDatabase = new BarStaticItem();
			this.statusModel = new BarStaticItem();
			this.statusScSystem = new BarStaticItem();
			this.statusRepositoryPath = new BarStaticItem();
			this.statusCollection = new BarStaticItem();
			this.statusDepot = new BarStaticItem();
			this.toolTipMerge = new ToolTip(this.components);
			this.toolTipWorkingOffline = new ToolTip(this.components);
			this.toolTipController = new ToolTipController();
			this.SuspendLayout();
			// 
			// pnlCommitPage
			// 
			this.pnlCommitPage.Dock = DockStyle.Top;
			this.pnlCommitPage.Height = 34;
			this.pnlCommitPage.Controls.Add(this.lblChanges);
			this.pnlCommitPage.Controls.Add(this.lblChangesCount);
			this.pnlCommitPage.Controls.Add(this.lblActiveBranch);
			this.pnlCommitPage.Controls.Add(this.cmbActiveBranch);
			this.pnlCommitPage.Controls.Add(this.pnlWorkOfflineLabel);
			this.pnlCommitPage.Controls.Add(this.btnRefresh);
			this.pnlCommitPage.Controls.Add(this.btnUndo);
			this.pnlCommitPage.Controls.Add(this.btnApply);
			this.lblChanges.Location = new Point(5, 9);
			this.lblChanges.Text = "Changes:";
			this.lblChangesCount.Location = new Point(60, 9);
			this.lblActiveBranch.Location = new Point(160, 9);
			this.lblActiveBranch.Text = "Branch:";
			this.cmbActiveBranch.Location = new Point(210, 6);
			this.cmbActiveBranch.Width = 160;
			this.cmbActiveBranch.SelectedIndexChanged += new System.EventHandler(this.CmbActiveBranchSelectedIndexChanged);
			this.pnlWorkOfflineLabel.Location = new Point(380, 4);
			this.pnlWorkOfflineLabel.Size = new Size(110, 26);
			this.pnlWorkOfflineLabel.Visible = false;
			this.pnlWorkOfflineLabel.Controls.Add(this.lblOffline);
			this.lblOffline.Location = new Point(3, 5);
			this.lblOffline.Text = "Working offline";
			this.lblOffline.Click += new System.EventHandler(this.LblOfflineClick);
			this.lblOffline.MouseHover += new System.EventHandler(this.LabelOfflineMouseHover);
			this.lblOffline.MouseLeave += new System.EventHandler(this.LabelOfflineMouseLeave);
			this.btnRefresh.Dock = DockStyle.Right;
			this.btnRefresh.Width = 80;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.BtnRefreshClick);
			this.btnUndo.Dock = DockStyle.Right;
			this.btnUndo.Width = 80;
			this.btnUndo.Text = "Undo";
			this.btnUndo.Click += new System.EventHandler(this.BtnUndoClick);
			this.btnApply.Dock = DockStyle.Right;
			this.btnApply.Width = 100;
			this.btnApply.Text = "Apply";
			this.btnApply.Click += new System.EventHandler(this.BtnApplyClick);
			// 
			// pnlRefresh
			// 
			this.pnlRefresh.Dock = DockStyle.Top;
			this.pnlRefresh.Height = 36;
			this.pnlRefresh.Visible = false;
			this.pnlRefresh.Controls.Add(this.lblRefreshInfo);
			this.pnlRefresh.MouseClick += new MouseEventHandler(this.PnlRefreshMouseClick);
			this.lblRefreshInfo.Location = new Point(5, 11);
			this.lblRefreshInfo.Click += new System.EventHandler(this.LblRefreshInfoClick);
			// 
			// gridDifferences
			// 
			this.gridDifferences.Dock = DockStyle.Fill;
			this.gridDifferences.MainView = this.gridViewDifferences;
			this.gridDifferences.ContextMenuStrip = this.contextMenuGrid;
			this.gridDifferences.ToolTipController = this.toolTipController;
			this.gridDifferences.RepositoryItems.AddRange(new RepositoryItem[] { this.repositoryItemCheckEdit1, this.repoItemTypes, this.repoItemAction });
			this.gridDifferences.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewDifferences });
			this.gridViewDifferences.GridControl = this.gridDifferences;
			this.gridViewDifferences.Columns.AddRange(new GridColumn[] { this.colIsChecked, this.colType, this.colSchema, this.colName,
				this.colDatabaseColumn, this.colActionType, this.colSourceControlColumn, this.colChangeType, this.colEditedBy,
				this.colObjectPath, this.colResolveScript, this.colMigrationScriptGuid });
			this.gridViewDifferences.RowCellStyle += new RowCellStyleEventHandler(this.GridViewDifferencesRowCellStyle);
			this.gridViewDifferences.ShowCustomizationForm += new System.EventHandler(this.GridViewDifferencesShowCustomizationForm);
			SetColumn(this.colIsChecked, "CheckedForProcessing", "", 0, this.repositoryItemCheckEdit1);
			SetColumn(this.colType, "Type", "Type", 1, this.repoItemTypes);
			SetColumn(this.colSchema, "Schema", "Schema", 2, null);
			SetColumn(this.colName, "Name", "Name", 3, null);
			SetColumn(this.colDatabaseColumn, "DatabaseColumn", "Database", 4, null);
			SetColumn(this.colActionType, "ActionType", "Action", 5, this.repoItemAction);
			SetColumn(this.colSourceControlColumn, "SourceControlColumn", "Source control", 6, null);
			SetColumn(this.colChangeType, "ChangeType", "Change", 7, null);
			SetColumn(this.colEditedBy, "EditedBy", "Edited by", 8, null);
			SetColumn(this.colObjectPath, "LocalScriptPath", "Path", -1, null);
			SetColumn(this.colResolveScript, "Script", "Script", -1, null);
			SetColumn(this.colMigrationScriptGuid, "MigrationScriptGuid", "Migration script", -1, null);
			// 
			// contextMenuGrid
			// 
			this.contextMenuGrid.Items.AddRange(new ToolStripItem[] { this.contextChangeAction, this.contextAddMigrationScripts,
				this.selectAllToolStripMenuItem, this.checkAllToolStripMenuItem, this.uncheckAllToolStripMenuItem,
				this.checkSelectedToolStripMenuItem, this.uncheckSelectedToolStripMenuItem });
			this.contextMenuGrid.ItemClicked += new ToolStripItemClickedEventHandler(this.ContextMenuItemClicked);
			this.contextChangeAction.Text = "Change action";
			this.contextAddMigrationScripts.Text = "Add migration script";
			this.selectAllToolStripMenuItem.Text = "Select all";
			this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.SelectAllDifferencesForCommit);
			this.checkAllToolStripMenuItem.Text = "Check all";
			this.checkAllToolStripMenuItem.Click += new System.EventHandler(this.CheckAllDifferencesForCommit);
			this.uncheckAllToolStripMenuItem.Text = "Uncheck all";
			this.uncheckAllToolStripMenuItem.Click += new System.EventHandler(this.UncheckAllRowsDifferencesForCommit);
			this.checkSelectedToolStripMenuItem.Text = "Check selected";
			this.checkSelectedToolStripMenuItem.Click += new System.EventHandler(this.CheckSelectedRowDifferencesForCommit);
			this.uncheckSelectedToolStripMenuItem.Text = "Uncheck selected";
			this.uncheckSelectedToolStripMenuItem.Click += new System.EventHandler(this.UncheckSelectedRowDifferencesForCommit);
			// 
			// pnlComment
			// 
			this.pnlComment.Dock = DockStyle.Bottom;
			this.pnlComment.Height = 60;
			this.pnlComment.Visible = false;
			this.pnlComment.Controls.Add(this.txtComment);
			this.txtComment.Dock = DockStyle.Fill;
			this.txtComment.BeforePagePaint += new BeforePagePaintEventHandler(this.RichEditControl_BeforePagePaint);
			this.txtComment.ContentChanged += new System.EventHandler(this.RichEditControl_ContentChanged);
			this.txtComment.GotFocus += new System.EventHandler(this.RichEditControl_FocusChanged);
			this.txtComment.LostFocus += new System.EventHandler(this.RichEditControl_FocusChanged);
			this.txtComment.TextChanged += new System.EventHandler(this.TxtCommentTextChanged);
			// 
			// pnlConflict
			// 
			this.pnlConflict.Dock = DockStyle.Top;
			this.pnlConflict.Height = 34;
			this.pnlConflict.Visible = false;
			this.pnlConflict.Controls.Add(this.lblResolve);
			this.pnlConflict.Controls.Add(this.cmbConflict);
			this.pnlConflict.Controls.Add(this.btnResolve);
			this.pnlConflict.Controls.Add(this.lblConflictExplanation);
			this.lblResolve.Location = new Point(5, 9);
			this.lblResolve.Text = "Resolve:";
			this.cmbConflict.Location = new Point(60, 6);
			this.cmbConflict.Width = 160;
			this.cmbConflict.SelectedIndexChanged += new System.EventHandler(this.CmbConflictSelectedItemChanged);
			this.btnResolve.Location = new Point(230, 5);
			this.btnResolve.Width = 80;
			this.btnResolve.Text = "Resolve";
			this.btnResolve.Click += new System.EventHandler(this.BtnConfirmClick);
			this.lblConflictExplanation.Location = new Point(320, 9);
			// 
			// MergeDiffTool
			// 
			this.MergeDiffTool.Dock = DockStyle.Fill;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Horizontal = false;
			this.splitContainer1.Panel1.Controls.Add(this.gridDifferences);
			this.splitContainer1.Panel1.Controls.Add(this.pnlComment);
			this.splitContainer1.Panel2.Controls.Add(this.MergeDiffTool);
			this.splitContainer1.Panel2.Controls.Add(this.pnlConflict);
			// 
			// progress and message
			// 
			this.lblMessage.Dock = DockStyle.Bottom;
			this.lblMessage.Visible = false;
			this.uiProgressBar.Dock = DockStyle.Bottom;
			this.uiProgressBar.Height = 8;
			this.uiProgressBar.Visible = false;
			this.progressPanel1.Location = new Point(200, 150);
			this.progressPanel1.Size = new Size(246, 66);
			this.progressPanel1.Visible = false;
			// 
			// ribbonStatusBar
			// 
			this.ribbonControl.Visible = false;
			this.ribbonStatusBar.Ribbon = this.ribbonControl;
			this.ribbonStatusBar.Dock = DockStyle.Bottom;
			this.ribbonStatusBar.ItemLinks.Add(this.statusDatabase);
			this.ribbonStatusBar.ItemLinks.Add(this.statusModel);
			this.ribbonStatusBar.ItemLinks.Add(this.statusScSystem);
			this.ribbonStatusBar.ItemLinks.Add(this.statusRepositoryPath);
			this.ribbonStatusBar.ItemLinks.Add(this.statusCollection);
			this.ribbonStatusBar.ItemLinks.Add(this.statusDepot);
			// 
			// toolTipController
			// 
			this.toolTipController.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.ToolTipControllerGetActiveObjectInfo);
			// 
			// ActionCenter
			// 
			this.Controls.Add(this.progressPanel1);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.pnlRefresh);
			this.Controls.Add(this.pnlCommitPage);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.uiProgressBar);
			this.Controls.Add(this.ribbonStatusBar);
			this.Controls.Add(this.ribbonControl);
			this.Name = "ActionCenter";
			this.Size = new Size(900, 600);
			this.ResumeLayout(false);
		}

		private static void SetColumn(GridColumn column, string fieldName, string caption, int visibleIndex, RepositoryItem editor)
		{
			column.FieldName = fieldName;
			column.Name = fieldName;
			column.Caption = caption;
			column.ColumnEdit = editor;
			column.Visible = visibleIndex >= 0;
			column.VisibleIndex = visibleIndex;
		}
	}
}
