/*
 * View model for a changeset history list, covering the whole repository or, when a relative path
 * is given, one object. The constructor loads the list synchronously, updating the progress
 * caption, then creates a child details view model on the same database link. The list size is
 * capped by the HistoryChangeSetsNumber option. Any failure is logged and leaves an empty list.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.SC;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.History.ViewModels
{
    internal class ChangeSetsViewModel : ViewModelBase
    {
        private LinkDatabaseInfo m_dbInfo;
        private string m_relativePath;
        private List<Changeset> m_changesets;

        public ChangeSetsViewModel(LinkDatabaseInfo dbInfo, string relativePath = null)
        {
            m_dbInfo = dbInfo;
            m_relativePath = relativePath;
            // Loading happens before Child exists, so the Changesets change notification is raised
            // while construction is still under way.
            LoadChangesetsAsync();
            Child = ViewModelSource.Create(() => new ChangeSetDetailsViewModel(m_dbInfo));
        }

        public List<Changeset> Changesets
        {
            get => m_changesets;
            set
            {
                m_changesets = value;
                RaisePropertyChanged(() => Changesets);
            }
        }

        public ChangeSetDetailsViewModel Child { get; }

        private void LoadChangesetsAsync()
        {
            Initializer.SetCaption("Getting changesets...\t\t");
            Changesets = GetChangesets();
        }

        private List<Changeset> GetChangesets()
        {
            List<Changeset> changesetForObject = new List<Changeset>();

            try
            {
                var connection = m_dbInfo.SourceControlConnectionInfo;
                int maxChangeSetsNumber = NewApplicationOptions.Instance.General.HistoryChangeSetsNumber;
                // A null or empty path selects repository-wide history; otherwise only changesets
                // touching that object path are requested.
                changesetForObject = string.IsNullOrEmpty(m_relativePath)
                    ? SourceControlDriver.Driver(connection)
                        .InvokeSafe(sc => sc.GetChangesets(maxChangeSetsNumber))
                    : SourceControlDriver.Driver(connection)
                        .InvokeSafe(sc => sc.GetObjectChangesets(m_relativePath, maxChangeSetsNumber));
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }

            return changesetForObject;
        }
    }
}
