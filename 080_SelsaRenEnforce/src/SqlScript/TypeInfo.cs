using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// The SQL type of a variable, parameter or declared column, as written.
    /// </summary>
    public sealed class TypeInfo : StatementsPart
    {
        internal TypeInfo(Statement statement, XmlElement stick, StatementsPart parent)
            : base(stick, (ScriptPart)parent ?? statement)
        {
        }

        public string Name => Stick == null ? string.Empty : Stick.Text();
    }
}
