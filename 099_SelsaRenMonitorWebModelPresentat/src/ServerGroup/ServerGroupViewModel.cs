/*
 * Gathers the data for a group page: the group Id, its alerts, information on its servers, the
 * group hierarchy and a trial-expired flag.
 */
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public class ServerGroupViewModel
    {
        public ServerGroupViewModel()
        {
            // Both lists start empty, but GroupInformationList is not set and starts null.
            GroupAlerts = new List<GroupAlert>();
            ServerInformationList = new List<ServerInformation>();
        }

        public Guid GroupId { get; set; }
        public List<GroupAlert> GroupAlerts { get; set; }
        public List<ServerInformation> ServerInformationList { get; set; }
        public ServerGroupHierarchyModel GroupInformationList { get; set; }
        public bool isTrialExpired { get; set; }
    }
}
