/*
 * Holds display data for one database, mostly as strings: status, last backup, recovery model,
 * creation date, collation, compatibility level, alert count and severity, health, chart data and
 * sizes.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem
{
    public class DatabaseInfoViewModel
    {
        public string DatabaseName { get; set; }
        public string DatabaseStatus { get; set; }
        public string LastBackup { get; set; }
        public string RecoveryModel { get; set; }
        public string DateCreated { get; set; }
        public string Collation { get; set; }
        public string CompatibilityLevel { get; set; }
        public int Alerts { get; set; }
        public string DatabaseHealth { get; set; }
        public List<PieChartData> DatabaseStatusData { get; set; }
        public List<PieChartData> DatabaseSizeOptions { get; set; }
        /// <summary>
        /// The sizes are strings, so this class does not compute the total from DatabaseSize and
        /// LogSize.
        /// </summary>
        public string TotalDatabaseSize { get; set; }
        public string DatabaseSize { get; set; }
        public string LogSize { get; set; }
        public string DatabaseAlertsSeverity { get; set; }
        /// <summary>
        /// Turns DatabaseHealth into a relative Uri on each read, and returns null when the health
        /// is null.
        /// </summary>
        public Uri DatabaseAlertsImage
        {
            get
            {
                if (DatabaseHealth == null) return null;
                return new Uri(DatabaseHealth, UriKind.Relative);
            }
        }

        public bool IsSystemDatabase { get; set; }
        /// <summary>
        /// Like Database.Image, always the relative Uri built from the fixed text Database.
        /// </summary>
        public Uri Image
        {
            get
            {
                return new Uri("Database", UriKind.Relative);
            }
        }
    }
}
