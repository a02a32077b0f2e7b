using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.CLRTrigger.Data;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Config
{

    /// <summary>
    /// General.
    /// </summary>
    public class TableAuditConfig
    {
        /// <summary>
        /// The m_ column configs.
        /// </summary>
        private List<ColumnAuditConfig> m_ColumnConfigs;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SelsaRen.Audit.BeforeAfter.CLRTrigger.Config.TableAuditConfig"/> class.
        /// </summary>
        public TableAuditConfig()
        {
            m_ColumnConfigs = new List<ColumnAuditConfig>();

        }

        /// <summary>
        /// Gets ColumnConfigs.
        /// </summary>
        public List<ColumnAuditConfig> ColumnConfigs
        {
            get
            {
                // Returns the live list, so callers add column settings to it directly; with no
                // setter it is never null.
                return m_ColumnConfigs;

            }

        }

        /// <summary>
        /// Gets or sets DatabaseName.
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets or sets TableName.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Gets ApplicableChangeTypes.
        /// </summary>
        public List<TableChangeType> ApplicableChangeTypes
        {
            get
            {
                // One entry per distinct change type across all columns, kept in first-seen order
                // and rebuilt on each get. Columns typed A, B, A give [A, B]; no columns give an
                // empty list.
                return (from c in ColumnConfigs select c.ChangeType).Distinct().ToList();
            }
        }
    }
}
