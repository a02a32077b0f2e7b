/*
 * One change to the grouping tree: item and parent ids as strings, a name, a server flag and the
 * action kind.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping
{
    public class GroupingChanges
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public bool IsServer { get; set; }
        public GroupingChangeAction GroupingAction { get; set; }

       }
}
