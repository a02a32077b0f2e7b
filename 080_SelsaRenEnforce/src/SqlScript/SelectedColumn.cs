/*
 * One column of a SELECT list, numbered by the select statement. Its style decides everything
 * else: "expr AS alias" is AsStyle, "alias = expr" is EqualStyle and a bare expression is
 * NoAliased, and the source column, alias and target name are taken from different expression
 * nodes accordingly.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{

    public class SelectedColumn : QueriedColumn
    {
        public readonly int Number;

        /// <summary>
        /// Second expression node in document order, or null when there are fewer than two; in
        /// EqualStyle it holds the source expression.
        /// </summary>
        private XmlElement second_expression_stick {
            get {
                var strs = Stick.SubSticks(@".//expression");
                return strs.Length < 2 ? null : strs[1];
            }
        }



        internal SelectedColumn(SelectStatement Statement, XmlElement stick, int num)
            : base(Statement, stick) {
            this.Number = num;
        }



        public bool HasAggregateFunction {
            get {
                return LazyLoadedHasAggregateFunction();
            }
        }


        public SelectedColumnStyle SelectedColumnStyle {
            get {
                return LazyLoadedStyle();
            }
        }


        public string TargetColumnName {
            get {
                return LazyLoadedTargetName();
            }
        }



        /// <summary>
        /// In EqualStyle the source is the second expression, e.g. "o.Amount" in "Total = o.Amount"
        /// gives "Amount"; other styles use the first expression as the base class does.
        /// </summary>
        protected override string LazyLoadedSourceColumnName() {
            string[] objName;
            switch (SelectedColumnStyle) {
                case SelectedColumnStyle.EqualStyle:
                    objName = second_expression_stick.TextArray(@".//object_name_base");
                    return objName.Length < 1 ? "" : objName[objName.Length - 1];
                default:
                    return base.LazyLoadedSourceColumnName();
            }
        }


        protected override string LazyLoadedSourceTableAlias() {
            switch (SelectedColumnStyle) {
                case SelectedColumnStyle.EqualStyle:
                    if (second_expression_stick != null) {
                        string[] objName = second_expression_stick.TextArray(@".//object_name_base");
                        return objName.Length <= 1 ? "" : objName[objName.Length - 2];
                    } else
                        return "";
                default:
                    return base.LazyLoadedSourceTableAlias();
            }
        }



        /// <summary>
        /// True if any function name, lower-cased, appears in SQLScript.AggregateFunctions.
        /// </summary>
        private bool LazyLoadedHasAggregateFunction() {
            foreach (string str in Stick.TextArray(@".//qualified_function/object_name"))
                if (new List<string>(SQLScript.AggregateFunctions).Contains(str.ToLower()))
                    return true;
            return false;
        }


        /// <summary>
        /// An alias node wins. Otherwise, for "Total = o.Amount": first expression "Total" (5
        /// chars), second "o.Amount" (8), total length 16 &gt; 13, and the 3 characters between
        /// them, " = ", contain '=', so EqualStyle.
        /// </summary>
        private SelectedColumnStyle LazyLoadedStyle() {
            if (Stick.CheckClause(@".//column_alias"))
                return SelectedColumnStyle.AsStyle;

            string literal = second_expression_stick?.Text();
            if (!string.IsNullOrEmpty(literal)) {
                var firstExp = expression_stick.Text();
                if (AllExpression.Length > firstExp.Length + literal.Length && AllExpression.StartsWith(firstExp) &&
                        AllExpression.Substring(firstExp.Length, AllExpression.Length - firstExp.Length - literal.Length).Trim().IndexOf("=") >= 0)
                    return SelectedColumnStyle.EqualStyle;
            }
            return SelectedColumnStyle.NoAliased;
        }


        /// <summary>
        /// NoAliased takes the last object_name_base anywhere in the column; EqualStyle uses the
        /// first expression, "Total" in the example above.
        /// </summary>
        private string LazyLoadedTargetName() {
            switch (SelectedColumnStyle) {
                case SelectedColumnStyle.NoAliased:
                    string[] objName = Stick.TextArray(@".//object_name_base");
                    return objName.Length == 0 ? "" : objName[objName.Length - 1];
                case SelectedColumnStyle.AsStyle:
                    return Stick.Text(@".//column_alias//object_name_base");
                default:
                    return expression_stick.Text();
            }
        }
    }

}
