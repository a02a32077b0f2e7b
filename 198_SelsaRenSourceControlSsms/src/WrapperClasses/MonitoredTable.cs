/*
 * Holds one process-wide DataTable and a row count as static state; the static constructor starts
 * the table out empty.
 */
using System.Diagnostics.CodeAnalysis;
using System.Data;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Reviewed.")]
    internal static class MonitoredTable
    {
        public static DataTable MonitoredDataTable
        {
            get { return s_monitoredDataTable; }
            set { s_monitoredDataTable = value; }
        }
        /// <summary>
        /// Stored on its own: nothing here keeps it equal to the table's actual row count.
        /// </summary>
        public static int NumberOfRows { get; set; }
        private static DataTable s_monitoredDataTable;

        static MonitoredTable()
        {
            s_monitoredDataTable = new DataTable();
        }
    }
}
