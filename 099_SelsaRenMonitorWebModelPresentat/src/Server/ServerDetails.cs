/*
 * Holds descriptive facts about a server for display: version, edition, status, alert count, start
 * time, memory settings, clustering, operating system and processor count.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public class ServerDetails
    {
        public string Version { get; set; }
        public string Edition { get; set; }
        public string Status { get; set; } 
        public int Alerts { get; set; }
        public DateTimeOffset RunningSince { get; set; }
        /// <summary>
        /// The memory figures are held as strings, not numbers, so no arithmetic is done on them
        /// here.
        /// </summary>
        public string MaxServerMemory { get; set; }
        public string MinServerMemory { get; set; }
        public bool Clustered { get; set; }
        public string OperatingSystem { get; set; }
        public int NumberOfProcessors { get; set; }
        public string PhysicalMemory { get; set; } 
    }
}
