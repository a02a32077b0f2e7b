/*
 * One ordered column, either from a SELECT's ORDER BY or from a CREATE INDEX column list, the
 * latter having no OrderByClause. Its kind is decided by whether a numeric or other constant
 * appears, and the kind chooses how the column name is resolved against the select list.
 */
using System;
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public class OrderedColumn : StatementsPart
    {
        public readonly int Number;

        public readonly OrderByClause OrderByClause;



        internal OrderedColumn(SelectStatement Statement, OrderByClause clause, XmlElement stick, int num)
            : base(stick, Statement) {
            this.Number = num;
            this.OrderByClause = clause;
        }


        internal OrderedColumn(CreateIndex Statement, XmlElement stick, int num)
            : base(stick, Statement) {
            this.Number = num;
            this.OrderByClause = null;
        }



        public string AllExpression {
            get {
                return Stick.Text();
            }
        }


        public string ColumnName {
            get {
                return LazyLoadedColumnName();
            }
        }


        public OrderedColumnKind OrderedColumnKind {
            get {
                return LazyLoadedOrderedColumnKind();
            }
        }


        /// <summary>
        /// Desc only when the trimmed, upper-cased text ends with " DESC"; an explicit ASC or no
        /// keyword gives Asc.
        /// </summary>
        public OrderedDirection OrderedDirection {
            get {
                return (AllExpression.Trim().ToUpper().EndsWith(" DESC")) ? OrderedDirection.Desc : OrderedDirection.Asc;
            }
        }



        /// <summary>
        /// ByNumber looks up the selected column whose Number equals the number written in the
        /// ORDER BY, not this column's own position; a miss, or a constant, gives an empty string.
        /// </summary>
        private string LazyLoadedColumnName() {
            // Example: ORDER BY 2 parses ordinal 2 and returns the TargetColumnName of the
            // selected column numbered 2. ByColumnName returns the text of the first expression
            // node.
            switch (OrderedColumnKind) {
                case OrderedColumnKind.ByNumber:
                    if (!int.TryParse(Stick.Text(".//constant/any_number").Trim(), out int ordinal))
                        return "";
                    foreach (var itm in (Statement as SelectStatement).SelectedColumns)
                        if (itm.Number == ordinal)
                            return itm.TargetColumnName;
                    return "";
                case OrderedColumnKind.ByColumnName:
                    return Stick.Text(".//expression");
            }
            return "";
        }


        /// <summary>
        /// A numeric constant gives ByNumber; any other constant, such as a string literal, gives
        /// ByConstant; everything else is treated as a column or expression.
        /// </summary>
        private OrderedColumnKind LazyLoadedOrderedColumnKind() {
            if (Stick.Text(".//constant/any_number") != "")
                return OrderedColumnKind.ByNumber;
            else if (Stick.Text(".//constant") != "")
                return OrderedColumnKind.ByConstant;
            else
                return OrderedColumnKind.ByColumnName;
        }

    }

}
