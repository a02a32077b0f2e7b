/*
 * Add change with string ids: the new item's id and name and the target group id.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping.GroupingChangesModels
{
    public class AddGroupingChanges
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string GroupId { get; set; }
    }
}
