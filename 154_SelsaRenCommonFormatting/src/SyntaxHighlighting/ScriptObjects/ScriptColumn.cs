/*
 * Plain holder for a column or parameter as declared in the script: its name, its type text, and
 * the identity, primary key and rowguid flags. The one-argument constructor sets only the name.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects
{
    internal class ScriptColumn
    {
        internal ScriptColumn()
        {
        }

        internal ScriptColumn(string name)
        {
            Name = name;
        }

        internal string ColumnType { get; set; }

        internal bool IsIdentity { get; set; }

        internal bool IsPrimaryKey { get; set; }

        internal bool IsRowGuidCol { get; set; }

        internal string Name { get; set; }
    }
}
