/*
 * Switches the active branch from the action center's branch combo box and reloads the branch list
 * when the latest changes are downloaded. ChangeActiveBranch hands the switch to a
 * BranchChangingHandler and passes it a callback that refreshes the action center. If the switch
 * is refused, the combo box goes back to the previous branch.
 */
using System;
using System.Linq.Expressions;
using System.Timers;
using System.Windows.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.ActionCenter.Operations;
using SelsaRen.SourceControl.Domain.BusinessObjects;
using SelsaRen.SourceControl.Domain.MigrationScripts.Models;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.SC_GUI;
using SelsaRen.SourceControl.Presentation.ActionCenter.ViewModel;
using SelsaRen.SourceControl.Presentation.Misc.Classes;
using DevExpress.XtraEditors;
using static SelsaRen.SourceControl.Presentation.EventHandlerHelper;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    /// <summary>
    /// User control that will appear in the action center window
    /// </summary>
    public partial class ActionCenter : XtraUserControl
    {
        private static readonly object s_balanceLock = new object();

        public delegate void RefreshButtonCLickedHandler(object sender, EventArgs e);

        public delegate void ActiveBranchChangedHandler(string activeBranch);

        public delegate void GridViewDifferencesFocusedRowChangedHandler(
            ActionCenterObject actionCenterObject);

        private void ChangeActiveBranch(string newBranchName)
        {
            // Read before the switch so the combo box can be put back if the change is refused.
            var oldBranchName = LinkDatabaseInfo.SourceControlConnectionInfo.ActiveBranch;
            var branchChangingHandler = new BranchChangingHandler(LinkDatabaseInfo);
            if (!branchChangingHandler.ChangeActiveBranch(newBranchName,
                    () => RefreshActionCenter(false)))
            {
                // The handler is detached while the old selection is restored, so resetting
                // SelectedItem does not run this method again and start a second switch.
                cmbActiveBranch.SelectedIndexChanged -= CmbActiveBranchSelectedIndexChanged;
                cmbActiveBranch.SelectedItem = oldBranchName;
                cmbActiveBranch.SelectedIndexChanged += CmbActiveBranchSelectedIndexChanged;
            }
        }

        private void DownloadLatestChanges_ButtonClicked(object sender, EventArgs e)
        {
            // Reloads the combo box from the current connection info, so branches that arrived
            // with the download can be selected.
            LoadBranchesToCombo(LinkDatabaseInfo.SourceControlConnectionInfo);
        }
    }
}
