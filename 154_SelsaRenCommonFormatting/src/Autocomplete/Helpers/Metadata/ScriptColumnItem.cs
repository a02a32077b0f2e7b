/*
 * Adapts a parsed script column to the ColumnItem shape used by autocomplete; each overridden
 * property reads through to the wrapped column at call time, so nothing is copied when the item is
 * built.
 */
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata
{
    internal class ScriptColumnItem : ColumnItem
    {
        private readonly BaseScriptObject.BaseColumn m_column = null;

        /// <summary>
        /// Both base arguments are null, so column facts come only from these overrides; column
        /// must be non-null, as every getter dereferences it.
        /// </summary>
        public ScriptColumnItem(BaseScriptObject.BaseColumn column)
            : base(null, null)
        {
            this.m_column = column;
        }

        public override string ColumnType
        {
            get { return this.m_column.ColumnType; }
        }

        public override bool IsIdentity
        {
            get { return this.m_column.IsIdentity; }
        }

        public override bool IsPrimaryKeyColumn
        {
            get { return this.m_column.IsPrimaryKeyColumn; }
        }

        public override bool IsRowGuidCol
        {
            get { return this.m_column.IsRowGuidCol; }
        }

        public override string Name
        {
            get { return this.m_column.Name; }
        }
    }
}
