namespace SelsaRen.Enforce.SqlMetaData
{
    /// <summary>
    /// The numbers do not follow declaration order: None is 1 and After is 2, so code must compare
    /// by name, not by position.
    /// </summary>
    public enum TriggerExecOrder
    {
        /// <summary>
        /// Before Trigger.
        /// </summary>
        Before = 0,
        /// <summary>
        /// After Trigger.
        /// </summary>
        After = 2,
        /// <summary>
        /// Instead of Trigger.
        /// </summary>
        None = 1
    }
}
