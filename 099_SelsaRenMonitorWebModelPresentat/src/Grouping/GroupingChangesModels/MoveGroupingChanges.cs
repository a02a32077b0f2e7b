/*
 * Move change: the item's string id, its new parent id, and whether it is a server.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping.GroupingChangesModels
{
    public class MoveGroupingChanges
    {
        public string Id { get; set; }
        public string NewParentId { get; set; }
        public bool IsServer { get; set; }
    }
}
