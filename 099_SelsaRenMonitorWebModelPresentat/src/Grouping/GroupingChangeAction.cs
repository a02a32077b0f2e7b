/*
 * Added, RenameGroup and MovedGroupItem alias Add, Rename and Move. DeletedWithChildrenGroups is
 * 5, after Delete's 4.
 */
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Grouping
{
    public enum GroupingChangeAction
    {
        None,

        Add,

        Rename,

        Move,

        Delete,
        Added = Add,
        RenameGroup = Rename,
        MovedGroupItem = Move,
        DeletedWithChildrenGroups = 5
    }
}
