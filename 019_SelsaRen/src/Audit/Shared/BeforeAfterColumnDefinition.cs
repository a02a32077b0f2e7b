/*
 * Serializable pairing of a column name with the operations recorded for it. The setter keeps only
 * Insert, Update and Delete.
 */
using System;
using System.Linq;

namespace SelsaRen.Audit.Shared
{
    [Serializable]
    public class BeforeAfterColumnDefinition
    {
        #region Variable Declarations

        private OperationType[] m_operations;

        #endregion Variable Declarations

        #region Properties

        public string Column { get; set; }

        /// <summary>
        /// Insert, Update (BeforeAfter), Delete
        /// </summary>
        public OperationType[] Operations
        {
            get { return m_operations; }
            set
            {
                // Other values are dropped, while order and duplicates are kept: for example
                // [Insert, X, Insert] becomes [Insert, Insert]. Assigning null makes Where throw
                // ArgumentNullException.
                m_operations = value.Where(p => (p == OperationType.Insert) || (p == OperationType.Update) || (p == OperationType.Delete)).ToArray();
            }
        }

        #endregion Properties
    }
}
