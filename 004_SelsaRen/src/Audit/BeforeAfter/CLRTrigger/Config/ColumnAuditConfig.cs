using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Config
{
    /// <summary>
    /// The audit setting of one column of a table.
    /// </summary>
    public class ColumnAuditConfig
    {
        public string ColumnName { get; set; }

        public TableChangeType ChangeType { get; set; }
    }
}
