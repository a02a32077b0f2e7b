// The check state type the explorer control names by alias (the control uses no value of it).
namespace DependencyExplorer.Entities
{
    public enum TreeNodeCheckState
    {
    }
}
