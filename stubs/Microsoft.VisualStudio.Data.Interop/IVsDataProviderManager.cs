// Stand-in for Visual Studio's data provider manager service (Data.Interop), which only the running IDE provides; callers only ask the host for it.
namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataProviderManager
    {
    }
}
