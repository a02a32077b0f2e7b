/*
 * Represents an ORDER BY clause, offering its raw text, that text split into words, and one
 * OrderedColumn per ordered expression.
 */
using System.Xml;
using System.Collections.Generic;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public sealed class OrderByClause : StatementsPart
    {
        internal OrderByClause(Statement Statement, XmlElement stick)
            : base(stick, Statement) {
        }



        public string OrderByAllExpressions {
            get {
                return Stick.Text(".//order_by_expression_list");
            }
        }


        public string[] OrderByList {
            get {
                return OrderByAllExpressions.SplitWords();
            }
        }


        public IReadOnlyCollection<OrderedColumn> OrderedColumns {
            get {
                return LazyLoadedOrderedColumns();
            }
        }



        /// <summary>
        /// Columns are numbered from 1 in document order by the pre-increment; Statement as
        /// SelectStatement passes null when the statement is not a SELECT.
        /// </summary>
        private IReadOnlyCollection<OrderedColumn> LazyLoadedOrderedColumns() {
            var lst = new List<OrderedColumn>();
            int num = 0;
            Stick.ForEachSubStick(@".//order_by_expression", stick => lst.Add(new OrderedColumn(Statement as SelectStatement, this, stick, ++num)));
            return lst;
        }
    }
}
