using SelsaRen.Engine;
using SelsaRen.Log.Exports;
using SelsaRen.LogCore;

namespace SelsaRen.Log.Core
{
}

namespace SelsaRen.Log.Core.Export
{
    /// <summary>
    /// The SQL export that also keeps the row as it was: an update is preceded by a comment line
    /// holding the old values of the columns it changes.
    /// </summary>
    public class BeforeAfterSqlExportVisitor : SqlExportVisitor, IDmlLogOperationVisitor
    {
        public BeforeAfterSqlExportVisitor(string fileName, bool isServerUnderEvaluation, string productName)
            : base(fileName, isServerUnderEvaluation, productName, null)
        {
        }

        object IDmlLogOperationVisitor.Visit(UpdateRowOperation operation)
        {
            if (!IsServerUnderEvaluation && operation.RowBefore != null && operation.RowBefore.IsValid)
            {
                var values = new System.Collections.Generic.List<string>();
                foreach (Field field in operation.RowBefore)
                {
                    values.Add("[" + field.Name + "] = " + m_formatter.FormatToRaw(field));
                }
                WriteLine("-- before: " + ExportVisitorHelpers.FixNonPrintChars(string.Join(", ", values)));
            }
            return Visit(operation);
        }
    }
}
