using System.IO;

using SelsaRen.Diff.Engine.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;

namespace SelsaRen.Diff.Engine.Datasources
{
    /// <summary>
    /// A script folder (or the working folder of a source-control side): every .sql file under it
    /// is parsed into the catalog by the script-metadata reader.
    /// </summary>
    public class ScriptFolderDataSource : IDatasource
    {
        private readonly DiffSession m_info;

        public ScriptFolderDataSource(DiffSession info)
        {
            m_info = info;
        }

        public DiffDataSourceType DatasourceType => m_info.DiffSourceType;

        public void Free()
        {
        }

        public void Load(bool forceRefresh, Scripting scripting)
        {
            scripting.Free();

            MetadataSource source = new MetadataSource(Directory.GetFiles(m_info.LocalScriptPath, "*.sql", SearchOption.AllDirectories));
            source.Description.Collation = m_info.DefaultCollation;
            source.Description.Name = m_info.DatabaseName;
            source.Description.Version = (int)m_info.CompatibilityLevel;
            source.Description.ServerVersion = (int)m_info.CompatibilityLevel;

            if (scripting.Init(source))
                scripting.Reload();
        }
    }
}
