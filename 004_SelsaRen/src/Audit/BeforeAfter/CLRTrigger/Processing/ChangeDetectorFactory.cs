/*
 * Picks the ChangeDetector subclass that matches an insert, update or delete, then wires it with
 * the trigger's inserted and deleted record sources and the table's audit settings. Callers get
 * back a detector ready to run. Any other change type ends in an ApplicationException before any
 * detector is built.
 */
using System;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Config;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Processing
{
    public class ChangeDetectorFactory
    {
        public ChangeDetector ConstructChangeDetector(TableChangeType changeType, IRecordSource inserted, IRecordSource deleted, TableAuditConfig configuration)
        {
            ChangeDetector detector = null;

            switch (changeType)
            {
                case TableChangeType.Insert:
                    detector = new InsertChangeDetector();
                    break;
                case TableChangeType.Update:
                    detector = new UpdateChangeDetector();
                    break;
                case TableChangeType.Delete:
                    detector = new DeleteChangeDetector();
                    break;
                default:
                    throw new ApplicationException("Unsupported TableChangeType passed to change detector factory");
            }

            // Set after the switch so every detector kind receives the same three inputs; both
            // sources are passed whatever the change type.
            detector.Inserted = inserted;
            detector.Deleted = deleted;
            detector.CurrentTableConfiguration = configuration;

            return detector;
        }
    }
}
