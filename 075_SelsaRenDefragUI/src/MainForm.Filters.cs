/*
 * Handles the main form's ribbon commands for reports, fragmentation filtering and index
 * maintenance. Report buttons store a report number in StatisticsController.ChooseReport, refresh
 * the current view and set the buttons' Down state so that only the chosen one stays pressed.
 * ActivateServerButton then sets the split panel and server report button from that number and
 * from the focused tree object. Deep analyze and fill factor read the selected indexes from
 * m_selectedView, offer to start the agent if it is not running, and call XController while a
 * progress overlay is shown. Tree filter checkboxes go through FilterTreeview, and grid filter
 * controls go through RefreshGrid.
 */
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.Reports.Controllers;
using SelsaRen.Defrag.UI.ViewModels;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Properties;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// Main form
    /// </summary>
    public partial class MainForm : RibbonForm
    {
      /// <summary>
      /// Shows the server report for the server that holds the focused tree object.
      /// </summary>
      private async void btnAllRegisteredObjects_ItemClick(object sender, ItemClickEventArgs e)
      {
        Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryReports, TelemetryStrings.FeatureReportServerObj,null);
        // Report number 6 makes ActivateServerButton hide Panel1, so only Panel2 is shown.
        StatisticsController.ChooseReport = 6;
        TreeListNode currentNode = objectTreeView1.FocusedNode;
        TreeListNode serverNode = new TreeListNode();

        // Walks up from the focused node. A Server node is used as it is, and a User node is
        // swapped for its first child. If neither kind is found, the loop ends above the root and
        // the newly constructed node is focused.
        while (currentNode != null)
        {
          SelsaRen.Defrag.UI.Controls.SqlObjectInfo objInfo = currentNode.Tag as SelsaRen.Defrag.UI.Controls.SqlObjectInfo;

          if (objInfo != null && objInfo.Type == SelsaRen.Defrag.UI.Controls.SqlObjectType.Server)
          {
            serverNode = currentNode;
            break;
          }
          else if (objInfo != null && objInfo.Type == SelsaRen.Defrag.UI.Controls.SqlObjectType.User)
          {
            serverNode = currentNode.Nodes.FirstOrDefault();
            break;
          }
          currentNode = currentNode.ParentNode;
        }
        objectTreeView1.FocusedNode = serverNode;
        // The server node is focused before the refresh, so the refreshed report is built for it.
        await (m_selectedView as IRefreshableControl).RefreshAsync(ScanDensityType);
        ActivateServerButton();
        btnTop10.Down = false;
        btnStatistics.Down = false;
        btnServerReport.Down = false;
        btnTotal.Down = false;         // when you click on Statistics and the go to Server statistics it keeps the button Statistics enabled
        btnAllRegisteredObjects.Down = true;
        splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel2;
      }

      // Waits for the refresh of the report view to end, then it changes the view
      private async void ChangeServerView(int view)
      {
        // Polls every 50 ms, so the view change cannot run while the report view is still
        // refreshing.
        MainForm.ReportView activitiesView = m_selectedView as MainForm.ReportView;
        while(!activitiesView.RefreshEnded)
        {
          await Task.Delay(50);
        }
        // Flips m_checkServerView and passes the new value on. Any value other than 1 becomes 1,
        // and 1 becomes 0.
        if (m_checkServerView != 1)
        {
          activitiesView.ChangeViewServer(1);
          m_checkServerView = 1;
        }
        else
        {
          activitiesView.ChangeViewServer(0);
          m_checkServerView = 0;
        }
      }

      private async void DeepAnalyze_Click(object sender, EventArgs e)
      {
        if (!CheckServers())
        {
          return;
        }

        // Only views that implement IMultiSelector<IndexViewModel> are handled. For any other view
        // the click does nothing.
        var viewIndices = m_selectedView as IMultiSelector<IndexViewModel>;

        if ( viewIndices != null )
        {
          var selected = viewIndices.Selected;
          if ( selected != null && selected.Length > 0)
          {
            // The id returned here is handed to FeatureExit once the analysis finishes.
            var id = Telemetry.Instance.FeatureEnter(TelemetryStrings.DeepAnalyzeStart, null);

            ShowProgress(Resources.Analyzing);
            try
            {
              // if agent is not running show message to run it
              if (!XController.Instance.IsAgentRunning())
              {
                // Progress is hidden before the modal question so it does not cover the dialog.
                // Answering No returns from inside the try block, so FeatureExit below is not
                // reached.
                HideProgress();
                if (MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Deep analyze"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                  TryStartAgent();
                  // The overlay is shown again after the agent start has been attempted, before
                  // the analysis runs.
                  ShowProgress(Resources.Analyzing);
                }
                else
                {
                  return;
                }
              }

              await XController.Instance.AnalyzeIndices(selected, ScanDensityType, true);
            }
            catch (Exception ex)
            {
              HideProgress();
              ExceptionUIHandler.HandleException(this, ex);  //Application crash - invalid source name
            }

            // Runs after the catch as well, so after an exception HideProgress is called twice.
            HideProgress();

            //Telemetry 
            var properties = new Dictionary<string, string>
            {
              {TelemetryStrings.IndexesNumber,selected.Length.ToString()}
            };

            // Reports how many indexes were analyzed; for example, three selected indexes send
            // "3".
            Telemetry.Instance.FeatureExit(id,properties);

          }
          else
          {
            MetroMessage.Info(this, Resources.NoSelectedIndexes);
          }
        }

      }

      /// <summary>
      /// Collects the distinct server, database, table and index names of the given indexes into
      /// one list. It then refreshes, one at a time, each tree node whose Name appears anywhere in
      /// that list. Matching uses the name alone, whatever the node's level.
      /// </summary>
      private async Task  UpdateTreeIcons(IndexViewModel[] indexes=null)
      {
        List<string> nodesString = new List<string>();
        nodesString.AddRange(indexes.Select(i => i.Server).Distinct());
        nodesString.AddRange(indexes.Select(i => i.Database).Distinct());
        nodesString.AddRange(indexes.Select(i => i.Table).Distinct());
        nodesString.AddRange(indexes.Select(i => i.Name).Distinct());
        var nodes =objectTreeView1.GetNodeList();
        foreach (var node in nodes)
        {
          var sqlData = node.Tag as SelsaRen.Defrag.UI.Controls.SqlObjectInfo;
          if (nodesString.Contains(sqlData.Name))
          {
            // Refreshed with SUMMARIZED density, whatever ScanDensityType currently is.
            await objectTreeView1.RefreshNodeAsync(node, ScanDensity.SUMMARIZED);
          }
        }



      }

      /// <summary>
      /// Switches the navigation to the new page, and for the fragmentation page also reloads the
      /// grid and the focused tree node.
      /// </summary>
      private async void ribbon_SelectedPageChanging(object sender, RibbonPageChangingEventArgs e)
      {
        await ClickNavigationBarItemAsync(e.Page, true, true);
        if (e.Page == rpFragmentation)
        {
          // RefreshGrid and RefreshOnStart are async void and are not awaited, so their work
          // overlaps.
          RefreshGrid(0);
          RefreshOnStart();                               //2017.01.26. If refresh is turned off, fragmentation would have fake data

        }

      }

      private async void RefreshOnStart()
      {
        await objectTreeView1.RefreshNodeAsync(objectTreeView1.FocusedNode, ScanDensityType);
      }

      private async void btnTop10_ItemClick(object sender, ItemClickEventArgs e)
      {
        Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryReports, TelemetryStrings.FeatureReportTotal, null);
        StatisticsController.ChooseReport = 5;
        await (m_selectedView as IRefreshableControl).RefreshAsync(ScanDensityType);
        ActivateServerButton();
        btnTotal.Down = false;
        btnStatistics.Down = false;
        btnServerReport.Down = false;   // when you click on Statistics and the go to Server statistics it keeps the button Statistics enabled
        btnTop10.Down = true;
        btnAllRegisteredObjects.Down = false;

      }

      private async void btnStatistics_ItemClick(object sender, ItemClickEventArgs e)
      {
        Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryReports, TelemetryStrings.FeatureReportTotal, null);
        StatisticsController.ChooseReport = 4;
        await (m_selectedView as IRefreshableControl).RefreshAsync(ScanDensityType);
        ActivateServerButton();
        btnTop10.Down = false;
        btnTotal.Down = false;      
        btnServerReport.Down = false;  // when you click on Statistics and the go to Server statistics it keeps the button Statistics enabled
        btnStatistics.Down = true;
        btnAllRegisteredObjects.Down = false;

      }

      private async void btnTotal_ItemClick(object sender, ItemClickEventArgs e)
      {
        Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryReports, TelemetryStrings.FeatureReportStatistics, null);
        StatisticsController.ChooseReport = 1;
        await (m_selectedView as IRefreshableControl).RefreshAsync(ScanDensityType);
        ActivateServerButton();
        btnTop10.Down = false;
        btnStatistics.Down = false;
        btnServerReport.Down = false;
        btnTotal.Down = true;
        btnAllRegisteredObjects.Down = false;
        m_checkServerView = 0;
      }

      /// <summary>
      /// Report 6 shows only Panel2, and every other report shows both panels. The server report
      /// button is visible only while a server node is focused. With nothing focused, the panels
      /// are still set but the button keeps its current visibility.
      /// </summary>
      private void ActivateServerButton()
      {
        if (StatisticsController.ChooseReport == 6)
        {
          splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel2;
        }
        else
        {
          splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
        }
        var info = objectTreeView1.FocusedObjectInfo;

        if (info == null)
        {
          return;
        }

        if ( info.Type == SelsaRen.Defrag.UI.Controls.SqlObjectType.Server)
        {
          btnServerReport.Visibility = BarItemVisibility.Always;
        }
        else
        {
          btnServerReport.Visibility = BarItemVisibility.Never;
        }
      }

      #region FilterTreeview

      /// <summary>
      /// Passes the three band checkboxes and both thresholds to the tree and lets it filter first.
      /// After that, each node's visibility is set again below.
      /// </summary>
      public void FilterTreeview()
      {
        objectTreeView1.ChangeThreshold(chkServerHigh.Checked,
          chkServerMedium.Checked, chkServerLow.Checked, m_settings.HighFragmentationStart, m_settings.MediumFragmentationStart);
        objectTreeView1.FilterNodes();

        var nodes = objectTreeView1.GetNodeList();
        foreach (TreeListNode node in nodes)
        {
          var data = node.Tag as SelsaRen.Defrag.UI.Controls.SqlObjectInfo;
          if (data == null)
          {
            // A node without SqlObjectInfo ends the whole loop, so the nodes after it keep their
            // earlier visibility.
            return;
          }
          // filter for not to show nodes if they are not under the threshold  
          node.Visible = false;
          if ((chkServerHigh.Checked && data.Fragmentation >= m_settings.HighFragmentationStart ))
          {
            node.Visible = true;
          }
          if ((chkServerMedium.Checked && data.Fragmentation >= m_settings.MediumFragmentationStart &&
                      data.Fragmentation < m_settings.HighFragmentationStart))
          {
            node.Visible = true;

          }
          if ((chkServerLow.Checked && data.Fragmentation < m_settings.MediumFragmentationStart))
          {
            node.Visible = true;
          }

          // show server nodes
          if (data.Type == SelsaRen.Defrag.UI.Controls.SqlObjectType.Server)
          {
            node.Visible = true;
          }
        }
      }

      #endregion

      /// <summary>
      /// Each of the three server band checkboxes re-runs the full tree filter.
      /// </summary>
      private void chkServerHigh_CheckedChanged(object sender, ItemClickEventArgs e)
      {
        FilterTreeview();
      }

      private void chkServerMedium_CheckedChanged(object sender, ItemClickEventArgs e)
      {
        FilterTreeview();

      }

      private void chkServerLow_CheckedChanged(object sender, ItemClickEventArgs e)
      {
        FilterTreeview();
      }

      /// <summary>
      /// Does nothing unless the focused node carries SqlObjectInfo. The argument i is the
      /// threshold percentage given to the grid filter; the level-based handlers pass 0, and
      /// threshold mode passes the spin value.
      /// </summary>
      public async void RefreshGrid(int i)
      {
        var data = objectTreeView1.FocusedNode?.Tag as SelsaRen.Defrag.UI.Controls.SqlObjectInfo;
        if (data != null)
        {
          var view = m_selectedView as FragmentationView;
          if (view != null)
          {
            ShowProgress(Resources.Refreshing);

            // The indexes are loaded first, and Filters is applied before the data source is
            // replaced, so the new rows are filtered with the current checkbox state.
            IndexViewModel[] indices = await GetIndicesForSelectedObject(data);
            view.FragmentationControl.Filters(chkFragLevel.Checked, chkHighFrag.Checked, chkMedFrag.Checked, chkLowFrag.Checked, chkThreshold.Checked, i);
           await view.FragmentationControl.UpdateDatasourceAsync(indices, CancellationToken.None);

            HideProgress();
          }
          else
          {
            // If the fragmentation view is not the current view, this navigates to its page and
            // loads no data here.
            await ClickNavigationBarItemAsync(rpFragmentation, false, false);
          }
        }
      }

      /// <summary>
      /// Switches the ribbon to level mode: the high, medium and low checkboxes are shown, the
      /// threshold spin and its labels are hidden, and the grid reloads with threshold 0.
      /// Unchecking does nothing here.
      /// </summary>
      private void chkFragLevel_CheckedChanged(object sender, ItemClickEventArgs e)
      {
        if(chkFragLevel.Checked==true)
        {
          chkHighFrag.Visibility = BarItemVisibility.Always;
          chkMedFrag.Visibility = BarItemVisibility.Always;
          chkLowFrag.Visibility = BarItemVisibility.Always;
          nupThreshold.Visibility = BarItemVisibility.Never;
          txtThreshold1.Visibility = BarItemVisibility.Never;
          txtThreshold2.Visibility = BarItemVisibility.Never;
          RefreshGrid(0);
        }
      }

      /// <summary>
      /// Switches to threshold mode, the reverse of level mode. The grid reloads with the spin
      /// editor's current value converted to Int16; for example, a value of 40 filters at 40.
      /// </summary>
      private void chkThreshold_CheckedChanged(object sender, ItemClickEventArgs e)
      {
        if (chkThreshold.Checked == true)
        {
          chkHighFrag.Visibility = BarItemVisibility.Never;
          chkMedFrag.Visibility = BarItemVisibility.Never;
          chkLowFrag.Visibility = BarItemVisibility.Never;
          nupThreshold.Visibility = BarItemVisibility.Always;
          txtThreshold1.Visibility = BarItemVisibility.Always;
          txtThreshold2.Visibility = BarItemVisibility.Always;
          var spinEdit = nupThreshold.EditValue;
          RefreshGrid(Convert.ToInt16(spinEdit));          //Filter isn't cleared with switch between light and severe mode (set percent of the frag from)
        }
      }

      /// <summary>
      /// The value comes from the editor that raised the event and is converted the same way as in
      /// threshold mode.
      /// </summary>
      private void repositoryItemSpinEdit2_ValueChanged(object sender, EventArgs e)
      {
        var spinEdit =((SpinEdit)sender).EditValue;
        RefreshGrid(Convert.ToInt16(spinEdit));

      }

      /// <summary>
      /// The high, medium and low checkboxes reload the grid with threshold 0, so only the band
      /// flags filter the rows.
      /// </summary>
      private void chkHighFrag_CheckedChanged(object sender, ItemClickEventArgs e)
      {
        RefreshGrid(0);
      }

      private void chkMedFrag_CheckedChanged(object sender, ItemClickEventArgs e)
      {
        RefreshGrid(0);
      }

      private void chkLowFrag_CheckedChanged(object sender, ItemClickEventArgs e)
      {
        RefreshGrid(0);
      }

      private void btnExportOptions_ItemClick(object sender, ItemClickEventArgs e)
      {
       
        // The dialog is modal, and its result is not used.
        ExportOptionsForm exportOptionsFormForm = new ExportOptionsForm();

        exportOptionsFormForm.ShowDialog();
      }

      private async void btnFillFactor_ItemClick(object sender, ItemClickEventArgs e)
      {
        if (!CheckServers())
        {
          return;
        }

        var viewIndices = m_selectedView as IMultiSelector<IndexViewModel>;
        // The null-conditional means a view that is not a multi-selector ends up in the
        // NoSelectedIndexes message below.
        var selected = viewIndices?.Selected;
        if ( selected != null && selected.Length > 0)
        {
          Telemetry.Instance.FeatureClick(SelsaRen.Defrag.Shared.Properties.TelemetryStrings.FragmentationTab, SelsaRen.Defrag.Shared.Properties.TelemetryStrings.FillFactor , null);

          SetFillFactorForm fillFactorForm = new SetFillFactorForm(selected);

          // Nothing is rebuilt unless the dialog closes with OK.
          if (fillFactorForm.ShowDialog() == DialogResult.OK)
          {
            ShowProgress("Setting fill factor");
            try
            {
              // if agent is not running show message to run it
              if (!XController.Instance.IsAgentRunning())
              {
                HideProgress();
                if (MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Rebuild"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                  TryStartAgent();
                  ShowProgress(Resources.Rebuilding);
                }
                else
                {
                  return;
                }
              }

              // The dialog's OfflineRebuild choice decides between an offline rebuild and an
              // online rebuild of the selected indexes.
              if (fillFactorForm.OfflineRebuild)
              {
                await XController.Instance.RebuildIndices(selected, ScanDensityType, true, true);
              }
              else
              {
                await XController.Instance.RebuildOnlineIndices(selected, ScanDensityType, true, true);
              }

              // Refreshes the tree nodes whose names match the rebuilt indexes, so their icons
              // show the new state.
              await UpdateTreeIcons(selected);

              // Only the first selected index's fill factor is reported; for example, 100 is shown
              // as 0 and 80 stays 80.
              var fillFactor = selected.FirstOrDefault().FillFactor == 100 ? 0 : selected.FirstOrDefault().FillFactor; //When you clear fill factor it shows 0 for index, but 100 in alert at the end
              // A single index gets a message with its name, while several get one general
              // message.
              if (selected.Length == 1)
              {
                MetroMessage.Info(this, string.Format(Resources.FillFactorChangedInfoMessage, selected.FirstOrDefault()?.Name,fillFactor));
              }
              else
              {
                MetroMessage.Info(this, string.Format("Fill factor for selected indexes successfully changed to {0}", fillFactor));
              }
            }
            catch (Exception ex)
            {
              HideProgress();
              ExceptionUIHandler.HandleException(this, ex);  //Application crash - invalid source name
            }

            HideProgress();
          }
        }
        else
        {
          MetroMessage.Info(this, Resources.NoSelectedIndexes);
        }
      }

      private void ribbon_Click(object sender, EventArgs e)
      {

      }

      private void btnResumeActivities_ItemClick(object sender, ItemClickEventArgs e)
      {
        // Resuming is attempted only when the controller holds at least one paused activity.
        if ( XController.Instance.PausedActivities.Count == 0)
        {
          MetroMessage.Info(this, string.Format("There are no paused jobs"));
        }
        else
        {
          XController.Instance.ResumeJobs();

          Telemetry.Instance.FeatureClick(TelemetryStrings.FragmentationTab, TelemetryStrings.ResumeJob, null);
        }
      }

      private async void btnPauseActivities_ItemClick(object sender, ItemClickEventArgs e)
      {
        // Pausing is attempted only while a job is running, and the overlay stays up until
        // PauseJobs completes.
        if ( XController.Instance.JobAlreadyRunning )
        {
          ShowProgress("Pausing...");
          await XController.Instance.PauseJobs();
          HideProgress();

          Telemetry.Instance.FeatureClick(TelemetryStrings.FragmentationTab, TelemetryStrings.PauseJob, null);
        }
        else
        {
          MetroMessage.Info(this, string.Format("There are no running jobs"));
        }
      }

      private void repositoryItemDateEdit4_TodayClick_1(object sender, EventArgs e)
      {
        // Each Today button sets its bar editor to the current local date and time, not just the
        // date.
        barEditItemReportTo.EditValue = DateTime.Now;

      }

      private void repositoryItemDateEdit3_TodayClick_1(object sender, EventArgs e)
      {
      
        barEditItemReportFrom.EditValue= DateTime.Now;


      }

      private void repositoryItemDateEdit1_TodayClick_1(object sender, EventArgs e)
      {
        barEditItemAlertFromTime.EditValue = DateTime.Now;
      }

      private void repositoryItemDateEdit2_TodayClick_1(object sender, EventArgs e)
      {

        barEditItemAlertToTime.EditValue = DateTime.Now;
      }

      /// <summary>
      /// The designer components are disposed only when disposing is true, and base.Dispose runs in
      /// both cases.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
        if (disposing && components != null)
        {
          components.Dispose();
        }
        base.Dispose(disposing);
      }


    }
}
