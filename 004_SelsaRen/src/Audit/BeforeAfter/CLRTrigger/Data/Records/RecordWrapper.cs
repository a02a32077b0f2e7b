using System.Collections.Generic;

namespace SelsaRen.Audit.BeforeAfter.CLRTrigger.Data.Records
{
    /// <summary>
    /// One row: its values by column name.
    /// </summary>
    public class RecordWrapper
    {
        private readonly Dictionary<string, object> m_rowValues = new Dictionary<string, object>();

        public Dictionary<string, object> RowValues
        {
            get
            {
                return m_rowValues;
            }
        }
    }
}
