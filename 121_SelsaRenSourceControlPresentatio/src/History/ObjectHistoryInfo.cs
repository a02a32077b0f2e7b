/*
 * Describes a database object and rebuilds its relative script path on every read: the type folder
 * from SqlObjClassFullNameMultiple, an optional "schema." prefix, the name and ".sql", e.g. schema
 * "dbo", name "T" gives "<folder>/dbo.T.sql".
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.Presentation.History
{
    public class ObjectHistoryInfo
    {
        public string Name { get; set; }
        public string RelativePath => FormatRelativePath();
        public string Schema { get; set; }
        public string Server { get; set; }
        
        public SqlObjClass Type { get; set; }

        private string FormatRelativePath()
        {
            string schema = string.IsNullOrEmpty(Schema) ? string.Empty : Schema + ".";
            string type = SelsaRen.Diff.Engine.Helper.SqlHelper.SqlObjClassFullNameMultiple(Type);
            return type + "/" + schema + Name + ".sql";
        }
    }
}
