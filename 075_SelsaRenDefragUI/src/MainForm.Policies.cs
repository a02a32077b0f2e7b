/*
 * Handles the server tree and the policy ribbon commands on the main form, all working through the
 * shared `objectTreeView1`, the currently shown `m_selectedView` and the data-context and
 * management-service factories. Focusing a tree node adjusts which report toggle buttons are shown
 * or pressed. Removing a server first deletes its policy targets and server row from the database
 * and only then drops it from the tree. Policy commands act on the selection of whatever view is
 * active, update that view's list in place and, for create and edit, notify the management service
 * afterwards. Fast analysis refreshes tree nodes behind a progress indicator and reports the
 * selection size through paired telemetry enter and exit calls.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Properties;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraTreeList;
using Resources = SelsaRen.Defrag.UI.Properties.Resources;

namespace SelsaRen.Defrag.UI
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Runs on every focus change in the object tree and keeps the report toggle buttons
        /// consistent with the kind of object now focused.
        /// </summary>
        private void objectTreeView1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // The tree becomes the index source even when the focus moves to nothing.
            IndexSource = IndexSource.TreeView;
            SqlObjectInfo focusedObject = objectTreeView1.FocusedObjectInfo;
            // The server button is refreshed before the null check, so its state follows the focus
            // even when no object is focused.
            ActivateServerButton();

            if (focusedObject == null)
                return;

            // Index nodes hide the Top 10 toggle; if it was pressed, Total is pressed first so
            // that no hidden button stays down.
            if (focusedObject.Type == SqlObjectType.Index)
            {
                if (btnTop10.Down)
                {
                    btnTop10.Down = false;
                    btnTotal.Down = true;
                }
                btnTop10.Visibility = BarItemVisibility.Never;
            }
            else
                btnTop10.Visibility = BarItemVisibility.Always;

            // The server report toggle never survives a focus change onto an object; the view
            // falls back to Total.
            if (btnServerReport.Down)
            {
                btnServerReport.Down = false;
                btnTotal.Down = true;
            }
        }

        /// <summary>
        /// Removes either the focused server or, when the root is focused, every server node, after
        /// asking the user to confirm; the status bar is refreshed afterwards.
        /// </summary>
        private async void btnRemoveServer_ItemClick(object sender, ItemClickEventArgs e)
        {
            SqlObjectInfo info = objectTreeView1.FocusedServerInfo;
            if (info == null)
            {
                MetroMessage.Warning(this, Resources.NothingSelected, MessageBoxButtons.OK);
                return;
            }

            // A node list of one or fewer entries with the root focused means only the root
            // exists, so there is no server to remove.
            if (info.Type == SqlObjectType.Root && objectTreeView1.GetNodeList().Count <= 1)
            {
                MetroMessage.Info(this, "Nothing to remove");
                return;
            }

            if (info.Type == SqlObjectType.Root)
            {
                if (MetroMessage.Question(this, "Do you want to remove all servers?", MessageBoxButtons.YesNo) ==
                    DialogResult.Yes)
                {
                    // Nodes without a parent (the root) and nodes whose tag is not a server are
                    // skipped; each server has its own try block, so one failure shows a warning
                    // and the loop moves on to the next server.
                    foreach (var treeListNode in objectTreeView1.GetNodeList())
                    {
                        if (treeListNode.ParentNode != null)
                        {
                            try
                            {
                                var sqlObjectInfo = treeListNode.Tag as SqlObjectInfo;
                                if (sqlObjectInfo != null && sqlObjectInfo.Type == SqlObjectType.Server)
                                {
                                    // The database removal comes first, so the tree node is
                                    // dropped only when that removal did not throw.
                                    await RemoveServerAsync(sqlObjectInfo, CancellationToken.None);
                                    objectTreeView1.RemoveServer(sqlObjectInfo);
                                }
                            }
                            catch (Exception ex)
                            {
                                Exception exc = ex.WrapFrameworkException();
                                MetroMessage.Warning(this, exc.Message.RemoveLastDot(), MessageBoxButtons.OK);
                            }
                        }
                    }
                }
            }
            else
            {
                // A single focused server is removed only after a Yes answer; a failure leaves the
                // node in the tree and shows the wrapped error message.
                if (MetroMessage.Question(this, Resources.ReallyWantToRemoveSelectedServer.RemoveLastDot(),
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    try
                    {
                        await RemoveServerAsync(info, CancellationToken.None);
                        objectTreeView1.RemoveServer(info);
                    }
                    catch (Exception ex)
                    {
                        Exception exc = ex.WrapFrameworkException();
                        MetroMessage.Warning(this, exc.Message.RemoveLastDot(), MessageBoxButtons.OK);
                    }
                }
            }

            // Reached on every path past the early returns, including when the user answered No,
            // so the status bar always reflects the current tree.
            await checkStatusbarItems();
        }

        /// <summary>
        /// Deletes a server's database footprint inside one data context: first the policy targets
        /// whose ServerName equals the server's name, then the server row by its Id, then a single
        /// save.
        /// </summary>
        private async Task RemoveServerAsync(SqlObjectInfo info, CancellationToken cancellationToken)
        {
            using (var db = m_dataContextFactory.Create())
            {
                // Targets are matched by server name rather than by Id, so every target row
                // carrying that name is collected, for example ids [3, 7] for two policies on the
                // same server.
                int[] ids = await db.PolicyTargets
                    .Where(t => t.ServerName == info.Name)
                    .Select(t => t.Id)
                    .ToArrayAsync(cancellationToken);

                await db.RemoveRangeByIdAsync<PolicyTarget>(ids, cancellationToken);
                db.Servers.RemoveById(info.Id);
                // The server row removal is applied by this save; if it throws, the caller catches
                // it and keeps the tree node.
                await db.SaveChangesAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Opens a blank policy dialog; on OK the new view model is appended to the visible list,
        /// if that list holds policies, and the management service is told about the new Id.
        /// </summary>
        private async void btnCreateCustomPolicy_ItemClick(object sender, ItemClickEventArgs e)
        {
            PolicyForm policyForm = new PolicyForm();
            if (policyForm.ShowDialog() == DialogResult.OK)
            {
                // When the active view is not a policy list, the new policy is not added to any
                // on-screen list here.
                if (m_selectedView is IListView<PolicyViewModel> listView)
                    listView.DataSourceList.Add(policyForm.PolicyViewModel);

                try
                {
                    // A fresh management-service client is created and disposed for this single
                    // notification.
                    using (var ms = m_managementServiceFactory.Create())
                        await ms.NotifyPolicyAddedAsync(policyForm.PolicyViewModel.Id);
                }
                catch (Exception exception)
                {
                    // A failed notification is logged and shown, but the policy stays in the list
                    // because the dialog has already accepted it.
                    Exception ex = exception.WrapFrameworkException();
                    Logger.Exception(exception);
                    MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// Rebuilds the template submenu each time it is clicked, so it lists the templates the
        /// factory returns at that moment.
        /// </summary>
        private async void MenuPolicyTemplates_ItemClick(object sender, ItemClickEventArgs e)
        {
            await PopulatePolicyTemplatesMenu();
        }

        /// <summary>
        /// Returns an already completed task; all of its work runs synchronously on the UI thread.
        /// </summary>
        private Task PopulatePolicyTemplatesMenu()
        {
            // Clearing the menu first prevents items from piling up across repeated clicks.
            menuPolicyTemplates.Reset();

            PolicyTemplateFactory policyTemplateFactory = new PolicyTemplateFactory();

            List<PolicyTemplate> userTemplates = new List<PolicyTemplate>();
            List<PolicyTemplate> defaultTemplates = new List<PolicyTemplate>();

            // Templates are split by their UserTemplate flag so that user templates are listed
            // ahead of the default ones.
            foreach (PolicyTemplate policyTemplate in policyTemplateFactory.Templates)
            {
                if (policyTemplate.UserTemplate)
                    userTemplates.Add(policyTemplate);
                else
                    defaultTemplates.Add(policyTemplate);
            }

            if (userTemplates.Count > 0)
            {
                // The first user template marks where the user group begins.
                PolicyTemplate firstTemplate = userTemplates.First();

                foreach (PolicyTemplate policyTemplate in userTemplates)
                {
                    BarButtonItem templateItem = new BarButtonItem();
                    templateItem.Caption = policyTemplate.Name;
                    templateItem.Tag = policyTemplate;
                    templateItem.ItemClick += CreatePolicyFromTemplate_Click;

                    // BeginGroup on the first item of each group separates the groups; for
                    // templates [D1, U1, D2, U2] the menu reads U1 (group start), U2, D1 (group
                    // start), D2.
                    if (policyTemplate.Equals(firstTemplate))
                        menuPolicyTemplates.AddItem(templateItem).BeginGroup = true;
                    else
                        menuPolicyTemplates.AddItem(templateItem);
                }
            }

            // FirstOrDefault yields null when there are no default templates, in which case the
            // loop below adds nothing.
            PolicyTemplate firstDefaultTemplate = defaultTemplates.FirstOrDefault();

            foreach (PolicyTemplate policyTemplate in defaultTemplates)
            {
                BarButtonItem templateItem = new BarButtonItem();
                templateItem.Caption = policyTemplate.Name;
                templateItem.Tag = policyTemplate;
                // Every template item shares one click handler, which reads the template back from
                // the item's Tag.
                templateItem.ItemClick += CreatePolicyFromTemplate_Click;

                if (policyTemplate.Equals(firstDefaultTemplate))
                    menuPolicyTemplates.AddItem(templateItem).BeginGroup = true;
                else
                    menuPolicyTemplates.AddItem(templateItem);
            }

            return Task.FromResult(0);
        }

        /// <summary>
        /// Opens the policy dialog prefilled from the clicked template and, on OK, follows the same
        /// list-update and notification steps as a blank custom policy.
        /// </summary>
        private async void CreatePolicyFromTemplate_Click(object sender, ItemClickEventArgs e)
        {
            PolicyTemplate template = e.Item.Tag as PolicyTemplate;

            // Items whose Tag is not a PolicyTemplate are ignored without any message.
            if (template != null)
            {
                PolicyForm policyForm = new PolicyForm(template);
                if (policyForm.ShowDialog() == DialogResult.OK)
                {
                    if (m_selectedView is IListView<PolicyViewModel> listView)
                        listView.DataSourceList.Add(policyForm.PolicyViewModel);

                    try
                    {
                        using (var ms = m_managementServiceFactory.Create())
                            await ms.NotifyPolicyAddedAsync(policyForm.PolicyViewModel.Id);
                    }
                    catch (Exception exception)
                    {
                        Exception ex = exception.WrapFrameworkException();
                        // The original exception is logged, while the wrapped one supplies the
                        // message shown to the user.
                        Logger.Exception(exception);
                        MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Edits one saved policy from the active selection; an empty selection and a selection of
        /// several policies each get their own message.
        /// </summary>
        private async void btnEditPolicy_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_selectedView is IMultiSelector<PolicyViewModel> selectorView)
            {
                PolicyViewModel[] selectedPolicies = selectorView.Selected;

                if (selectedPolicies.Length == 0)
                {
                    MetroMessage.Info(this, Resources.NoPolicySelected);
                }
                else if (selectedPolicies.Length == 1)
                {
                    // The Id filter limits editing to policies with a positive Id, so a single
                    // selected policy without one opens no dialog.
                    foreach (PolicyViewModel policy in selectedPolicies.Where(i => i.Id > 0))
                    {
                        if (policy != null && policy.Id > 0)
                        {
                            // The dialog loads the policy by Id rather than from the view model in
                            // hand.
                            var policyForm = new PolicyForm(policy.Id);
                            policyForm.Text = "Edit policy";
                            if (policyForm.ShowDialog(this) == DialogResult.OK)
                            {
                                if (m_selectedView is IListView<PolicyViewModel> listView)
                                {
                                    // The edited view model replaces the old one at the same
                                    // position, so the row keeps its place in the list.
                                    int index = listView.DataSourceList.IndexOf(policy);
                                    listView.DataSourceList[index] = policyForm.PolicyViewModel;
                                }

                                try
                                {
                                    // The service is notified with the original Id; a failure here
                                    // is shown as information only and is not logged.
                                    using (var ms = m_managementServiceFactory.Create())
                                        await ms.NotifyPolicyUpdatedAsync(policy.Id);
                                }
                                catch (Exception exception)
                                {
                                    Exception ex = exception.WrapFrameworkException();
                                    MetroMessage.Info(this, ex.Message.RemoveLastDot());
                                }
                            }
                        }
                        else
                        {
                            MetroMessage.Info(this, Resources.NoPolicySelected);
                        }
                    }
                }
                else
                {
                    MetroMessage.Warning(this, "Cannot edit multiple selected policies. Please select one policy",
                        MessageBoxButtons.OK);
                }
            }
            else
            {
                MetroMessage.Info(this, Resources.NoPolicySelected);
            }
        }

        /// <summary>
        /// Deletes the selected saved policies after one confirmation whose wording depends on how
        /// many are selected, then records a telemetry event.
        /// </summary>
        private async void btnDeletePolicy_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (m_selectedView is IMultiSelector<PolicyViewModel> selectorView)
            {
                var selectedPolicies = selectorView.Selected;
                if(selectedPolicies.Length == 0)
                {
                    MetroMessage.Info(this, Resources.NoPolicySelected);
                    return;
                }

                bool Confirmation = false;             

                if (selectedPolicies.Length == 1)
                {
                    // A single selection gets the resource-based question; two or more get the
                    // plural wording.
                    Confirmation = MetroMessage.Question(this, Resources.WouldYouLikeToDeleteThisPolicy.RemoveLastDot(), MessageBoxButtons.YesNo) == DialogResult.Yes;
                }
                else
                {
                    Confirmation = MetroMessage.Question(this, "Would you like to delete these policies?", MessageBoxButtons.YesNo) == DialogResult.Yes;
                }

                if (Confirmation)
                {
                    // Each policy is deleted on its own and removed from the list only after its
                    // delete succeeded, so a failure leaves that row visible while the others are
                    // still processed.
                    foreach (PolicyViewModel selectedPolicy in selectedPolicies.Where(i => i.Id > 0))
                    {
                        try
                        {
                            await selectedPolicy.DeleteAsync();

                            if (m_selectedView is IListView<PolicyViewModel> listView)
                                listView.DataSourceList.Remove(selectedPolicy);
                        }
                        catch (Exception exception)
                        {
                            Exception ex = exception.WrapFrameworkException();
                            MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                        }
                    }
                    // The telemetry count is the number selected, including policies skipped for
                    // lacking an Id or whose delete failed, for example 3 when one of three
                    // deletes threw.
                    Dictionary<string, string> customAttributes = new Dictionary<string, string>();
                    customAttributes.Add(TelemetryStrings.PoliciesDelete, selectedPolicies.Length.ToString());
                    Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryPolices, TelemetryStrings.PoliciesDelete, customAttributes);
                }
            }
            else
            {
                MetroMessage.Info(this, Resources.NoPolicySelected);
            }
        }

        /// <summary>
        /// Enables every selected saved policy in turn; a failure on one shows a warning and the
        /// rest still run.
        /// </summary>
        private async void btnEnablePolicy_ItemClick(object sender, ItemClickEventArgs e)
        {

            // The telemetry click is recorded before any checks, so clicks with no usable
            // selection are counted too.
            Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryPolices, TelemetryStrings.PoliciesEnable, null);
            if (m_selectedView is IMultiSelector<PolicyViewModel> selectorView)
            {
                PolicyViewModel[] selectedPolicies = selectorView.Selected;

                if (selectedPolicies.Length == 0)
                {
                    MetroMessage.Info(this, Resources.NoPolicySelected);
                    return;
                }

                foreach (PolicyViewModel selectedPolicy in selectedPolicies.Where(i => i.Id > 0))
                {
                    if (selectedPolicy != null && selectedPolicy.Id > 0)
                    {
                        try
                        {
                            await selectedPolicy.EnableAsync();
                        }
                        catch (Exception exception)
                        {
                            Exception ex = exception.WrapFrameworkException();
                            MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                        }
                    }
                    else
                    {
                        MetroMessage.Info(this, Resources.NoPolicySelected);
                    }
                }
            }
            else
            {
                MetroMessage.Info(this, Resources.NoPolicySelected);
            }
        }

        /// <summary>
        /// Disables the selected saved policies one by one, reporting each failure separately and
        /// continuing with the rest.
        /// </summary>
        private async void btnDisablePolicy_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryPolices, TelemetryStrings.PoliciesDisable, null);
            if (m_selectedView is IMultiSelector<PolicyViewModel> selectorView)
            {
                PolicyViewModel[] selectedPolicies = selectorView.Selected;

                if (selectedPolicies.Length == 0)
                {
                    MetroMessage.Info(this, Resources.NoPolicySelected);
                    return;
                }

                foreach (PolicyViewModel selectedPolicy in selectedPolicies.Where(i => i.Id > 0))
                {
                    if (selectedPolicy != null && selectedPolicy.Id > 0)
                    {
                        try
                        {
                            await selectedPolicy.DisableAsync();
                        }
                        catch (Exception exception)
                        {
                            Exception ex = exception.WrapFrameworkException();
                            MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                        }
                    }
                    else
                    {
                        MetroMessage.Info(this, Resources.NoPolicySelected);
                    }
                }
            }
            else
            {
                MetroMessage.Info(this, Resources.NoPolicySelected);
            }
        }

        /// <summary>
        /// Runs the selected saved policies one after another, but only when none of them is
        /// disabled.
        /// </summary>
        private async void btnRunPolicy_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryPolices, TelemetryStrings.PoliciesRun, null);
            if (m_selectedView is IMultiSelector<PolicyViewModel> selectorView)
            {
                PolicyViewModel[] selectedPolicies = selectorView.Selected;

                if (selectedPolicies.Length == 0)
                {
                    MetroMessage.Info(this, Resources.NoPolicySelected);
                    return;
                }

                // The check covers the whole selection, so one disabled policy blocks the run of
                // all of them, for example two enabled plus one disabled runs nothing.
                if (hasDisabledPolicies(selectedPolicies))
                {
                    MetroMessage.Warning(this,
                        "Cannot run disabled policy. To run selected policy enable it first",
                        MessageBoxButtons.OK);
                    return;
                }

                foreach (PolicyViewModel selectedPolicy in selectedPolicies.Where(i => i.Id > 0))
                {
                    if (selectedPolicy != null && selectedPolicy.Id > 0)
                    {
                        try
                        {
                            // Each run is awaited before the next starts, so policies run in
                            // selection order rather than in parallel.
                            await selectedPolicy.RunAsync();
                        }
                        catch (Exception exception)
                        {
                            Exception ex = exception.WrapFrameworkException();
                            MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                        }
                    }
                    else
                    {
                        MetroMessage.Info(this, Resources.NoPolicySelected);
                    }
                }
            }
            else
            {
                MetroMessage.Info(this, Resources.NoPolicySelected);
            }
        }

        /// <summary>
        /// Returns true as soon as it finds a selected policy with a positive Id that is not
        /// enabled; policies without a positive Id never count as disabled.
        /// </summary>
        private bool hasDisabledPolicies(PolicyViewModel[] selectedPolicies)
        {
            foreach (PolicyViewModel selectedPolicy in selectedPolicies.Where(i => i.Id > 0))
            {
                if (selectedPolicy != null && selectedPolicy.Id > 0 && !selectedPolicy.Enabled)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Refreshes index statistics in the tree for the focused node, or for the root and its
        /// direct children, while a progress indicator is shown, and wraps the work in a telemetry
        /// session.
        /// </summary>
        private async void FastAnalyze_Click(object sender, ItemClickEventArgs args)
        {
            
            // Nothing happens unless the server check passes; that check is made before the
            // selection is examined.
            if (!CheckServers())
                return;
            if (m_selectedView is IMultiSelector<IndexViewModel> selectorView)
            {
                IndexViewModel[] selectedIndexes = selectorView.Selected;

                if (selectedIndexes == null || selectedIndexes.Length == 0)
                {
                    MetroMessage.Info(this, Resources.NoSelectedIndexes);
                    return;
                }
                Guid sessionId = Telemetry.Instance.FeatureEnter(TelemetryStrings.FastAnalyzeStart, null);
                // The focused node's tag is read as an object info, and its Name decides between
                // refreshing everything and refreshing one node.
                string selectedNode = ((SqlObjectInfo)objectTreeView1.FocusedNode.Tag).Name;
                ShowProgress(Resources.Analyzing);
                try
                {
                    if (selectedNode == "All instances")
                    {
                        List<DevExpress.XtraTreeList.Nodes.TreeListNode> nodes = objectTreeView1.GetNodeList();
                        foreach (var node in nodes)
                        {
                            // Level 0 is the root and level 1 its direct children; deeper nodes
                            // are not refreshed separately in this branch.
                            if (node.Level <= 1)
                            {
                                await objectTreeView1.RefreshNodeAsync(node, ScanDensityType);
                            }
                        }
                        nodes.RemoveAt(0);
                    }
                    else
                    {
                        await objectTreeView1.RefreshNodeAsync(objectTreeView1.FocusedNode, ScanDensityType);
                    }
                    
                }
                catch (Exception exception)
                {
                    Exception ex = exception.WrapFrameworkException();
                    MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
                }
                // Sits after the catch, so the progress indicator is hidden both after success and
                // after a handled failure.
                HideProgress();

                Dictionary<string, string> customAttributes = new Dictionary<string, string>();
                customAttributes.Add(TelemetryStrings.IndexesNumber, selectedIndexes.Length.ToString());
                // Closes the session opened by FeatureEnter, attaching the number of indexes that
                // were selected when the command started.
                Telemetry.Instance.FeatureExit(sessionId, customAttributes);
            }
        }        
    }
}
