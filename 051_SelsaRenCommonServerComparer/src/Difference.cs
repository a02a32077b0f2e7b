namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Describes a difference of a single item
    /// </summary>
    public class Difference
    {
        /// <summary>
        /// The value in the master object
        /// </summary>
        public virtual object MasterValueObject { get { return null; } }

        /// <summary>
        /// The name of the difference
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// The value in the target object
        /// </summary>
        public virtual object TargetValueObject { get { return null; } }
    }
}
