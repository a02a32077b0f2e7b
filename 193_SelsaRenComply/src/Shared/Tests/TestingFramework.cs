namespace SelsaRen.Comply.Shared.Tests
{
    /// <summary>
    /// Types of testing frameworks working with the tests.
    /// </summary>
    public enum TestingFramework
    {
        /// <summary>
        /// Testing framework unknown
        /// </summary>
        None,
        /// <summary>
        /// MSTest
        /// </summary>
        MSTest,
        /// <summary>
        /// NUnit
        /// </summary>
        NUnit
    }
}
