/*
 * Stores the settings of one analysis: the connection session, the layout name, the display
 * toggles and the chosen external databases. Server and Database pass through to CurrentSession.
 * IsDatabase and IsSnapshot are derived from the session's database name, so they are kept out of
 * XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SelsaRen.Common.DependencyExplorer.Model.Types;
using SelsaRen.Common.MsSQL.Db;
using yWorks.Layout;

namespace SelsaRen.Common.DependencyExplorer.Model
{
    [Serializable]
    public class AnalyzeProject
    {
        public AnalyzeProject()
        {
            SelectedExternalDatabases = new List<string>();
            CurrentSession = new MsSQLConnectionInfo();
        }

        public MsSQLConnectionInfo CurrentSession { get; set; }

        /// <summary>
        /// The getter returns null when there is no session, but the setter needs CurrentSession to
        /// be non-null.
        /// </summary>
        public string Database
        {
            get => CurrentSession?.DatabaseName;
            set => CurrentSession.DatabaseName = value;
        }

        public string Graph { get; set; }

        [XmlIgnore]
        public bool IsDatabase => !string.IsNullOrEmpty(CurrentSession?.DatabaseName);

        [XmlIgnore]
        public bool IsSnapshot => !IsDatabase;

        public string LayoutName { get; set; }

        public List<string> SelectedExternalDatabases { get; set; }

        public string Server
        {
            get => CurrentSession?.ServerName;
            set => CurrentSession.ServerName = value;
        }

        public bool ShowColumnDependencies { get; set; }

        public bool ShowColumns { get; set; }

        public string ShowDependencies { get; set; }

        public bool ShowLabels { get; set; }

        /// <summary>
        /// Starts a fresh session and copies the last saved session into it when AppSettings has
        /// one, then takes the layout and display toggles from AppSettings; ShowColumnDependencies
        /// and SelectedExternalDatabases keep their current values.
        /// </summary>
        public void SetDefaults()
        {
            CurrentSession = new MsSQLConnectionInfo();
            if (AppSettings.Instance.LastSession is object)
            {
                CurrentSession.CopyFrom(AppSettings.Instance.LastSession);
            }

            LayoutName = AppSettings.Instance.LayoutName;
            ShowLabels = AppSettings.Instance.ShowLabels;
            ShowColumns = AppSettings.Instance.ShowColumns;
            ShowDependencies = AppSettings.Instance.ShowDependencies;
        }
    }
}
