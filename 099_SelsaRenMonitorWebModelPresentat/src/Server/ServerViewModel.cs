/*
 * Holds the data for a server page. ServerViewModel carries a server's name, a list of
 * ServerMesurement entries, two online chart lists and details. ServerDetailsModel carries the
 * charts and details without the name or the measurements. Each ServerMesurement describes one
 * subsystem: its warning level and value, three block levels with their values, a deadlock count,
 * flags for which panels to show, and a list of databases.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Metrics;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public class ServerMesurement
    {
        public ServerMesurement()
        {
            // DatabaseList starts empty, so a subsystem with no databases reads as an empty list,
            // not null.
            DatabaseList = new List<Subsystem.Database>();
        }
        public string ServerName { get; set; }
        public string Name { get; set; }
        public SubsystemEnum SubsystemType { get; set; }
        public int LevelValue { get; set; }
        public WarningLevel WarningLevel { get; set; }
        /// <summary>
        /// Each of the three block levels pairs with the block value of the same ordinal below.
        /// </summary>
        public WarningLevel FirstBlockLevel { get; set; }
        public WarningLevel SecondBlockLevel { get; set; }
        public WarningLevel ThirdBlockLevel { get; set; }
        public int FirstBlockValue { get; set; }
        public int SecondBlockValue { get; set; }
        public int ThirdBlockValue { get; set; }
        public int NumberOfDeadlocks { get; set; }
        public bool ShouldShowPerformance { get; set; }
        public bool ShouldShowDetails { get; set; }
        public bool ShouldShowDeadlocks { get; set; }
        public bool ShouldShowWaits { get; set; }
        public bool ShouldShowDatabaseDropdown { get; set; }
        public List<Database> DatabaseList { get; set; }
        public bool HasAlerts { get; set; }
        public bool ShouldShowIndexes { get; set; }
        public bool ShouldShowAlwaysOn { get; set; }
    }

    /// <summary>
    /// None of its list properties is initialised here, so each starts null.
    /// </summary>
    public class ServerViewModel
    {
        public Guid ServerId { get; set; }
        public string ServerName { get; set; }
        public List<ServerMesurement> Mesurements { get; set; }
        public List<PieChartData> SystemOnlineData { get; set; }
        public List<PieChartData> ServerOnlineData { get; set; }
        /// <summary>
        /// Details pairs string keys with untyped values, so a reader must know each value's type
        /// before casting it.
        /// </summary>
        public List<KeyValuePair<string, object>> Details { get; set; }
    }

    public class ServerDetailsModel
    {
        public Guid ServerId { get; set; }
        public List<PieChartData> SystemOnlineData { get; set; }
        public List<PieChartData> ServerOnlineData { get; set; }
        public List<KeyValuePair<string, object>> Details { get; set; }
    }
}
