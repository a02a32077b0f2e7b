/*
 * Describes one table by name, schema and primary-key text plus an IsMapped flag; the constructor
 * copies the four values unchecked and all stay settable.
 */
namespace SelsaRen.SourceControlUI
{
    public class StaticDataTable
    {
        public StaticDataTable(string name, string schema, string pk, bool isMapped)
        {
            Name = name;
            Schema = schema;
            PrimaryKey = pk;
            IsMapped = isMapped;
        }

        public string Name { get; set; }

        public string Schema { get; set; }

        public string PrimaryKey { get; set; }

        public bool IsMapped { get; set; }
    }
}
