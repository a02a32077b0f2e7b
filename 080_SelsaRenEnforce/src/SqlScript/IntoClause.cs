/*
 * Represents the INTO target of a SELECT INTO.
 */
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public sealed class IntoClause : StatementsPart
    {
        internal IntoClause(Statement Statement, XmlElement stick)
            : base(stick, Statement) {
        }



        public TableSource IntoTable {
            get {
                return LazyLoadedIntoTable();
            }
        }




        /// <summary>
        /// Reads the direct object_name_or_variable child and builds a TableSource with "" and the
        /// target's text as its last two arguments.
        /// </summary>
        private TableSource LazyLoadedIntoTable() {
            var src = Stick.SingleStick(@"./object_name_or_variable");
            string text = src.Text();
            return new TableSource(Statement, src, this, "", text);
        }
    }
}
