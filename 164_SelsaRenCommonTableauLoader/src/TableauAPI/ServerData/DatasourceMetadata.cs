using System.Collections.Generic;

namespace SelsaRen.Common.TableauAPI.ServerData
{
    /// <summary>
    /// A published data source with the tables and columns read from its definition file.
    /// </summary>
    public class DatasourceMetadata
    {
        public string ContentUrl { get; set; }
        public string CreatedAt { get; set; }
        public string DatasourceId { get; set; }
        public string DatasourceName { get; set; }
        public string DatasourceType { get; set; }
        public string OwnerId { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public List<string> RelationList { get; set; } = new List<string>();
        public List<TableMetadata> Tables { get; set; } = new List<TableMetadata>();
        public string TagSetText { get; set; }
        public string UpdatedAt { get; set; }
    }

    public class TableMetadata
    {
        public int ColumnCount => TableColumns.Count;
        public List<string> RelationList { get; set; } = new List<string>();
        public string SchemaName { get; set; }
        public List<ColumnMetadata> TableColumns { get; set; } = new List<ColumnMetadata>();
        public string TableName { get; set; }
    }

    public class ColumnMetadata
    {
        public string DataType { get; set; }
        public string Name { get; set; }
    }
}
