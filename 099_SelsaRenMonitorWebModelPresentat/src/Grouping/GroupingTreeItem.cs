/*
 * One node of the grouping tree, with flags marking what kind of item it is and a list of child
 * nodes.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping
{
    public class GroupingTreeItem
    {
        public GroupingTreeItem()
        {
            // Children start as an empty list, so a leaf has empty Items rather than null, and
            // recursive walks need no null check.
            Items = new List<GroupingTreeItem>();
        }

        public Guid Id { get; set; }
        public Guid ParentId { get; set; }
        public string Name { get; set; }
        public bool IsServer { get; set; }
        public bool IsAzureSqlDatabase { get; set; }
        public bool IsAzureManagedInstance { get; set; }
        public bool IsAmazonRds { get; set; }
        public bool IsMainItem { get; set; }
        public bool IsAvailabilityGroup { get; set; }
        public List<GroupingTreeItem> Items { get; set; }
        public bool IsFailover { get; set; }
    }
}
