/*
 * Numeric codes placed in SqlResult.ErrorCode by the test provider; every value is non-zero,
 * unlike the default of zero.
 */
namespace SelsaRen.UnitTest.Data.Result
{
    public enum ReturnCodes
    {
        FrameworkNotInstalled = 101,
        SuccessWithSomeFails = 102,

        ClassNotFound = 111,
        TestsNotFound = 112,
        IllegalTests = 113,

        ExecutionResultNotFound = 114,
        ExecutionResultMergeError = 115,

        FailedToCreateReport = 116,
        UTESessionDoesntExist = 117
    }
}
