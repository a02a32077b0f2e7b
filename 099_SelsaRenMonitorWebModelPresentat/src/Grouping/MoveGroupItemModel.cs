/*
 * Request to move an item to a new parent by Guid, with a flag telling servers apart from groups.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping
{
    public class MoveGroupItemModel
    {
        public Guid Id { get; set; }
        public Guid NewParentId { get; set; }
        public bool IsServer { get; set; }
    }
}
