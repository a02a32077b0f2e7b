/*
 * A column referenced in a DML statement, resolved from the object_name_base parts of the first
 * expression node; the last part is the column and the one before it the table alias.
 */
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public class QueriedColumn : StatementsPart
    {
        internal QueriedColumn(DMLStatement Statement, XmlElement stick)
            : base(stick, Statement) {
        }



        public string AllExpression {
            get {
                return Stick.Text();
            }
        }


        protected XmlElement expression_stick {
            get {
                return Stick.SingleStick(@".//expression");
            }
        }


        public string SourceColumnName {
            get {
                return LazyLoadedSourceColumnName();
            }
        }


        public string SourceTableAlias {
            get {
                return LazyLoadedSourceTableAlias();
            }
        }



        /// <summary>
        /// Example: "t.[Name]" gives parts "t" and "[Name]", so column "Name" after Unbracket and
        /// alias "t"; a bare "Name" gives alias "".
        /// </summary>
        protected virtual string LazyLoadedSourceColumnName() {
            string[] objName = expression_stick.TextArray(@".//object_name_base");
            return objName.Length < 1 ? "" : objName[objName.Length - 1].Unbracket();
        }


        protected virtual string LazyLoadedSourceTableAlias() {
            string[] objName = expression_stick.TextArray(@".//object_name_base");
            return objName.Length <= 1 ? "" : objName[objName.Length - 2].Unbracket();
        }

    }
}
