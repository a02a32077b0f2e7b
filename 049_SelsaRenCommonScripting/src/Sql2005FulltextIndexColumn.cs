/*
 * Builds the column clause of a full-text index for SQL Server 2005 and later. For older
 * compatibility levels it returns the base class definition instead.
 */
using System.Text;

namespace SelsaRen.Common.Scripting
{
    /// <summary> Class with the SQL 2005 specific FTI property </summary>
    public class Sql2005FulltextIndexColumn : SqlFulltextIndexColumn
    {
        internal Sql2005FulltextIndexColumn() { }

        /// <summary>
        /// The DDL statement for this column.
        /// </summary>
        public override string Definition
        {
            get
            {
                if(System.Math.Abs((int)Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2005)
                    return base.Definition;

                StringBuilder retval= new StringBuilder();
                retval.Append(Formater.SquareQuoted(Name));
                // TYPE COLUMN appears only when TypeColumnId is positive. The result is the quoted
                // Name, then an optional " TYPE COLUMN " with the quoted TypeColumnName, then "
                // LANGUAGE " and LanguageId.
                if (TypeColumnId > 0)
                {
                    retval.AppendFormat(" TYPE COLUMN {0}", Formater.SquareQuoted(TypeColumnName));
                }
                retval.AppendFormat(" LANGUAGE {0}", LanguageId);
                return retval.ToString();
            }
        }
    }

}
