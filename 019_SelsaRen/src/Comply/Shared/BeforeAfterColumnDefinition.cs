using System.Linq;


namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// Stores definition of before/after columns for the addition.
    /// </summary>
    [System.Serializable]
    public class BeforeAfterColumnDefinition
    {
		private OperationType[] m_operations;

        public BeforeAfterColumnDefinition()
        {
        }

        /// <summary>
        /// Name of the column
        /// </summary>
        public string Column { get; set; }

        /// <summary>
        /// To which event types to assign.
        /// Array because for every operation will be created seperate configuration and saved, since only insert event can be determined from the addition definition
        /// </summary>
        public OperationType[] Operations
        {
			get { return m_operations; }
			set { m_operations = value.Where(p => p == OperationType.Insert || p == OperationType.Update || p == OperationType.Delete).ToArray(); }
        }
    }
}
