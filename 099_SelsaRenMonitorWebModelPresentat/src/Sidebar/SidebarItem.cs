/*
 * One node of the sidebar tree, either a server or a group as IsServer tells, with status, alert
 * counts, platform flags and child Items.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Sidebar
{
    public class SidebarItem
    {
        public SidebarItem()
        {
        }

        /// <summary>
        /// Id is nullable, so an item can exist without one, while GroupId always holds a value and
        /// defaults to the empty Guid.
        /// </summary>
        public Guid? Id { get; set; }
        public Guid GroupId { get; set; }
        public string Name { get; set; }
        public bool IsServer { get; set; }
        public bool HasAlerts { get; set; }
        public bool IsEnabled { get; set; }
        public ServerStatusEnum ServerStatus { get; set; }
        /// <summary>
        /// The constructor does not set Items, so it starts null and a leaf node may keep null
        /// here.
        /// </summary>
        public List<SidebarItem> Items { get; set; }
        public bool IsAlwaysOn { get; set; }
        public AlertsCount AlertsCount { get; set; }
        public bool IsDefaultGroup { get; set; }
        public bool IsFailover { get; set; }
        public bool IsAzureSqlDatabase { get; set; }
        public bool IsAzureManagedInstance { get; set; }
        public bool IsAmazonRds { get; set; }
        public bool CanRemoveServer { get; set; }
    }
}
