/*
 * Shows stored health-check results for whatever server or folder is selected in the server tree:
 * a multi-select grid above, and detail tabs below for the focused row.
 * ServerManager_SelectionChanged stores the node, and ChangeSelectionOnServerExplorer turns it
 * into server ids. FillData then loads one view model per server into Health, and UpdateGrid
 * flattens those into HealthGridData rows. UpdateGrid drops rows according to the Passed, Issues
 * and Ignored flags that Filtering sets, then binds the rest. Rebinding or moving focus refreshes
 * the tabs through FillResultTab. SetIgnore writes ignore choices back into Health, saves each
 * server's view model and rebuilds the grid.
 */
using SelsaRen.Common.Shared.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.UI.Classes;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;
using Resources = SelsaRen.Manage.UI.Properties.Resources;
using SResources = SelsaRen.Manage.Shared.Properties.Resources;
using SelsaRen.Common.Documenter;
using DevExpress.Utils.Menu;

namespace SelsaRen.Manage.UI.Controls
{
    public partial class HealthControl : axBaseControl
    {
        /// <summary>
        /// The three filter flags start false, so before Filtering is called UpdateGrid keeps only
        /// rows that are not ignored and whose Result is neither "Pass" nor "Fail".
        /// </summary>
        private bool Passed { get; set; }

        private bool Issues { get; set; }

        private bool Ignored { get; set; }

        /// <summary>
        /// Static, so every new instance overwrites it with the vertical DPI read in its own
        /// constructor.
        /// </summary>
        public static float dy;

        private SelsaRen.Manage.UI.Classes.GridViewHelper m_gridViewHelper;

        public DevExpress.XtraGrid.Views.Grid.GridView GridView
        {
            get
            {
                return gvResults;
            }
        }

        /// <summary>
        /// Row handles of the rows ticked through the helper's checkbox column, not of the focused
        /// row.
        /// </summary>
        public int[] CheckedRows { get { return m_gridViewHelper.GetCheckedRows(); } }

        /// <summary>
        /// Replaced by each FillData call; SetIgnore edits these objects in place before saving
        /// them.
        /// </summary>
        public List<HealthCheckViewModel> Health = new List<HealthCheckViewModel>();

        /// <summary>
        /// Stays null until the first selection, and while null ChangeSelectionOnServerExplorer
        /// returns without loading anything.
        /// </summary>
        object m_selectedNode = null;

        public HealthControl()
        {
            InitializeComponent();

            // A short-lived Graphics object is created only to read the DPI and is disposed in the
            // finally block even if reading fails.
            Graphics graphics = CreateGraphics();
            try
            {
                dy = graphics.DpiY;
            }
            finally
            {
                graphics.Dispose();
            }
            // The helper supplies the checkbox multi-selection, so mouse clicks and header drawing
            // on the view are forwarded to it.
            m_gridViewHelper = new GridViewHelper(gvResults);
            m_gridViewHelper.SetupMultiSelection();

            this.gvResults.MouseDown += this.m_gridViewHelper.GridView_MouseDown;
            this.gvResults.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;

            // The Ignored column shows an icon when true and nothing when false, instead of a
            // standard check box.
            RepositoryItemCheckEdit _repositoryItemCheckEdit = gcResults.RepositoryItems.Add("CheckEdit") as RepositoryItemCheckEdit;

            _repositoryItemCheckEdit.PictureChecked = ((Common.UI.Icons)715).Small();
            _repositoryItemCheckEdit.PictureUnchecked = null;
            _repositoryItemCheckEdit.CheckStyle = (CheckStyles)16;

            gvResults.Columns["Ignored"].ColumnEdit = _repositoryItemCheckEdit;
            gcResults.RepositoryItems.Add(_repositoryItemCheckEdit);
        }

        public void ServerManager_SelectionChanged(object node)
        {
            m_selectedNode = node;

            ChangeSelectionOnServerExplorer();
        }

        public void ChangeSelectionOnServerExplorer()
        {
            var serverList = new List<int?>();

            object selectedNode = m_selectedNode;
            if (selectedNode == null)
            {
                return;
            }

            // The type test is exact, so a subclass of either info type falls through to the
            // message branch.
            if (selectedNode.GetType() == typeof(SqlServerInfo))
            {
                var sqlServer = (SqlServerInfo)selectedNode;
                if (sqlServer.Id.HasValue)
                {
                    serverList.Add(sqlServer.Id);
                }
            }
            else if (selectedNode.GetType() == typeof(FolderInfo))
            {
                var folder = (FolderInfo)selectedNode;
                // Snapshot servers and servers without an id are skipped, so a folder holding only
                // those yields an empty grid.
                serverList.AddRange(folder.Servers.Where(server => !server.IsSnapshot && server.Id.HasValue).Select(server => server.Id));
            }
            else
            {
                MetroMessage.Info(this, SResources.ErrorOnSelectedServerChanged);
                return;
            }

            FillData(serverList,Passed,Issues,Ignored);
        }

        public void FillData(List<int?> serverList, bool passed, bool issues , bool ignored)
        {
            // Rebuilt from scratch on every call. Servers for which the repository returns null
            // simply contribute no rows.
            Health = new List<HealthCheckViewModel>();
            if (serverList.Count > 0)
            {
                foreach (int? serverId in serverList)
                {
                    // The cast assumes every id has a value, which both branches of
                    // ChangeSelectionOnServerExplorer guarantee.
                    HealthCheckViewModel health = Classes.Controller.XController.Repository.GetHealthChecks((int)serverId);
                    if (health != null)
                    {
                        Health.Add(health);
                    }
                }
            }
            UpdateGrid();
        }

        private void UpdateGrid()
        {
            List<HealthGridData> healthGridData = new List<HealthGridData>();
            foreach (HealthCheckViewModel healths in Health)
            {
                foreach (ResultSetItemViewModel health in healths.ResultSet)
                {
                    // The grid shows only the first line of Description and the first
                    // comma-separated part of OwnerView; the full description goes to the
                    // Description tab. ExecutionTime is TimeElapsed divided by 10000 and formatted
                    // without decimals, so 123456 becomes "12".
                    healthGridData.Add(new HealthGridData()
                    {
                        Name = health.RuleName,
                        RuleId = health.RuleIDView,
                        Description = health.Description.Split('\n').FirstOrDefault(),
                        DescriptionFull = health.Description,
                        Result = health.Result,
                        Server = health.OwnerView.Split(',').FirstOrDefault(),
                        ServerId = healths.ServerId,
                        Severity = health.Severity,
                        Category = health.Category,
                        Checker =false,
                        DateCheck = healths.Time,
                        Advice = health.AdviceView,
                        FixSql = health.FixSQLView,
                        ExecutionTime = (Convert.ToDecimal(health.TimeElapsed) / 10000).ToString("0"),
                        ObjectType = health.ObjectType,
                        Database = health.DatabaseName,
                        ObjectName = health.ObjectName,
                        Ignored = health.IsIgnored,
                        Error = health.Error != null ? health.ErrorMessageView : "",
                        Message = health.NotesView,
                });
                }
            }

            // When Ignored is the only flag set, the grid keeps ignored rows whatever their
            // result. Otherwise each cleared flag removes its rows, so Passed alone keeps
            // non-ignored rows except "Fail" ones.
            if (Ignored && !Passed && !Issues)
            {
                healthGridData.RemoveAll(x => !x.Ignored);
            }
            else
            {
                if (!Ignored)
                {
                    healthGridData.RemoveAll(x => x.Ignored);
                }
                if (!Passed)
                {
                    healthGridData.RemoveAll(x => x.Result.Equals("Pass"));
                }
                if (!Issues)
                {
                    healthGridData.RemoveAll(x => x.Result.Equals("Fail"));
                }
            }
            
            // Assigning the data source raises DataSourceChanged, which refreshes the detail tabs
            // for the new focused row.
            gcResults.DataSource = healthGridData;
            if (gvResults.RowCount != 0)
            {
                gvResults.BestFitColumns();
                m_gridViewHelper.CheckColumnWidth(350);
            }
        }

        private void splitContainer_ClientSizeChanged(object sender, EventArgs e)
        {
            // The division runs before the multiplication, so a height of 481 gives 481 / 3 = 160,
            // then 320 pixels for the grid.
            splitContainer.SplitterPosition = splitContainer.Height / 3 * 2;
        }

        private void gvResults_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            FillResultTab();
        }

        private void gcResults_DataSourceChanged(object sender, EventArgs e)
        {
            FillResultTab();
        }

        private void FillResultTab()
        {
            var data = new HealthGridData();
            // With no focused row an empty HealthGridData blanks the tabs. If the cast fails, the
            // method returns and the tabs keep their previous values.
            try { data = gvResults.GetFocusedRow() != null ? (HealthGridData)gvResults.GetFocusedRow() : new HealthGridData(); }
            catch (Exception) { return; }
            lblRuleNameValue.Text = data.Name;
            lblObjectNameValue.Text = data.ObjectName;
            lblObjectTypeValue.Text = data.ObjectType;
            lblCategoryValue.Text = data.Category;
            lblResultValue.Text = data.Result;
            // The message area is collapsed from the layout when there is no text, rather than
            // shown empty.
            if (!string.IsNullOrEmpty(data.Message))
            {
                lcMessageValue.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                edtMessageValue.Text = data.Message;
            }
            else
            {
                lcMessageValue.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
            lblProcessedTimeValue.Text = data.ExecutionTime;
            lblServerValue.Text = data.Server;
            lblDatabaseValue.Text = data.Database;
            edtDescription.Text = data.DescriptionFull;
            lblVolationSeverityValue.Text = data.Severity;
            edtVolationAdvice.Text = data.Advice;
            EditFixSql.Text = data.FixSql;
            edtError.Text = data.Error;
        }

        public void SetIgnore(bool ignore)
        {
            int[] checkedrow = m_gridViewHelper.GetCheckedRows();
            List<HealthGridData> healthGridData = new List<HealthGridData>();


            // Rows are matched by rule id and server id rather than by object, because UpdateGrid
            // creates new HealthGridData instances each time. Every result with that rule on that
            // server is changed.
            foreach (var j in checkedrow)
            {
                healthGridData.Add((HealthGridData)gvResults.GetRow(j));
            }
            foreach (var item in Health)
            {
                foreach (var itemRes in item.ResultSet)
                {
                    if (healthGridData.Any(x => x.RuleId == itemRes.RuleIDView && x.ServerId == item.ServerId))
                    {
                        itemRes.IsIgnored = ignore;
                    }
                }
                // Each server's view model is saved, including those with no checked rows.
                Classes.Controller.XController.Repository.AddHealthCheck(item);
            }
            UpdateGrid();
        }

        public string GetFixSQL()
        {
            // With nothing selected, FirstOrDefault returns 0, which is the handle of the first
            // grid row.
            int gridRowHandle = gvResults.GetSelectedRows().FirstOrDefault();
            return ((HealthGridData)gvResults.GetRow(gridRowHandle)).FixSql;
        }


        public HealthGridData GetHealthData()
        {
            int gridRowHandle = gvResults.GetSelectedRows().FirstOrDefault();
            return (HealthGridData)gvResults.GetRow(gridRowHandle);
        }

        public int GetSelectedRowCount()
        {
            return gvResults.GetSelectedRows().Count();
        }

        public void Filtering(bool passed, bool issues, bool ignored)
        {
            Passed = passed;
            Issues = issues;
            Ignored = ignored;
            UpdateGrid();
        }

        public bool CheckSelectedActivities()
        {
            var checkedrow = m_gridViewHelper.GetCheckedRows();
            // Shows an information message and returns false when no row is ticked, so callers can
            // stop early.
            if (checkedrow.Length == 0)
            {
                MetroMessage.Info(this, Resources.NoSelectedRows);
                return false;
            }
            return true;
        }

        public void SetFocusedRow(int ruleId = 0)
        {
            // Reloads the data first, so the rule is located in the freshly bound grid.
            ChangeSelectionOnServerExplorer();
            gvResults.ClearSelection();
            // LocateByValue returns a negative handle when the rule id is not found, and the code
            // then falls back to row 0.
            int rowHandle = gvResults.LocateByValue("RuleId", ruleId) < 0 ? 0 : gvResults.LocateByValue("RuleId", ruleId);
            gvResults.SelectRow(rowHandle);
            gvResults.FocusedRowHandle = rowHandle;
            this.gvResults.MakeRowVisible(rowHandle);
        }

        #region Printing

        /// <summary>
        /// Grid printouts are always set to landscape orientation.
        /// </summary>
        private void gvResults_PrintInitialize(object sender, DevExpress.XtraGrid.Views.Base.PrintInitializeEventArgs e)
        {
            (e.PrintingSystem as DevExpress.XtraPrinting.PrintingSystemBase).PageSettings.Landscape = true;
        }
            #endregion
    }
}
