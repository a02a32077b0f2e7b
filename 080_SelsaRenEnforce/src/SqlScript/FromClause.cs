/*
 * Wraps the FROM clause node of a SELECT, exposing its tables and JOIN parts as new objects built
 * from XPath matches on each read.
 */
using System.Xml;
using System.Collections.Generic;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public class FromClause : StatementsPart
    {
        internal FromClause(Statement Statement, XmlElement stick)
            : base(stick, Statement) {
        }



        /// <summary>
        /// True when any joined_table descendant has text.
        /// </summary>
        public bool HasJoins {
            get {
                return Stick.Text(".//joined_table").Length > 0;
            }
        }


        public IReadOnlyCollection<JoinClause> Joins {
            get {
                return LazyLoadedJoins();
            }
        }


        public SelectStatement SelectStatement {
            get {
                return (SelectStatement)Statement;
            }
        }


        public IReadOnlyCollection<TableSource> TablesList {
            get {
                return LazyLoadedTablesList();
            }
        }



        /// <summary>
        /// One JoinClause per table_join node, in document order; an empty list when there are no
        /// joins.
        /// </summary>
        IReadOnlyCollection<JoinClause> LazyLoadedJoins() {
            var lst = new List<JoinClause>();
            if (!HasJoins)
                return lst;
            Stick.ForEachSubStick(".//table_join", stick => lst.Add(new JoinClause(Statement, stick, this)));
            return lst;
        }


        /// <summary>
        /// With joins, the XPath "table_source[1]" keeps only the first table_source under each
        /// parent, so joined tables are reached through Joins instead of being listed twice;
        /// without joins every table_source is listed.
        /// </summary>
        private IReadOnlyCollection<TableSource> LazyLoadedTablesList() {
            var lst = new List<TableSource>();
            var tableStickName = HasJoins ? @".//table_source[1]" : @".//table_source";
            Stick.ForEachSubStick(tableStickName, stick => lst.Add(new TableSource(Statement, stick, this, null, null)));
            return lst;
        }

    }

}
