/*
 * One node of the code structure tree, holding a statement type, a single-line display text, the
 * span of its first terminal, the span of the whole statement and its child statements. Equality
 * and ordering use only the start of the statement span, so different statements starting at the
 * same place are equal. Rebasing and shifting recurse through all children.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    public class Statement : IComparable<Statement>
    {
        /// <summary>
        /// Children in insertion order, appended by AddChild without change notifications.
        /// </summary>
        private readonly StatementsCollection m_statements = new StatementsCollection();

        internal Statement(StatementType statementType, string displayText, BeginEndLocation firstTerminalLocation,
            BeginEndLocation statementLocation)
        {
            StatementType = statementType;
            // Line breaks become single spaces so the text fits on one line; "\r\n" is replaced
            // first so it yields one space, not two.
            DisplayText = displayText.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");
            FirstTerminalLocation = firstTerminalLocation;
            StatementLocation = statementLocation;
        }

        public string DisplayText { get; }

        public BeginEndLocation FirstTerminalLocation { get; }

        /// <summary>
        /// ID and ParentID are assigned by CodeStructureViewer; ParentID 0 marks a top-level
        /// statement.
        /// </summary>
        public ulong ID { get; set; }

        public ulong ParentID { get; set; }

        public BeginEndLocation StatementLocation { get; }

        public IEnumerable<Statement> Statements => m_statements;

        public StatementType StatementType { get; }

        public int CompareTo(Statement other)
        {
            if (other == null)
                throw new ArgumentNullException("other");

            return StatementLocation.CompareTo(other.StatementLocation);
        }

        /// <summary>
        /// Two statements are equal when their statement spans start at the same location, even if
        /// their text or ends differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            Statement statement = obj as Statement;
            if (statement != null)
                return CompareTo(statement) == 0;

            return base.Equals(obj);
        }

        /// <summary>
        /// Pre-order: this statement first, then each child's whole subtree.
        /// </summary>
        public List<Statement> FlattenStatement()
        {
            List<Statement> flatten = new List<Statement>();
            flatten.Add(this);

            if (Statements != null)
            {
                foreach (var item in Statements)
                {
                    flatten.AddRange(item.FlattenStatement());
                }
            }
            return flatten;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Two nulls are equal, and a null left side is unequal to any non-null statement.
        /// </summary>
        public static bool operator ==(Statement statement1, Statement statement2)
        {
            if (ReferenceEquals(statement1, statement2))
                return true;
            if (ReferenceEquals(statement1, null))
                return false;
            return statement1.Equals(statement2);
        }

        /// <summary>
        /// A null left side throws here; a null right side throws from CompareTo.
        /// </summary>
        public static bool operator >(Statement statement1, Statement statement2)
        {
            if (statement1 == null)
                throw new ArgumentNullException("statement1");

            return statement1.CompareTo(statement2) > 0;
        }

        public static bool operator !=(Statement statement1, Statement statement2)
        {
            return !(statement1 == statement2);
        }

        public static bool operator <(Statement statement1, Statement statement2)
        {
            if (statement1 == null)
                throw new ArgumentNullException("statement1");

            return statement1.CompareTo(statement2) < 0;
        }

        /// <summary>
        /// Rebases both spans and, recursively, every descendant onto baseLocation.
        /// </summary>
        internal void AddBaseLocation(Location baseLocation)
        {
            StatementLocation.AddBaseLocation(baseLocation);
            FirstTerminalLocation.AddBaseLocation(baseLocation);
            foreach (Statement item in m_statements)
            {
                item.AddBaseLocation(baseLocation);
            }
        }

        internal void AddChild(Statement statement)
        {
            m_statements.AddWithoutNotify(statement);
        }

        /// <summary>
        /// Shifts both spans and all descendants by the edited range.
        /// </summary>
        internal void Change(TextRange range)
        {
            FirstTerminalLocation.Change(range);
            StatementLocation.Change(range);
            foreach (Statement item in m_statements)
            {
                item.Change(range);
            }
        }

        internal bool IsInRange(Location startRange, Location endRange)
        {
            return StatementLocation.IsInRange(startRange, endRange);
        }
    }
}
