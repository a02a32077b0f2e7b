// Stand-in for SSMS's named property collection of an Object Explorer node: a property's value by its name.
namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
    public interface INameObjectCollection
    {
        object Get(string name);
    }
}
