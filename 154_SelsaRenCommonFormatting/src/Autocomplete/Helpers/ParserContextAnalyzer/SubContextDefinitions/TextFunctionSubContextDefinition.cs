/*
 * Definition that exposes a name as TableName through ITableNameContextDefinition. It starts with
 * the ObjectName sub context, and a null or empty name leaves TableName null instead of wrapping a
 * blank string.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ContextDefinitions;
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions
{
    internal class TextFunctionSubContextDefinition : SubContextDefinition, ITableNameContextDefinition
    {
        #region Constructors

        internal TextFunctionSubContextDefinition(string name)
            : base(ParserSubContext.ObjectName)
        {
            TableName = string.IsNullOrEmpty(name) ? null : new ObjectName(name);
        }

        #endregion

        #region Properties
        public ObjectName TableName { get; set; }

        #endregion
    }
}
