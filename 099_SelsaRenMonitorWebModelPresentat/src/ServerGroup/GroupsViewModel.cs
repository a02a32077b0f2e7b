/*
 * Holds the list of MonitorGroup entries.
 */
using SelsaRen.Monitor.Shared;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public class GroupsViewModel
    {
        public GroupsViewModel()
        {
            // Starts empty, so a reader can enumerate it without a null check.
            GroupViews = new List<MonitorGroup>();
        }
        public List<MonitorGroup> GroupViews { get; set; }
    }
}
