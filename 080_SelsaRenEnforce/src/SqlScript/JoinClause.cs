/*
 * Models one JOIN within a FROM clause: the written join keywords are normalized and mapped to a
 * JoinType, from which the canonical spelling, the ON condition and the full-qualification check
 * follow. Its Clause is the owning FromClause, passed as parent in the constructor. Every property
 * re-reads the XML node on each access.
 */
using System;
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public class JoinClause : StatementsPart
    {
        internal JoinClause(Statement Statement, XmlElement stick, FromClause fromClause)
            : base(stick, fromClause) {
        }



        public FromClause FromClause {
            get {
                return (FromClause)Clause;
            }
        }


        public string FullQualifiedJoinDefinition {
            get {
                return LazyLoadedFullQualifiedJoinDefinition();
            }
        }


        /// <summary>
        /// Compares the written keywords with the canonical form, e.g. "LEFT JOIN" gives "LEFT
        /// OUTER JOIN" and so false, as does a bare "JOIN".
        /// </summary>
        public bool IsFullQualified {
            get {
                return FullQualifiedJoinDefinition == JoinDefinition;
            }
        }


        public Expression JoinCondition {
            get {
                return LazyLoadedJoinCondition();
            }
        }


        /// <summary>
        /// Whitespace is collapsed and the text upper-cased so "left   outer join" matches the
        /// switch cases below.
        /// </summary>
        public string JoinDefinition {
            get {
                return Stick.Text(".//join_type").NormalizeSpaces().ToUpper();
            }
        }


        public TableSource JoinedTable {
            get {
                return LazyLoadedJoinedTable();
            }
        }


        public JoinType JoinType {
            get {
                return LazyLoadedJoinType();
            }
        }


        /// <summary>
        /// The cast throws InvalidCastException when the owning statement is not a SelectStatement.
        /// </summary>
        public SelectStatement SelectStatement {
            get {
                return (SelectStatement)Statement;
            }
        }



        private string LazyLoadedFullQualifiedJoinDefinition() {
            switch (JoinType) {
                case JoinType.Left:
                    return "LEFT OUTER JOIN";
                case JoinType.Right:
                    return "RIGHT OUTER JOIN";
                case JoinType.Full:
                    return "FULL OUTER JOIN";
                case JoinType.Cross:
                    return "CROSS JOIN";
                default:
                    return "INNER JOIN";
            }
        }


        /// <summary>
        /// CROSS JOIN has no ON condition, so null; otherwise the first all_search_condition under
        /// the join.
        /// </summary>
        private Expression LazyLoadedJoinCondition() {
            if (JoinType == JoinType.Cross)
                return null;
            return new Expression(Statement, Stick.SingleStick(@".//all_search_condition"), this);
        }


        /// <summary>
        /// The first table_source under the join node is the joined table.
        /// </summary>
        private TableSource LazyLoadedJoinedTable() {
            return new TableSource(Statement, Stick.SingleStick(@".//table_source"), this, null, null);
        }


        private JoinType LazyLoadedJoinType() {

            switch (JoinDefinition) {
                case "JOIN":
                case "INNER JOIN":
                    return JoinType.Inner;
                case "LEFT JOIN":
                case "LEFT OUTER JOIN":
                    return JoinType.Left;
                case "CROSS JOIN":
                    return JoinType.Cross;
                case "FULL JOIN":
                case "FULL OUTER JOIN":
                    return JoinType.Full;
                case "RIGHT JOIN":
                case "RIGHT OUTER JOIN":
                    return JoinType.Right;
            }
            // Any spelling outside the listed cases raises an exception quoting the raw,
            // unnormalized text.
            throw new Exception("Unrecognized join specification \"" + Stick.Text(@".//join_type") + "\"");
        }
    }

}
