namespace SelsaRen.UnitTest.Data.Result
{
    /// <summary>
    /// Execution result of a set of tests: totals and one result per test.
    /// </summary>
    public class TestsSetExecResult : SqlResult
    {
        public double TotalExecutionTime { get; set; }

        public int Total { get; set; }

        public int FailedCount { get; set; }

        public int ErroredCount { get; set; }

        public int SuccessedCount
        {
            get { return Total - FailedCount - ErroredCount; }
        }

        public TestExecResult[] TestsResults { get; set; }

        public TestsSetExecResult(bool success, string message) : base(success, message)
        {
        }

        public TestsSetExecResult(int errorCode, string message) : base(errorCode, message)
        {
        }
    }
}
