namespace SelsaRen.UnitTest.Data.Result
{
    /// <summary>
    /// Test execution result.
    /// </summary>
    public class TestExecResult : SqlResult
    {
        /// <summary>
        /// Gets the test class name.
        /// </summary>
        public string TestClass { get; private set; }

        /// <summary>
        /// Gets the test name.
        /// </summary>
        public string TestName { get; private set; }

        /// <summary>
        /// Gets the execution time in seconds.
        /// </summary>
        public double ExecutionTime { get; private set; }

        /// <summary>
        /// Gets or sets failure type.
        /// </summary>
        public string FailureType { get; set; }

        /// <summary>
        /// Initialize a new instance of the <see cref="T:TestExecResult" /> class.
        /// </summary>
        /// <param name="success">Indicator of success.</param>
        /// <param name="message">Message.</param>
        /// <param name="testClass">Test class name.</param>
        /// <param name="testName">Test name.</param>
        /// <param name="executionTime">Execution time in seconds.</param>
        public TestExecResult(bool success, string message, string testClass, string testName, double executionTime) : base(success, message)
        {
            // The test fields are kept apart from the base message and success flag, which the
            // base constructor sets.
            TestClass = testClass;
            TestName = testName;
            ExecutionTime = executionTime;
        }
    }
}
