namespace SelsaRen.UnitTest.Objects
{
    /// <summary>
    /// Run state of a tree object, shown during and after runs.
    /// </summary>
    public enum State
    {
        Unknown,
        Waiting,
        Running,
        Failure,
        Success,

        /// <summary>
        /// The names the unit test screens (134) use for the same states
        /// </summary>
        Default = Unknown,
        InProgress = Running,
        Failed = Failure,
        Error = Failure,
        Successful = Success
    }
}
