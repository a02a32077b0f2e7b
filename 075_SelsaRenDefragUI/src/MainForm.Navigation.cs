/*
 * Drives the main form's navigation: picking a ribbon page builds the matching content view, wires
 * its popup menu, grid counters and filter handlers, disposes the previous view, and hosts the new
 * one in the right panel of the split container. ShowView detaches handlers from the outgoing view
 * (progress, tree focus, ribbon merge) and attaches them to the incoming one, merging its ribbon
 * into the main ribbon. The shared state is m_selectedView, which every handler here reads to
 * decide what to refresh. Focus changes in objectTreeView1 feed views that accept an SQL object
 * context, and a fragmentation view also reloads its index list. Status bar helpers swap the
 * progress and ready items and pump messages so the bar repaints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Reports.Controllers;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using SelsaRen.Discover.UI.Helpers;
using IDataContext = SelsaRen.Defrag.Shared.Data.IDataContext;

namespace SelsaRen.Defrag.UI
{
	public partial class MainForm
	{
		/// <summary>
		/// Loads the focused server's record by Id from a fresh data context, shows the connection
		/// dialog for it, and copies the dialog's values back onto the record when the user presses
		/// OK.
		/// </summary>
		private async void btnEditServer_ItemClick(object sender, ItemClickEventArgs e)
		{
			SqlObjectInfo info = objectTreeView1.FocusedServerInfo;
			// With no server focused in the tree, the user gets a notice and nothing is opened.
			if (info == null)
			{
				MetroMessage.Info(this, Extensions.ErrorMessageExtensions.RemoveLastDot(Resources.NothingSelected));
				return;
			}
			try
			{
				using (IDataContext db = m_dataContextFactory.Create())
				{
					// FirstOrDefault gives null when no record has this Id, which falls through to
					// the "No server selected" message below.
					Server s = db.Servers.FirstOrDefault(i => i.Id == info.Id);
					if (s != null)
					{
						var ecd = new ConnectionDialog(s, false);
						if (ecd.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
						{
							s.Name = ecd.ServerName;
							s.ConnectionString = ecd.ConnectionString;
							s.RememberPassword = ecd.RememberPassword;
							s.ExecutionTimeout = ecd.ExecutionTimeout;
							// info.Name still holds the tree's old name, so a mismatch means the
							// user renamed the server.
							if (info.Name != s.Name)
							{
								// On rename the server is removed through RemoveServerAsync and
								// from the tree, the entity is removed and added again in this
								// context, saved, and then added back to the tree with
								// ScanDensity.Auto.
								await RemoveServerAsync(info, CancellationToken.None);
								objectTreeView1.RemoveServer(info);
								db.Servers.Remove(s);
								db.Servers.Add(s);
								db.SaveChanges();
								objectTreeView1.AddServer(s, ScanDensity.Auto);
							}
							else
							{
								// Without a rename the tree node is updated in place instead of
								// being rebuilt.
								info.Name = s.Name;
								objectTreeView1.EditServer(info);
							}
							// This save persists the edited fields when the name is unchanged; on
							// the rename path it runs a second time after the save above.
							db.SaveChanges();
						}
					}
					else
					{
						MetroMessage.Info(this, "No server selected");
					}
				}
			}
			catch (Exception exception)
			{
				// Because the handler is async void, this catch is the only place errors from the
				// data context, the dialog or RemoveServerAsync are handled; they are wrapped and
				// shown as a warning with the trailing dot removed.
				Exception ex = exception.WrapFrameworkException();
				MetroMessage.Warning(this, Extensions.ErrorMessageExtensions.RemoveLastDot(ex.Message), System.Windows.Forms.MessageBoxButtons.OK);
			}
		}
		// event used to get the number of rows returned in grid view
		public void GetSelectedRow(object sender, EventArgs e)
		{
			// Subscribed to RowCountChanged on the grid of each list view built in
			// ClickNavigationBarItemAsync, so sender is that grid.
			GridView gridView = sender as GridView;
			labelRowCount.Caption = "Row count: " + gridView.RowCount;
		}
		// event used to get the number of
		// selected rows in grid view
		public void GetRowSelection(object sender, EventArgs e)
		{
			GridView gridView = sender as GridView;
			labelRowSelected.Caption = "Selected: " + gridView.SelectedRowsCount;
		}

		/// <summary>
		/// e is the checked count passed by GridViewHelper.NumCheckedChanged.
		/// </summary>
		public void GetCheckedRows(object sender, int e)
		{
			labelRowChecked.Caption = "Checked: " + e;
		}

		/// <summary>
		/// Rescans the server tree using the density currently chosen in ScanDensityType.
		/// </summary>
		private async void btnRefreshServers_ItemClick(object sender, ItemClickEventArgs e)
		{
			await objectTreeView1.RefreshAsync(ScanDensityType);
		}

		/// <summary>
		/// Builds the content view for the chosen ribbon page, then disposes the old view, shows
		/// the new one through ShowView and, when refreshView is true, refreshes it; an invalid
		/// license stops everything before any state changes.
		/// </summary>
		private async Task ClickNavigationBarItemAsync(RibbonPage item, bool switchRibbon = true, bool refreshView = true)
		{
			LicenseInfo license = GetLicense();
			if (!license.IsValid)
			{
				return;
			}
			// Configuration and resource pages only reveal both panels and keep the current view;
			// returning here also leaves m_selectedBarItem unchanged.
			if (item == rpConfiguration || item == m_resourcesTab.ResourcePage)
			{
				splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
				return;
			}

			m_selectedBarItem = item;

			IContentView newView = null;
			RibbonPageCategory selectedRibbonPageCategory = null;

			if (item == rpFragmentation || item == rpHome)
			{
				ClearFragmentationSelection();
				FragmentationView view = new FragmentationView(this);
				// Each pair links a button in the new view's popup menu to the main form bar item
				// of the same action.
				PopupMenuMapper.MapContextMenu(view.PopupMenu, new Dictionary<DevExpress.XtraBars.BarItem, DevExpress.XtraBars.BarItem>
				{
					{ view.FragmentationControl.BtnFastAnalyze, btnFastAnalyze },
					{ view.FragmentationControl.BtnDeepAnalyze, btnDeepAnalyze },
					{ view.FragmentationControl.BtnReorganize, btnReorganize },
					{ view.FragmentationControl.BtnRebuild, btnRebuild },
					{ view.FragmentationControl.BtnRebuildOnline, btnRebuildOnline },
					{ view.FragmentationControl.BtnRefresh, btnRefreshFragmentation },
					{ view.FragmentationControl.BtnSetFillFactor, btnFillFactor },
					{ view.FragmentationControl.BtnDuplicateIndex, btnDeleteDuplicate },
					{ view.FragmentationControl.BtnResume, btnResumeActivities },
					{ view.FragmentationControl.BtnPause, btnPauseActivities },
					{ view.FragmentationControl.BtnCancel, btnCancelActivities },
				}, true);
				newView = view;

				// Fragmentation and home show both the tree and the content, while policies,
				// activities and alerts show only Panel2.
				splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
				// These subscriptions keep the status bar row, selection and checked labels in
				// step with this view's grid.
				view.FragmentationControl.GridView.RowCountChanged += GetSelectedRow;
				view.FragmentationControl.GridView.SelectionChanged += GetRowSelection;
				view.FragmentationControl.GridViewHelper.NumCheckedChanged += GetCheckedRows;
			}
			else if (item == rbPolices)
			{
				PoliciesView policyView = new PoliciesView(this);
				PopupMenuMapper.MapContextMenu(policyView.PopupMenu, new Dictionary<DevExpress.XtraBars.BarItem, DevExpress.XtraBars.BarItem>
				{
					{ policyView.PoliciesControl.BtnCreatePolicy, btnCreateCustomPolicy },
					{ policyView.PoliciesControl.BtnEditPolicy, btnEditPolicy },
					{ policyView.PoliciesControl.BtnDeletePolicy, btnDeletePolicy },
					{ policyView.PoliciesControl.BtnEnablePolicy, btnEnablePolicy },
					{ policyView.PoliciesControl.BtnDisablePolicy, btnDisablePolicy },
					{ policyView.PoliciesControl.BtnRunPolicy, btnRunPolicy },
					{ policyView.PoliciesControl.BtnRefresh, btnRefreshPolicies },
				}, true);

				// The templates menu is filled first so the copy into the view's From template
				// item has entries to copy.
				await PopulatePolicyTemplatesMenu();
				PopupMenuMapper.CopyPopupMenuToSubMenu(menuPolicyTemplates, policyView.PoliciesControl.BtnFromTemplate);
				
				newView = policyView;
				splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel2;
				policyView.PoliciesControl.GridView.RowCountChanged += GetSelectedRow;
				policyView.PoliciesControl.GridView.SelectionChanged += GetRowSelection;
				policyView.PoliciesControl.GridViewHelper.NumCheckedChanged += GetCheckedRows;
			}
			else if (item == rbActivities)
			{
				ActivitiesView activitiesView = new ActivitiesView(this);
				PopupMenuMapper.MapContextMenu(activitiesView.ActivitiesControl.PopupMenu, new Dictionary<DevExpress.XtraBars.BarItem, DevExpress.XtraBars.BarItem>
				{
					{ activitiesView.ActivitiesControl.BtnDeleteActivity, btnClearActivities},
					{ activitiesView.ActivitiesControl.BtnRefresh, btnRefreshActivities},
					{ activitiesView.ActivitiesControl.BtnExportCSV, btnExportToCsv},
					{ activitiesView.ActivitiesControl.BtnExportXML, btnExportToXml},
					{ activitiesView.ActivitiesControl.BtnExportHTML, btnExportToHtml},
				}, true);
				// All nine activity filter items share one click handler.
				activitiesView.ActivitiesControl.BtnFilterActionAnalyze.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.BtnFilterActionReorganize.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.BtnFilterActionRebuild.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.BtnFilterActionRebuildOnline.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.BtnFilterInitManual.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.BtnFilterInitPolicy.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.BtnFilterStatusSuccess.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.BtnFilterStatusWarning.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.BtnFilterStatusFailed.ItemClick += FilterActivityMenuItem_Click;
				activitiesView.ActivitiesControl.GridView.RowCountChanged += GetSelectedRow;
				activitiesView.ActivitiesControl.GridView.SelectionChanged += GetRowSelection;
				activitiesView.ActivitiesControl.GridViewHelper.NumCheckedChanged += GetCheckedRows;
				newView = activitiesView;

				splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel2;
			}
			else if (item == rbAlerts)
			{
				AlertsView alertView = new AlertsView(this);
				PopupMenuMapper.MapContextMenu(alertView.PopupMenu, new Dictionary<DevExpress.XtraBars.BarItem, DevExpress.XtraBars.BarItem>
				{
					{ alertView.AlertsControl.BtnDelete, btnDeleteAlert },
					{ alertView.AlertsControl.BtnExportCSV, btnExportCSVAlert },
					{ alertView.AlertsControl.BtnExportXML, btnExportXMLAlert },
					{ alertView.AlertsControl.BtnExportHTML, btnExportTXTAlert },
					{ alertView.AlertsControl.BtnRefresh, btnRefreshAlert },
				}, true);

				alertView.AlertsControl.BtnFilterResultInfo.ItemClick += FilterAlertItem_Click;
				alertView.AlertsControl.BtnFilterResultWarning.ItemClick += FilterAlertItem_Click;
				alertView.AlertsControl.BtnFilterResultError.ItemClick += FilterAlertItem_Click;
				alertView.AlertsControl.BtnFilterResultFatal.ItemClick += FilterAlertItem_Click;
				alertView.AlertsControl.BtnFilterResultCancelled.ItemClick += FilterAlertItem_Click;
				alertView.AlertsControl.BtnFilterResultExpired.ItemClick += FilterAlertItem_Click;

				alertView.AlertsControl.GridView.RowCountChanged += GetSelectedRow;
				alertView.AlertsControl.GridView.SelectionChanged += GetRowSelection;
				alertView.AlertsControl.GridViewHelper.NumCheckedChanged += GetCheckedRows;

				newView = alertView;

				splitContainerControl1.PanelVisibility = SplitPanelVisibility.Panel2;

				// The alerts view is filtered at once from the ribbon's checkboxes and date
				// editors; an empty date editor casts to a null DateTime?.
				alertView.FilterAlerts(chkAlertInfo.Checked, chkAlertWarning.Checked, chkAlertError.Checked, chkAlertFatal.Checked, chkAlertCancel.Checked, chkAlertExpired.Checked, (DateTime?)barEditItemAlertFromTime.EditValue, (DateTime?)barEditItemAlertToTime.EditValue);
			}
			else if (item == rpReports)
			{
				// The Total report button ends up pressed and the other report buttons released,
				// matching ChooseReport = 1 set below.
				btnTop10.Down = false;
				btnStatistics.Down = false;
				btnServerReport.Down = false;
				btnTotal.Down = true;
				btnAllRegisteredObjects.Down = false;

				DateTimeOffset to, from;

				using (IDataContext db = m_dataContextFactory.Create())
				{
					// The report range spans the oldest to newest statistics entry and is copied
					// into the report date editors; with no entries both ends are now and the
					// editors keep their values.
					if (db.IndexStatisticsEntries.Any())
					{
						from = db.IndexStatisticsEntries.Select(i => i.DateTime).Min();
						to = db.IndexStatisticsEntries.Select(i => i.DateTime).Max();

						barEditItemReportFrom.EditValue = from.DateTime;
						barEditItemReportTo.EditValue = to.DateTime;
					}
					else
					{
						to = DateTimeOffset.Now;
						from = DateTimeOffset.Now;
					}
				}

				// A range within one calendar day uses the default ReportView; otherwise the
				// editor values win and from/to fill in any empty editor, so entries spread over
				// two days give a ReportView over those two days.
				if (from.Date == to.Date)
				{
					newView = new ReportView();
				}
				else
				{
					newView = new ReportView((DateTime?)barEditItemReportFrom.EditValue ?? from.DateTime, (DateTime?)barEditItemReportTo.EditValue ?? to.DateTime);
				}

				btnTotal.Down = true;
				StatisticsController.ChooseReport = 1;
				ActivateServerButton();
				splitContainerControl1.PanelVisibility = SplitPanelVisibility.Both;
				// The report view wires no grid counters, so the labels are reset by hand.
				labelRowCount.Caption = "Row count: 0";
				labelRowSelected.Caption = "Selected: 0";
				labelRowChecked.Caption = "Checked: 0";
			}

			// The old view is disposed before ShowView, which still reads m_selectedView to detach
			// its handlers from this disposed view; with no matching page newView is null and the
			// panel ends up empty.
			if (m_selectedView != null)
			{
				m_selectedView.Dispose();
			}

			ShowView(newView, selectedRibbonPageCategory, switchRibbon);

			if (refreshView)
			{
				// Only views that implement IAutoRefreshableControl are refreshed on navigation.
				IAutoRefreshableControl autoRefreshableContextView = m_selectedView as IAutoRefreshableControl;
				if (autoRefreshableContextView != null)
				{
					await autoRefreshableContextView.RefreshAsync(ScanDensityType);
				}
			}
		}

		/// <summary>
		/// Swaps the hosted view; being async void it cannot be awaited, so control returns to the
		/// caller at the first await below and the index load can overlap the caller's refresh.
		/// </summary>
		private async void ShowView(IContentView view, RibbonPageCategory ribbonPageCategory, bool switchRibbon = true)
		{
			IRefreshableControl refreshableView = m_selectedView as IRefreshableControl;
			if (refreshableView != null)
			{
				refreshableView.ProgressChanged -= RefreshableControlOnProgressChanged;
			}
			ISupportsSqlObjectContext selectedSqlObjectContextView = m_selectedView as ISupportsSqlObjectContext;
			if (selectedSqlObjectContextView != null)
			{
				objectTreeView1.FocusedNodeChanged -= AssignSqlObjectOnFocusedNodeChanged;
			}
			IHasRibbon hasRibbonView = m_selectedView as IHasRibbon;
			if (hasRibbonView != null)
			{
				hasRibbonView.RibbonControl.Merge -= MergedRibbonControlOnMerge;
				hasRibbonView.RibbonControl.UnMerge -= MergedRibbonControlOnUnMerge;
				// The outgoing view's ribbon is unmerged before any new ribbon is merged.
				ribbon.UnMergeRibbon();
			}

			splitContainerControl1.Panel2.Controls.Clear();

			m_selectedView = view;

			// A null view leaves Panel2 empty with all handlers detached.
			if (m_selectedView == null)
			{
				return;
			}

			splitContainerControl1.Panel2.Controls.Add(m_selectedView.Content);
			m_selectedView.Content.Dock = DockStyle.Fill;

			selectedSqlObjectContextView = m_selectedView as ISupportsSqlObjectContext;
			if (selectedSqlObjectContextView != null)
			{
				// The new view gets the current tree focus right away and then follows later focus
				// changes through the handler.
				selectedSqlObjectContextView.TargetObjectInfo = objectTreeView1.FocusedObjectInfo;
				objectTreeView1.FocusedNodeChanged += AssignSqlObjectOnFocusedNodeChanged;
			}
			hasRibbonView = m_selectedView as IHasRibbon;
			if (hasRibbonView != null)
			{
				// Merging happens before subscribing, so this merge is not handled by
				// MergedRibbonControlOnMerge.
				ribbon.MergeRibbon(hasRibbonView.RibbonControl);
				hasRibbonView.RibbonControl.Merge += MergedRibbonControlOnMerge;
				hasRibbonView.RibbonControl.UnMerge += MergedRibbonControlOnUnMerge;
				// The main ribbon shows whichever page the merged child ribbon has selected, if
				// any.
				if (ribbon.MergedRibbon.SelectedPage != null)
				{
					ribbon.SelectedPage = ribbon.MergedRibbon.SelectedPage;
				}
			}

			SqlObjectInfo sqlObject = objectTreeView1.FocusedObjectInfo;
			FragmentationView fragmentationView = m_selectedView as FragmentationView;
			// A fragmentation view with a focused object loads that object's indices; a failure is
			// logged and the progress item still hidden.
			if (fragmentationView != null && sqlObject != null)
			{
				try
				{
					ShowProgress(Resources.Refreshing);
					IndexViewModel[] indices = await GetIndicesForSelectedObject(sqlObject);
					await fragmentationView.FragmentationControl.UpdateDatasourceAsync(indices, CancellationToken.None);
					HideProgress();
				}
				catch (Exception ex)
				{
					HideProgress();
					Logger.Exception(ex);
				}
			}

			// Progress reporting is attached last, after the view is fully set up.
			refreshableView = m_selectedView as IRefreshableControl;
			if (refreshableView != null)
			{
				refreshableView.ProgressChanged += RefreshableControlOnProgressChanged;
			}
		}

		/// <summary>
		/// When the child ribbon merges, its handlers are removed first so the unmerge and merge
		/// calls here cannot re-enter this handler, then the child is merged again and the handlers
		/// restored.
		/// </summary>
		private void MergedRibbonControlOnMerge(object sender, RibbonMergeEventArgs args)
		{
			RibbonControl c = (RibbonControl)sender;
			c.Merge -= MergedRibbonControlOnMerge;
			c.UnMerge -= MergedRibbonControlOnUnMerge;
			ribbon.UnMergeRibbon();
			ribbon.MergeRibbon(c);
			c.Merge += MergedRibbonControlOnMerge;
			c.UnMerge += MergedRibbonControlOnUnMerge;
			if (ribbon.MergedRibbon.SelectedPage != null)
			{
				ribbon.SelectedPage = ribbon.MergedRibbon.SelectedPage;
			}
		}

		/// <summary>
		/// Same steps as the Merge handler: detach, unmerge, merge the child again, reattach and
		/// reselect its page.
		/// </summary>
		private void MergedRibbonControlOnUnMerge(object sender, RibbonMergeEventArgs args)
		{
			RibbonControl c = (RibbonControl)sender;
			c.Merge -= MergedRibbonControlOnMerge;
			c.UnMerge -= MergedRibbonControlOnUnMerge;
			ribbon.UnMergeRibbon();
			ribbon.MergeRibbon(c);
			c.Merge += MergedRibbonControlOnMerge;
			c.UnMerge += MergedRibbonControlOnUnMerge;
			if (ribbon.MergedRibbon.SelectedPage != null)
			{
				ribbon.SelectedPage = ribbon.MergedRibbon.SelectedPage;
			}
		}

		/// <summary>
		/// Pushes the newly focused tree object into the current view, refreshes it with
		/// ScanDensity.Auto rather than ScanDensityType, and for a fragmentation view reloads its
		/// indices.
		/// </summary>
		private async void AssignSqlObjectOnFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs focusedNodeChangedEventArgs)
		{
			ISupportsSqlObjectContext sqlObjectReceiver = m_selectedView as ISupportsSqlObjectContext;
			if (sqlObjectReceiver != null)
			{
				sqlObjectReceiver.TargetObjectInfo = objectTreeView1.FocusedObjectInfo;
				IAutoRefreshableControl a = m_selectedView as IAutoRefreshableControl;
				if (a != null)
				{
					await a.RefreshAsync(ScanDensity.Auto);
				}
				FragmentationView fragmentationView = m_selectedView as FragmentationView;
				if (fragmentationView != null)
				{
					try
					{
						ShowProgress(Resources.Refreshing);
						IndexViewModel[] indices = await GetIndicesForSelectedObject(sqlObjectReceiver.TargetObjectInfo);
						// A null index list leaves the grid's current data in place.
						if (indices != null)
						{
							await fragmentationView.FragmentationControl.UpdateDatasourceAsync(indices, CancellationToken.None);
						}
						HideProgress();
					}
					catch (Exception ex)
					{
						HideProgress();
						Logger.Exception(ex);
					}
				}
			}
		}

		private void RefreshableControlOnProgressChanged(object sender, ProgressChangedEventArgs progressChangedEventArgs)
		{
			// Any value below 100 shows the refreshing indicator, so 40 shows it and 100 or more
			// hides it.
			if (progressChangedEventArgs.ProgressPercentage < 100)
			{
				ShowProgress(Resources.Refreshing);
				return;
			}

			HideProgress();
		}

		private void ShowProgress(string status)
		{
			biProgress.Caption = status;
			biProgress.SetVisibility(true);
			biProgress.Refresh();
			biReady.SetVisibility(false);
			// DoEvents lets the status bar repaint during long work on the UI thread, and also
			// lets other queued messages run here.
			Application.DoEvents();
		}

		private void HideProgress()
		{
			biProgress.SetVisibility(false);
			biReady.SetVisibility(true);
			Application.DoEvents();
		}

		private void ShowStatus(string status)
		{
			// Unlike ShowProgress, this leaves the progress item's visibility as it is.
			biReady.Caption = status;
			biReady.Refresh();
			biReady.SetVisibility(true);
			Application.DoEvents();
		}

		private void HideStatus()
		{
			biReady.SetVisibility(false);
			Application.DoEvents();
		}

		private async void btnRefreshView_ItemClick(object sender, ItemClickEventArgs e)
		{
			await RefreshViewAsync(ScanDensityType);
		}

		/// <summary>
		/// Views that do not implement IRefreshableControl are left as they are.
		/// </summary>
		private async Task RefreshViewAsync(ScanDensity scanDensity)
		{
			IRefreshableControl refreshableView = m_selectedView as IRefreshableControl;
			if (refreshableView != null)
			{
				await refreshableView.RefreshAsync(scanDensity);
			}
		}
	}
}
