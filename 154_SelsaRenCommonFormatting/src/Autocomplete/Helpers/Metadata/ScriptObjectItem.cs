/*
 * Presents a parsed script object as an ObjectItem for autocomplete, reading its name, SQL type,
 * base object name, case insensitivity and parameter count from that object. GetColumns builds a
 * fresh list on each call, wrapping every script column in a ScriptColumnItem in the source order.
 */
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Metadata
{
    internal class ScriptObjectItem : ObjectItem
    {
        /// <summary>
        /// The object's own name is converted to the refactoring ObjectName the base expects;
        /// scriptObject is read before the body runs, so it must be non-null.
        /// </summary>
        public ScriptObjectItem(BaseScriptObject scriptObject) 
            : base(scriptObject.GetObjectName().ConvertToRefactoringObjectName(), scriptObject.SqlType)
        {
            this.ScriptObject = scriptObject;
            this.BaseObjectName = scriptObject.BaseObjectName;
        }

        public BaseScriptObject ScriptObject { get; }

        public override bool IsCaseInsensitiveObject
        {
            get { return this.ScriptObject.IsCaseInsensitive; }
        }

        protected override List<ColumnItem> GetColumns()
        {
            List<ColumnItem> result = new List<ColumnItem>();
            foreach (BaseScriptObject.BaseColumn column in this.ScriptObject.Columns)
            {
                result.Add(new ScriptColumnItem(column));
            }
            return result;
        }

        protected override int LoadParametersCount()
        {
            return this.ScriptObject.ParametersCount;
        }
    }
}
