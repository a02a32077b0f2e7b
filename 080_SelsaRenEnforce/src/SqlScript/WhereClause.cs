using System.Xml;

namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// The WHERE clause of a statement.
    /// </summary>
    public sealed class WhereClause : StatementsPart
    {
        internal WhereClause(Statement statement, XmlElement stick)
            : base(stick, statement)
        {
        }
    }
}
