/*
 * Describes one recognized statement: its kind, a one-line display text, the spans of its first
 * terminal and of the whole statement, and the statements nested in it. Statements order, and
 * compare equal, by the start of their whole-statement span. Edits and base offsets pass down
 * recursively to every nested statement.
 */
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    public class Statement : IComparable<Statement>
    {
        private readonly StatementType m_statementType;
        private readonly string m_displayText;
        private readonly BeginEndLocation m_firstTerminalLocation;
        private readonly BeginEndLocation m_statementLocation;
        private readonly StatementsCollection m_statements
            = new StatementsCollection();
        /// <summary>
        /// ID and ParentID are set by the viewer after construction, and a ParentID of 0 marks a
        /// root.
        /// </summary>
        private ulong m_id;
        private ulong m_parentid;
        /// <summary>
        /// displayText must not be null, since Replace is called on it.
        /// </summary>
        internal Statement(StatementType statementType,
            string displayText,
            BeginEndLocation firstTerminalLocation,
            BeginEndLocation statementLocation)
        {
            m_statementType = statementType;
            // "\r\n" is replaced first so that a Windows line break becomes one space: "a\r\nb"
            // gives "a b", not "a  b".
            m_displayText = displayText.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");
            m_firstTerminalLocation = firstTerminalLocation;
            m_statementLocation = statementLocation;
        }
        public StatementType StatementType
        {
            get
            {
                return m_statementType;
            }
        }
        public string DisplayText
        {
            get
            {
                return m_displayText;
            }
        }
        public IEnumerable<Statement> Statements
        {
            get
            {
                return m_statements;
            }
        }
        public BeginEndLocation FirstTerminalLocation
        {
            get
            {
                return m_firstTerminalLocation;
            }
        }
        public BeginEndLocation StatementLocation
        {
            get
            {
                return m_statementLocation;
            }
        }
        public ulong ID
        {
            get
            {
                return this.m_id;
            }
            set
            {
                this.m_id = value;
            }
        }
        public ulong ParentID
        {
            get
            {
                return this.m_parentid;
            }
            set
            {
                this.m_parentid = value;
            }
        }
        /// <summary>
        /// The same reference, including both null, gives true, and a null left side with a
        /// non-null right side gives false. Otherwise Equals decides, and it compares span starts.
        /// </summary>
        public static bool operator == (
            Statement statement1,
            Statement statement2)
        {
            if ((object)statement1 == (object)statement2)
            {
                return true;
            }
            if ((object)statement1 == null)
            {
                return false;
            }
            return statement1.Equals(statement2);
        }       
        public static bool operator != (
            Statement statement1,
            Statement statement2)
        {
            return !(statement1 == statement2);
        }
        /// <summary>
        /// A null right side is rejected by CompareTo, so both operands must be non-null.
        /// </summary>
        public static bool operator < (
            Statement statement1,
            Statement statement2)
        {
            if (statement1 == null)
            {
                throw new ArgumentNullException("statement1");
            }
            return statement1.CompareTo(statement2) < 0;
        }
        public static bool operator > (
            Statement statement1,
            Statement statement2)
        {
            if (statement1 == null)
            {
                throw new ArgumentNullException("statement1");
            }
            return statement1.CompareTo(statement2) > 0;
        }
        /// <summary>
        /// Orders by the start of the statement span only, through BeginEndLocation.CompareTo.
        /// </summary>
        public int CompareTo(Statement other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            return this.m_statementLocation.CompareTo(other.m_statementLocation);
        }
        /// <summary>
        /// Two different Statement objects whose spans start at the same location are equal. A
        /// non-Statement argument falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            Statement statement = obj as Statement;

            if ((object)statement != null)
            {
                return this.CompareTo(statement) == 0;
            }

            return base.Equals(obj);
        }    
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Adds the child through AddWithoutNotify rather than the collection's notifying add.
        /// </summary>
        internal void AddChild(Statement statement)
        {
            m_statements.AddWithoutNotify(statement);
        }
        internal bool IsInRange(
            Location startRange,
            Location endRange)
        {
            return m_statementLocation.IsInRange(startRange, endRange);
        }
        /// <summary>
        /// Shifts both spans of this statement and, recursively, those of every nested statement.
        /// </summary>
        internal void Change(TextRange range)
        {
            m_firstTerminalLocation.Change(range);
            m_statementLocation.Change(range);

            foreach (Statement statement in m_statements)
            {
                statement.Change(range);
            }
        }
        internal void AddBaseLocation(Location baseLocation)
        {
            m_statementLocation.AddBaseLocation(baseLocation);
            m_firstTerminalLocation.AddBaseLocation(baseLocation);

            foreach (Statement statement in m_statements)
            {
                statement.AddBaseLocation(baseLocation);
            }
        }
        /// <summary>
        /// Returns a preorder list: this statement first, then each child's own flattened list.
        /// Example: P with children A and B, where A has child C, gives P, A, C, B.
        /// </summary>
        public List<Statement> FlattenStatement()
        {
            List<Statement> result = new List<Statement>();
            result.Add(this);

            if (Statements != null)
            {
                foreach(Statement currentStatement in Statements)
                {
                    result.AddRange(currentStatement.FlattenStatement());
                }
            }

            return result;
        }
    }
}
