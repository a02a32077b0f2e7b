/*
 * Describes one node of a topology view, tied to a replica and a parent by Guid. Its role, modes
 * and health are display strings, and it carries a list of charts.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.AlwaysOn
{
    public class AlwaysOnTopologyNode
    {
        public AlwaysOnTopologyNode()
        {
            // Charts starts as an empty list, so a node without chart data can be iterated without
            // a null check.
            Charts = new List<Chart>();
        }

        public Guid Id { get; set; }
        public Guid ReplicaId { get; set; }
        public string Name { get; set; }
        public Guid ParentId { get; set; }
        public bool isEnabled { get; set; }
        public bool IsFailover { get; set; }
        public string FailoverMode { get; set; }
        public string Role { get; set; }
        public string AvailabilityMode { get; set; }
        public string SynchronizationHealth { get; set; }
        public string ClientConnection { get; set; }
        public List<Chart> Charts { get; set; }
    }
}
