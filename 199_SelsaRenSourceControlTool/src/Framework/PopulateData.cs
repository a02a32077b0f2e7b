// The population steps the framework objects name (nothing to fill, the objects table, the users mappings table).
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Properties;

namespace SelsaRen.SourceControlTool.Framework
{
    internal class PopulateNullObject : IPopulateData
    {
        public void PopulateData(GenericObjectsCollection dataFilteredObjects)
        {
        }
    }

    /// <summary>
    /// One row per linked object, none checked out, locked, edited or dropped.
    /// </summary>
    internal class PopulateObjectsTable : IPopulateData
    {
        private readonly IFrameworkStorageInfo m_info;
        private readonly ISqlDataContext m_context;

        internal PopulateObjectsTable(IFrameworkStorageInfo info, ISqlDataContext context)
        {
            m_info = info;
            m_context = context;
        }

        public void PopulateData(GenericObjectsCollection dataFilteredObjects)
        {
            List<ObjectTableDataHelper> rows = dataFilteredObjects.Select(o => new ObjectTableDataHelper
            {
                ObjectName = o.Name,
                SchemaName = o.Owner,
                DatabaseID = m_info.DatabaseId,
                ObjectType = (int)o.Type,
                DatabaseUser = string.Empty
            }).ToList();

            m_context.SetColumnsList(typeof(ObjectTableDataHelper).GetProperties().Select(p => p.Name));
            m_context.WriteData(rows, m_info.TargetDatabase);
        }
    }

    /// <summary>
    /// Maps the linking login to the linked database.
    /// </summary>
    internal class PopulateUserMappingsTable : IPopulateData
    {
        private readonly IFrameworkStorageInfo m_info;
        private readonly ISqlDataContext m_context;

        internal PopulateUserMappingsTable(IFrameworkStorageInfo info, ISqlDataContext context)
        {
            m_info = info;
            m_context = context;
        }

        public void PopulateData(GenericObjectsCollection dataFilteredObjects)
        {
            string insert = string.Format("INSERT INTO [{0}].[{1}].[{2}] ([{3}], [{4}]) SELECT SUSER_SNAME(), @param0",
                m_info.TargetDatabase, Resource.SHARED_SCHEMA_NAME, Resource.SHARED_USERS_MAPPINGS_TABLE_NAME,
                Resource.COL_DATABASE_USER, Resource.COL_DATABASE_ID);
            m_context.ExecuteNonQuery(insert, new[] { m_info.DatabaseId.ToString() });
        }
    }
}
