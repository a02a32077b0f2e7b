/*
 * View model for the files changed in one changeset. Assigning SelectedVersionNumber synchronously
 * fetches that version's details from source control. The fetch shows a progress caption and
 * records the item count in telemetry. Each item's status is normalized to Added, Modified or
 * Deleted, and a change notification is raised for ChangeSetDetails. It also owns a child view
 * model, built on the same database link, that lists changesets per object.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.SC;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.History.ViewModels
{
    public class ChangeSetDetailsViewModel : ViewModelBase
    {
        string m_selectedVersionNumber;
        private LinkDatabaseInfo m_dbInfo;
        /// <summary>
        /// Child is created through DevExpress ViewModelSource and receives the same link info, so
        /// both view models query the same repository.
        /// </summary>
        public ChangeSetDetailsViewModel(LinkDatabaseInfo dbInfo)
        {
            m_dbInfo = dbInfo;
            Child = ViewModelSource.Create(() => new ChangesetsByObjectViewModel(dbInfo));
        }

        public List<ChangesetDetails> ChangeSetDetails { get; set; }

        public ChangesetsByObjectViewModel Child { get; }

        public string SelectedVersionNumber
        {
            get => m_selectedVersionNumber;
            set
            {
                m_selectedVersionNumber = value;
                // The fetch runs inside the setter, so the assignment blocks until the source
                // control calls finish; failures yield an empty list rather than an exception.
                ChangeSetDetails = GetChangeSetDetails(m_selectedVersionNumber);
                RaisePropertyChanged(() => ChangeSetDetails);
            }
        }
        
        List<ChangesetDetails> GetChangeSetDetails(string version)
        {
            try
            {
                // Reuses the progress display if one is already running, otherwise starts it; both
                // the success and failure paths stop it.
                if (Initializer.Started)
                    Initializer.SetCaption("Getting changeset details...\t\t");
                else Initializer.Start("Getting changeset details...\t\t");

                SourceControlConnectionInfo connection = m_dbInfo.SourceControlConnectionInfo;

                FeatureSensor getDependenciesSensor = new FeatureSensor("Repository", "GetChangeSetDetailsByVersion");
                ISourceControlImplementor driver = SourceControlDriver.Driver(connection);
                
                // Latest is fetched before the details query; both calls go through InvokeSafe on
                // the same driver.
                driver.InvokeSafe(sc => sc.GetLatest(true));
                List<ChangesetDetails> changesetDetail =
                    driver.InvokeSafe(sc => sc.GetChangesetDetails(version));

                getDependenciesSensor.AddData(new Dictionary<string, string>
                {
                    { "TotalItemsCount", $"{changesetDetail.Count}" }
                });
                getDependenciesSensor.Dispose();
                
                SetMutualChangesetStatus(changesetDetail);
                Initializer.Stop();
                return changesetDetail;
            }
            catch (Exception ex)
            {
                Initializer.Stop();
                // With an empty version the failure is silent; for any other version the exception
                // message is also shown in a message box.
                if (!string.IsNullOrEmpty(version))
                    MessageBox.Show(ex.Message, "Getting changeset details", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new List<ChangesetDetails>();
            }
        }

        /// <summary>
        /// Maps status words by case-insensitive prefix, e.g. "edit" or "Rename" become "Modified"
        /// and "remove" becomes "Deleted"; a status matching none of the prefixes is left as it
        /// was.
        /// </summary>
        private static void SetMutualChangesetStatus(List<ChangesetDetails> changesetDetails)
        {
            foreach (ChangesetDetails changesetDetail in changesetDetails)
            {
                if (changesetDetail.Status.ToLower().StartsWith("add"))
                    changesetDetail.Status = "Added";
                else if (changesetDetail.Status.ToLower().StartsWith("modif") ||
                         changesetDetail.Status.ToLower().StartsWith("edit") ||
                         changesetDetail.Status.ToLower().StartsWith("rename"))
                    changesetDetail.Status = "Modified";
                else if (changesetDetail.Status.ToLower().StartsWith("delete") ||
                         changesetDetail.Status.ToLower().StartsWith("remove"))
                    changesetDetail.Status = "Deleted";
            }
        }
    }
}
