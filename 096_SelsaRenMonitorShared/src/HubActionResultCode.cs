/*
 * Result codes for hub actions. The first five codes run 0 to 4, and most of the names that follow
 * are aliases, so Success equals OK and Failure equals Error; two aliases of one value cannot both
 * be case labels in one switch.
 */
namespace SelsaRen.Monitor.Shared
{
    [System.Serializable]
    public enum HubActionResultCode
    {
        OK,
        Error,
        UnknownError,
        Warning,
        Info,
        Ok = OK,
        Success = OK,
        Successfull = OK,
        Failed = Error,
        Fail = Error,
        Failure = Error,
        GeneralError = Error,
        AnErrorOccurred = Error,
        Unknown = UnknownError,
        UnexpectedError = UnknownError,
        /// <summary>
        /// Numbering resumes at 5 after the aliases, so the codes run on without gaps up to
        /// SelectionError = 16.
        /// </summary>
        Exception = 5,
        UnhandledExceptionOccurred,
        NotFound,
        InvalidAction,
        Invalid,
        MonitorRepositoryIssue,
        ClusterDetected = 11,
        Error2,
        FailedToConnect,
        Forced,
        NotEnoughDataForBaselines,
        SelectionError
    }
}
