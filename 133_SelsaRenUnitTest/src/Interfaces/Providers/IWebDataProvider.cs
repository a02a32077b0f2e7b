/*
 * Lists available framework versions and fetches details or data for one version string.
 */
using SelsaRen.UnitTest.Data.Web;

namespace SelsaRen.UnitTest.Interfaces.Providers
{
    public interface IWebDataProvider
    {
        string[] GetAvailableVersions();
        FrameworkVersion GetVersionDetails(string version);
        FrameworkData GetVersionData(string version);
    }
}
