/*
 * Adapts a BaseColumn to the ColumnItem shape by keeping the column and forwarding its type,
 * identity, primary-key, row-guid and name properties to it.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata
{
    using static SelsaRen.Common.Formatting.Metadata.BaseScriptObject;
    using SelsaRen.Common.Formatting.Refactoring.Helpers;
    using SelsaRen.Common.Formatting.Refactoring.Types;
    using SelsaRen.Common.Scripting;

    class ScriptColumnItem : ColumnItem
    {
        private readonly BaseColumn m_column;
     
        /// <summary>
        /// Both base arguments are null, so every value exposed here comes from the wrapped column,
        /// and a null column makes each property throw when read.
        /// </summary>
        public ScriptColumnItem(BaseColumn column) : base(null, null)
        {
            m_column = column;

        }

        public override string ColumnType => m_column.ColumnType;

        public override bool IsIdentity => m_column.IsIdentity;

        public override bool IsPrimaryKeyColumn => m_column.IsPrimaryKeyColumn;

        public override bool IsRowGuidCol => m_column.IsRowGuidCol;

        public override string Name => m_column.Name;
    }
}
