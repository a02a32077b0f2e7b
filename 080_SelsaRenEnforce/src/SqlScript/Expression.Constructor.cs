using System.Xml;

namespace SelsaRen.Enforce.SqlScript
{
    public partial class Expression
    {
        internal Expression(Statement statement, XmlElement stick, StatementsPart clause)
            : base(stick, (ScriptPart)clause ?? statement)
        {
        }
    }
}
