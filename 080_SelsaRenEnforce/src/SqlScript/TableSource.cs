using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A table named in a statement: in FROM, JOIN, INTO, OUTPUT or as the target of a data
    /// change, with its alias when it has one.
    /// </summary>
    public class TableSource : StatementsPart
    {
        private readonly string alias;
        private readonly string name;

        internal TableSource(Statement statement, XmlElement stick, StatementsPart clause, string alias, string name)
            : base(stick, (ScriptPart)clause ?? statement)
        {
            this.alias = alias;
            this.name = name;
        }

        /// <summary>
        /// The alias, or an empty string when the table has none.
        /// </summary>
        public string TableAlias => alias ?? (Stick == null ? string.Empty : Stick.Text(".//table_alias").Unbracket().Unquoted());

        /// <summary>
        /// The table's name as written, without its alias.
        /// </summary>
        public string Name => name ?? (Stick == null ? string.Empty : Stick.Text(".//object_name"));
    }
}
