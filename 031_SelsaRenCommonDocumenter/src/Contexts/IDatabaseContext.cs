/*
 * Exposes a database data source with its source type; because T is covariant, a context over a
 * derived source can serve as one over its base.
 */
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.Documenter.Contexts
{
    internal interface IDatabaseContext<out T>
        where T : IDatabaseDatasource
    {
        T Database { get; }

        DatabaseSourceType DatabaseType { get; }
    }
}
