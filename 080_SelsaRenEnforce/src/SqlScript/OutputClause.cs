/*
 * Represents an OUTPUT clause, with its full text and the optional INTO target table.
 */
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public sealed class OutputClause : StatementsPart
    {
        internal OutputClause(Statement Statement, XmlElement stick)
            : base(stick, Statement) {
        }



        public string OutputExpression {
            get {
                return Stick.Text();
            }
        }


        public TableSource TargetTable {
            get {
                return LazyLoadedTargetTable();
            }
        }



        /// <summary>
        /// Null when there is no direct object_name_or_variable child or its text is empty, as for
        /// OUTPUT without INTO.
        /// </summary>
        private TableSource LazyLoadedTargetTable() {
            var src = Stick.SingleStick(@"./object_name_or_variable");
            return src != null && src.Text() != "" ? new TableSource(Statement, src, this, "", src.Text()) : null;
        }
    }
}
