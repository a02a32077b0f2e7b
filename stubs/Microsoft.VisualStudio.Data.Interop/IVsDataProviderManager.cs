// Stand-in for Visual Studio's data provider manager (Microsoft.VisualStudio.Data.Interop, not served): asked for by the add-in, none of its members called; the host serves it.
namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataProviderManager
    {
    }
}
