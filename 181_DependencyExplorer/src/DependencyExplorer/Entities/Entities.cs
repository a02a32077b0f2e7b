// The check state type the explorer control names by alias (no file of the first commit declares it; the control uses no
// value of it).
namespace DependencyExplorer.Entities
{
    public enum TreeNodeCheckState
    {
    }
}
