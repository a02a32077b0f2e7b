namespace SelsaRen.Comply.Processor.Actors
{
    /// <summary>
    /// Actor Category
    /// </summary>
    internal enum ActorCategory
    {
        /// <summary>
        /// DistributedComply
        /// </summary>
        DistributedComply = 0,

        /// <summary>
        /// CentralComply
        /// </summary>
        CentralComply = 1,

        /// <summary>
        /// System
        /// </summary>
        System = 2,

        /// <summary>
        /// CriticalSystem
        /// </summary>
        CriticalSystem = 3
    }
}
