/*
 * Contract for a comparison source: it reports its kind, loads with an optional forced refresh and
 * a Scripting object, and frees its resources.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Datasources {
    public interface IDatasource {
        SelsaRen.Diff.Engine.Db.DiffDataSourceType DatasourceType { get; }
        void Free();
        void Load(bool forceRefresh, Scripting scripting);
	}

}
