// Stand-in for Visual Studio's data connection (Data.Interop), which only the running IDE provides; callers read its members by reflection.
namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataConnection
    {
    }
}
