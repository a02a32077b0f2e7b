/*
 * Holds the set of log columns chosen for an export, kept in a SortedList keyed by the column
 * enum, so listing yields ascending enum order with no duplicates. Include, Exclude and Reset
 * change the set, IsIncluded tests membership, and Clone builds an independent set by including
 * each key again. MaxCount reports how many values the column enum defines.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections.ObjectModel;

namespace SelsaRen.Log.Exports
{
    /// <summary>
    /// Class that describes columns to be included in export 
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class ExportVisitorColumns
    {
        public static int MaxCount
        {
            get { return Enum.GetValues(typeof(LocalAuditorForLogClient.Column)).Length; }
        }

        public ReadOnlyCollection<LocalAuditorForLogClient.Column> ColumnsList
        {
            get
            {
                List<LocalAuditorForLogClient.Column> columns = new List<LocalAuditorForLogClient.Column>();
                foreach (var keyPair in m_columns)
                {
                    columns.Add(keyPair.Key);
                }
                // Each call builds a new snapshot, so later Include or Exclude calls do not change
                // a list already returned.
                return columns.AsReadOnly();
            }
        }
        
        public int Count
        {
            get { return m_columns.Count; }
        }
        
        public ExportVisitorColumns Clone()
        {
            ExportVisitorColumns clone = new ExportVisitorColumns();
            foreach (var keyPair in m_columns)
            {
                clone.Include(keyPair.Key);
            }
            return clone;
        }
        
        public void Include(LocalAuditorForLogClient.Column column)
        {
            // The check keeps repeated includes harmless, since SortedList.Add throws
            // ArgumentException on an existing key.
            if (!m_columns.ContainsKey(column))
            {
                m_columns.Add(column, (int)column);
            }
        }

        public void Exclude(LocalAuditorForLogClient.Column column)
        {
            // Excluding an absent column does nothing; SortedList.Remove returns false instead of
            // throwing.
            m_columns.Remove(column);
        }
        
        public void Reset()
        {
            m_columns.Clear();
        }
        
        public bool IsIncluded(LocalAuditorForLogClient.Column column)
        {
            return m_columns.ContainsKey(column);
        }
        
        #region private members

        /// <summary>
        /// Keys sort by the enum's numeric value; including values 5 then 2 lists 2 before 5.
        /// </summary>
        private SortedList<LocalAuditorForLogClient.Column, int> m_columns = new SortedList<LocalAuditorForLogClient.Column, int>();

        #endregion
    }
}
