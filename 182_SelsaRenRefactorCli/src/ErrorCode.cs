namespace SelsaRen.Refactor.Cli
{
    /// <summary>
    /// Return codes of the command line. Where a standard code of SelsaRen.Common.Cli.ErrorCodes
    /// means the same, its number is used; the others follow the standard ones.
    /// </summary>
    public enum ErrorCode
    {
        SUCCESS_EXIT = 0,
        ERROR_CLI_INTERNAL_ERROR = 1,
        ERROR_CLI_SWITCH_ERROR = 6,
        ERROR_CLI_WRONG_ARGUMENT_FORMAT = 7,
        ERROR_CLI_NO_SCRIPTS = 9,
        ERROR_CLI_FILE_ALLREADY_EXIST = 16,
        ERROR_CLI_BAD_PROFILE = 22,
        ERROR_CLI_NO_ACTIVE_PROFILE = 23,
        ERROR_CLI_NOT_ELEVATED = 24
    }
}
