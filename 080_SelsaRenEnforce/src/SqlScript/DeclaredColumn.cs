/*
 * Describes one column declared in a CREATE statement's column list, reading every property on
 * demand from the column's XML parse node (Stick) through XPath queries. Nothing is cached: each
 * property read reruns its query, and default, identity and nullability all scan the same set of
 * column option texts.
 */
using System;
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public class DeclaredColumn : StatementsPart
    {
        /// <summary>
        /// Position handed in by the creating statement; not derived here.
        /// </summary>
        public readonly int Number;



        internal DeclaredColumn(CreateColumned Statement, XmlElement stick, int num)
            : base(stick, Statement) {
            this.Number = num;
        }



        public string DefaultExpression {
            get {
                return LazyLoadedDefaultExpression();
            }
        }


        public bool Identity {
            get {
                return LazyLoadedIdentity();
            }
        }


        public string Name {
            get {
                return Stick.Text(".//object_name");
            }
        }


        public bool? Nullable {
            get {
                return LazyLoadedNullable();
            }
        }


        public TypeInfo Type {
            get {
                return LazyLoadedColumnType();
            }
        }



        private TypeInfo LazyLoadedColumnType() {
            return new TypeInfo(Statement, Stick.SingleStick(@".//sql_type"), this);
        }


        /// <summary>
        /// Once any option text matches "default*", returns the text of the first all_expression
        /// anywhere under the column, with Unbracket applied; "" when no option is a default.
        /// </summary>
        private string LazyLoadedDefaultExpression() {
            foreach (var expr in Stick.TextArray(@".//table_column_definition_option | .//column_constraint_for_function"))
                if (expr.Like("default*"))
                    return Stick.Text(@".//all_expression").Unbracket();
            return "";
        }


        /// <summary>
        /// True if any option begins with IDENTITY in any case, e.g. "identity(1,1)".
        /// </summary>
        private bool LazyLoadedIdentity() {
            foreach (var expr in Stick.TextArray(@".//table_column_definition_option | .//column_constraint_for_function"))
                if (expr.StartsWith("IDENTITY", StringComparison.InvariantCultureIgnoreCase))
                    return true;
            return false;
        }


        /// <summary>
        /// Three-valued: the first option reading NOT NULL gives false, one reading NULL gives
        /// true, and a column with neither gives null, meaning unspecified.
        /// </summary>
        private bool? LazyLoadedNullable() {
            foreach (var expr in Stick.TextArray(@".//table_column_definition_option | .//column_constraint_for_function")) {
                if (expr.NormalizeSpaces().IsEqual("NOT NULL"))
                    return false;
                else if (expr.IsEqual("NULL"))
                    return true;
            }
            return null;
        }
    }
}
