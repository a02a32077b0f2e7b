/*
 * Builds the list of differences shown in the action center and merges each one with its saved
 * history entry. The constructor first fills Differences through FillChangesList. That method
 * stops the Initializer and runs Core.GetDifferences under a progress dialog with two step
 * captions, then replaces the list contents. The constructor then looks up each difference in the
 * action center's history and lays the saved action type and checked state over it. In
 * apply-all-from-OE mode every difference gets CommitToDatabase whatever the history says.
 * Exceptions are logged and not rethrown, so Differences may be left empty or without the history
 * merged in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.ActionCenter.Operations;
using SelsaRen.SourceControl.Domain.MigrationScripts;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.ActionCenter.View;
using SelsaRen.SourceControl.Presentation.Misc.Classes;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.ViewModel
{
    public class ActionCenterViewModel
    {
        private View.ActionCenter m_actionCenter;
        /// <summary>
        /// Passed on to Core.GetDifferences and forces every difference's ActionType to
        /// CommitToDatabase.
        /// </summary>
        private bool m_isApplyAllFromOE;

        public List<ActionCenterObject> Differences { get; set; } = new List<ActionCenterObject>();

        public ActionCenterViewModel(View.ActionCenter actionCenter,
            LinkDatabaseInfo linkDatabaseInfo, bool isApplyAllFromOE = false)
        {
            try
            {
                m_isApplyAllFromOE = isApplyAllFromOE;
                m_actionCenter = actionCenter;
                // Must run after m_actionCenter is assigned, because the progress dialog is shown
                // over that control.
                FillChangesList(linkDatabaseInfo);

                var history = actionCenter.History.GetHistory(linkDatabaseInfo);


                Differences = Differences.Select(o =>
                {
                    // Search returns null when the difference has no saved history entry. In that
                    // case the object keeps its own action type unless apply-all mode overrides
                    // it.
                    var actionCenterObject = history.Search(o);
                    if (actionCenterObject != null)
                    {
                        o.ActionType = m_isApplyAllFromOE
                            ? ActionType.CommitToDatabase
                            : actionCenterObject.ActionType;
                    }
                    else
                    {
                        o.ActionType = m_isApplyAllFromOE
                            ? ActionType.CommitToDatabase
                            : o.ActionType;
                    }
                    // A saved checked state replaces the fetched one. Without a history entry the
                    // fetched value is kept, so an unchecked difference with no history stays
                    // unchecked.
                    o.CheckedForProcessing =
                        actionCenterObject?.CheckedForProcessing ?? o.CheckedForProcessing;

                    return o;
                }).ToList();
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Error("ActionCenterViewModel exception", e);
            }
        }

        public void FillChangesList(LinkDatabaseInfo linkDatabaseInfo)
        {
            // The Initializer is stopped before differences are fetched.
            Initializer.Stop();
            try
            {
                List<ActionCenterObject> differences =
                    ProgressHelper.ShowProgress<List<ActionCenterObject>>(m_actionCenter, new List<string>
                    {
                        GUIStrings.GETTING_LATEST,
                        GUIStrings.COMPARING_DB_AND_SC,
                    }, (progress) =>
                    {
                        return Core.GetDifferences(progress, linkDatabaseInfo, m_isApplyAllFromOE);
                    });

                // Cleared only after the fetch returns, so if GetDifferences or the progress
                // dialog throws, the previous contents stay. The same list instance is refilled in
                // place.
                Differences.Clear();

                foreach (ActionCenterObject actionCenterObject in differences)
                {
                    Differences.Add(actionCenterObject);
                }
            }
            catch (Exception e)
            {
                AddinLogger.Instance.Error("FillChangesList exception", e);
            }
        }
    }
}
