/*
 * A shared data source definition on top of the raw XML. It gives the connection string and
 * method, the data source type, the enabled, impersonation and Windows-credential flags, and the
 * stored user name, password and prompt.
 */
using SSRSLoader.Interfaces.CatalogItemDetails.Common;

namespace SSRSLoader.Interfaces.CatalogItemDetails.DataSource
{
    public interface IDefinition : Common.IDefinition
    {
        string ConnectionMethod { get; }
        string ConnectionString { get; }
        string DataSourceType { get; }
        bool IsEnabled { get; }
        bool IsImpersonatingUser { get; }
        bool IsOriginalConnectStringExpressionBased { get; }
        bool IsUsesOriginalConnectString { get; }
        bool IsWindowsCredentials { get; }
        string Name { get; }
        string Password { get; }
        string Prompt { get; }
        string UserName { get; }
    }
}
