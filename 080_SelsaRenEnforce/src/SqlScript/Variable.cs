using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A variable declared by a DECLARE statement.
    /// </summary>
    public sealed class Variable : ParamVariable
    {
        internal Variable(Statement statement, XmlElement stick)
            : base(statement, stick)
        {
        }

        /// <summary>
        /// True when the declaration gives the variable a value.
        /// </summary>
        public override bool Inited => Stick.Text().Contains("=");
    }
}
