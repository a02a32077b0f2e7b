using SelsaRen.Audit.BeforeAfter.CLRTrigger.Config;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Processing
{
    /// <summary>
    /// Base of the change detectors: the trigger's inserted and deleted rows and the audit
    /// settings of the table.
    /// </summary>
    public abstract class ChangeDetector
    {
        public IRecordSource Inserted { get; set; }

        public IRecordSource Deleted { get; set; }

        public TableAuditConfig CurrentTableConfiguration { get; set; }
    }

    public class InsertChangeDetector : ChangeDetector
    {
    }

    public class UpdateChangeDetector : ChangeDetector
    {
    }

    public class DeleteChangeDetector : ChangeDetector
    {
    }
}
