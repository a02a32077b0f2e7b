using System;
using SelsaRen.Trigger.Core;

namespace SelsaRen.Clean.Classes.ViewModel
{
    /// <summary>
    /// The schema-change options page's view of the Trigger options
    /// </summary>
    public class OptionsGeneralViewModel
    {
        public OptionsGeneralViewModel(TriggerOptions options)
        {
            Options = options;
        }

        public TriggerOptions Options { get; private set; }

        public bool AutoReportSchemaChangesOnProjectOpen
        {
            get { return Options.AutoReportSchemaChangesOnProjectOpen; }
            set { Options.AutoReportSchemaChangesOnProjectOpen = value; }
        }

        public int ReportMultiplier
        {
            get { return Options.ReportMultiplier; }
            set { Options.ReportMultiplier = value; }
        }

        /// <summary>
        /// The counter's name as the combo shows it; a name RefPointType does not hold leaves the value as it is
        /// </summary>
        public string RefPoint
        {
            get { return Options.RefPoint.ToString(); }
            set
            {
                RefPointType refPoint;
                if (Enum.TryParse(value, out refPoint))
                    Options.RefPoint = refPoint;
            }
        }

        public bool ReportSchemaChangesForNonAuditTables
        {
            get { return Options.ReportSchemaChangesForNonAuditTables; }
            set { Options.ReportSchemaChangesForNonAuditTables = value; }
        }

        public bool AutoCheckAllNewTables
        {
            get { return Options.AutoCheckAllNewTables; }
            set { Options.AutoCheckAllNewTables = value; }
        }

        public bool AutoCheckAllNewFields
        {
            get { return Options.AutoCheckAllNewFields; }
            set { Options.AutoCheckAllNewFields = value; }
        }
    }
}
