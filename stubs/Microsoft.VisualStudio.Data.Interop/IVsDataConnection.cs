// Stand-in for a Visual Studio data connection (Microsoft.VisualStudio.Data.Interop, not served): the add-in reads its connection string from the host's object by reflection.
namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataConnection
    {
    }
}
