/*
 * View model for picking a changeset of one object. Setting SelectedRelativePath raises a change
 * for ComboBoxEditSource. That getter then returns the per-path list from a cache, which fetches
 * it from source control only on the first request for that path. A telemetry count is recorded on
 * each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using DevExpress.Mvvm;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl.Presentation.History.ViewModels
{
    public class ChangesetsByObjectViewModel : ViewModelBase
    {
        List<ChangesetsAsSource> m_comboBoxEditSource;
        string m_selectedRelativePath;
        private LinkDatabaseInfo m_dbInfo;

        Cache<List<ChangesetsAsSource>> Cache { get; }

        public ChangesetsByObjectViewModel(LinkDatabaseInfo dbInfo)
        {
            m_dbInfo = dbInfo;
            // The creator reads SelectedRelativePath rather than the cache key; this holds because
            // GetItem is only called with the current SelectedRelativePath.
            Cache = new Cache<List<ChangesetsAsSource>>(() => GetChangesetsAsSources());
        }

        public List<ChangesetsAsSource> ComboBoxEditSource
        {
            get
            {
                // Each read re-queries the cache and overwrites the backing field, so a value
                // assigned through the setter is replaced on the next read.
                m_comboBoxEditSource = GetChangesetsForObjects();
                return m_comboBoxEditSource;
            }
            set => m_comboBoxEditSource = value;
        }

        public string SelectedRelativePath
        {
            get => m_selectedRelativePath;
            set
            {
                m_selectedRelativePath = value;
                RaisePropertyChanged(() => ComboBoxEditSource);
            }
        }

        List<ChangesetsAsSource> GetChangesetsForObjects()
        {
            // An empty path returns an empty list without touching the cache, which also keeps
            // null keys out of its dictionary.
            if (string.IsNullOrEmpty(SelectedRelativePath))
                return new List<ChangesetsAsSource>();

            FeatureSensor getChangesetForObjectSensor = new FeatureSensor("Repository", "GetChangeSetsForObject");
            List<ChangesetsAsSource> changesetForObjects = Cache.GetItem(SelectedRelativePath);
            getChangesetForObjectSensor.AddData(new Dictionary<string, string>
            {
                { "TotalChangeSetsCount", $"{changesetForObjects.Count}" }
            });
            getChangesetForObjectSensor.Dispose();
            return changesetForObjects;
        }
        
        List<ChangesetsAsSource> GetChangesetsAsSources()
        {
            if (string.IsNullOrEmpty(SelectedRelativePath))
                return new List<ChangesetsAsSource>();
            
            if (Initializer.Started)
                Initializer.SetCaption("Loading changeset for object...");
            else Initializer.Start("Loading changeset for object...\t\t");

            SourceControlConnectionInfo connection = m_dbInfo.SourceControlConnectionInfo;
            int maxChangeSetsNumber = NewApplicationOptions.Instance.General.HistoryChangeSetsNumber;
            // Display text is "version - created (user)", e.g. version "12" gives "12 - <created>
            // (<user>)"; results are capped by HistoryChangeSetsNumber.
            List<ChangesetsAsSource> changesets = SourceControlDriver.Driver(connection)
                .InvokeSafe(sc => sc.GetObjectChangesets(SelectedRelativePath, maxChangeSetsNumber))
                .Select(i =>
                    new ChangesetsAsSource(SelectedRelativePath, i.Version,
                        $"{i.Version} - {i.Created} ({i.User})")).ToList();

            Initializer.Stop();
            return changesets;
        }
    }
}
