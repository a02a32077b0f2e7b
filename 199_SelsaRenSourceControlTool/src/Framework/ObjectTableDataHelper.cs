// One row of the shared objects table as SqlDataContext.WriteData bulk-copies it (each public property is a column of that name).
namespace SelsaRen.SourceControlTool.Framework
{
    public class ObjectTableDataHelper
    {
        public string ObjectName { get; set; }

        public string SchemaName { get; set; }

        public int DatabaseID { get; set; }

        public int ObjectType { get; set; }

        public bool IsCheckedOut { get; set; }

        public bool IsLocked { get; set; }

        public bool IsEdited { get; set; }

        public string DatabaseUser { get; set; }

        public bool IsDropped { get; set; }
    }
}
