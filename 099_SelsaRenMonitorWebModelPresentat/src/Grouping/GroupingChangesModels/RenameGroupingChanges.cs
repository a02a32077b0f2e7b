/*
 * Rename change: the item's string id and its new name.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping.GroupingChangesModels
{
    public class RenameGroupingChanges
    {
        public string Id { get; set; }
        public string NewName { get; set; }
    }
}
