/*
 * Base for parts nested inside a statement, linking each part to its enclosing clause and to the
 * statement that owns it.
 */
using SelsaRen.Enforce.SqlMetaData;
using System.Xml;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class StatementsPart : ScriptPart
    {
        public readonly StatementsPart Clause;
        public readonly Statement Statement;

        protected StatementsPart(XmlElement stick, ScriptPart parent)
            : base(parent.SqlScript, parent.Batch, parent.server, stick, parent)
        {
            // Nested parts inherit their parent's Statement, so every depth shares one owner;
            // Clause stays null directly under a statement.
            Statement = parent is StatementsPart ? (parent as StatementsPart).Statement : parent as Statement;
            Clause    = parent as StatementsPart;
        }

        public override string ToString() => Stick.Text();
    }
}
