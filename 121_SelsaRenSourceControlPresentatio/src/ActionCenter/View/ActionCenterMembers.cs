// The action center's members that its code-behind and PresentationLayer call and no file holds: showing it for a link
// in the host's tool window, the refresh notice, the view after going offline or online, the apply button's arrow
// (commit, apply or both; true when something is committed), the checks before an apply, the context menu's migration
// script and the static data's table.
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.MigrationScripts;
using SelsaRen.SourceControl.Presentation.Properties;
using ChangeType = SelsaRen.Common.SourceControl.Enums.ChangeType;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
	public partial class ActionCenter
	{
		public static void ShowForm(LinkDatabaseInfo linkDatabaseInfo, bool isApplyAllFromOE)
		{
			var actionCenter = Instance;
			actionCenter.LinkDatabaseInfo = linkDatabaseInfo;
			EventHandlerHelper.ActionCenterWindow?.Invoke(actionCenter);
			actionCenter.RefreshActionCenter(isApplyAllFromOE);
		}

		public void ShowRefreshInfo(bool visible, string text, bool enabled, LinkDatabaseInfo linkDatabaseInfo)
		{
			if (linkDatabaseInfo != null && LinkDatabaseInfo != null && linkDatabaseInfo != LinkDatabaseInfo)
				return;

			InformUser(visible, text);
			DisableControlsIfRefreshNeeded(enabled);
		}

		public void UpdateActionCenterView(LinkDatabaseInfo linkDatabaseInfo)
		{
			if (linkDatabaseInfo != LinkDatabaseInfo)
				return;

			SetWorkingOfflineLabel(!linkDatabaseInfo.IsLinkedInOffline, true);
			FormatAndPopulateStatusBar();
		}

		private bool ApplyButtonActionArrowChange()
		{
			var checkedObjects = CheckedObjectsForActionCenter?.ToList() ?? new List<ActionCenterObject>();
			var commit = checkedObjects.Any(o => o.ActionType == ActionType.CommitToSourceControl || o.ActionType == ActionType.CommitBoth);
			var apply = checkedObjects.Any(o => o.ActionType == ActionType.CommitToDatabase || o.ActionType == ActionType.CommitBoth);

			btnApply.Enabled = commit || apply;
			btnApply.Image = (commit && apply ? Icons.ArrowLeftRight : apply ? Icons.ArrowRight : Icons.ArrowLeft).Small();
			btnApply.Tag = commit ? GUIStrings.COMMIT : GUIStrings.APPLYING;
			return commit;
		}

		private bool IsApplyProcessReady()
		{
			if (CheckedObjectsForActionCenter == null || !CheckedObjectsForActionCenter.Any())
				return false;

			if (CheckedObjectsForActionCenter.Any(o => o.ChangeType == ChangeType.Conflict))
			{
				MetroMessage.Info(this, GUIStrings.CONFLICT_SELECTION_INFO);
				return false;
			}

			if (RequireComment && ApplyButtonActionArrowChange() && string.IsNullOrWhiteSpace(txtComment.Text))
			{
				MetroMessage.Info(this, GUIStrings.COMMIT_COMMENT);
				return false;
			}

			return IsRelatedStaticDataTableChecked(false);
		}

		private void AddMigrationScriptsClick(object sender, EventArgs e)
		{
			var actionCenterObject = gridViewDifferences.GetFocusedRow() as ActionCenterObject;
			if (actionCenterObject == null)
				return;

			new ManageMigrationScripts(LinkDatabaseInfo.DatabaseInfo.CurrentSession)
				.ActionCenterOpenMigScriptWindow(this, new ObjectEventArgs(actionCenterObject));
		}

		private static bool IsTableRelated(ActionCenterObject staticData, ActionCenterObject table)
		{
			return staticData.Schema == table.Schema && staticData.Name == table.Name;
		}
	}
}
