/*
 * A tree of groups in which each node has an Id, a Name and child nodes of the same type.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public class ServerGroupHierarchyModel
    {
        public ServerGroupHierarchyModel()
        {
           // Children start empty, so a leaf group has an empty list, not null.
           Groups = new List<ServerGroupHierarchyModel>();
        }
        public Guid GroupId { get; set; }

        public string Name { get; set; }

        public List<ServerGroupHierarchyModel> Groups { get; set; }
    }
}
