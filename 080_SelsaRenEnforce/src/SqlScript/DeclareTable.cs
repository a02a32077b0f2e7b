/*
 * Treats a table variable declaration as a columned object whose name is word 1 of the first
 * declare_body text and whose part name is 'table'.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public sealed class DeclareTable : CreateColumned
    {
        public DeclareTable(StatementBuilder builder) : base(builder)
        {
        }

        internal override string el_specific_part_name { get { return "table"; } }

        public string Name { get { return objectName; } }

        protected override string objectName
        {
            get { return Stick.Text("./declare_body_list/declare_body").Word(1); }
        }

        /// <summary>
        /// Owner is always empty here.
        /// </summary>
        public override string Owner { get { return ""; } }
    } //class DeclareTable

} //namespace SelsaRen.Enforce.SqlScript
