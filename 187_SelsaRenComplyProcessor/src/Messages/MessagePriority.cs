namespace SelsaRen.Comply.Processor.Messages
{
    /// <summary>
    /// Message Priority
    /// </summary>
    internal enum MessagePriority
    {
        /// <summary>
        /// Lowest
        /// </summary>
        Lowest = int.MinValue,
		
        /// <summary>
        /// BelowNormal
        /// </summary>
        BelowNormal = -1, 

        /// <summary>
        /// Normal
        /// </summary>
        Normal = 0,

        /// <summary>
        /// AboveNormal
        /// </summary>
        AboveNormal = 1, 
        
        /// <summary>
        /// Synchronization
        /// </summary>
        Synchronization = 2,

        /// <summary>
        /// Highest
        /// </summary>
        Highest = int.MaxValue
    }
}
