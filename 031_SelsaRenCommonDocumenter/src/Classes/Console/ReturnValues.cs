namespace SelsaRen.Common.Documenter.Classes.Console
{
    /// <summary>
    /// The exit codes of the documenter's command line: 0 on success, a distinct
    /// code for each kind of failure.
    /// </summary>
    public enum ReturnValues
    {
        SUCCEEDED = 0,
        GENERAL_ERROR = 1,
        MISSING_VALUE = 2,
        INCORRECT_VALUE_FORMAT = 3,
        INCORRECT_VALUE_SWITCH = 4,
        INCOMPATIBLE_ARG = 5,
        CONTRADICTING_VALUES = 6,
        DOC_PROJECT_FILE_INVALID = 7,
        DOC_LOAD_ERROR = 8,
        DOC_FILE_OR_DIRECTORY_INVALID_PATH = 9,
        DOC_OUTPUT_DIRECTORY_ACCESS_LIMITED = 10,
        DOC_EXECUTION_EXCEPTION = 11,
    }

    /// <summary>
    /// The names the data-source processes of the command line give the same exit codes.
    /// </summary>
    public enum DocConsoleExitCodes
    {
        General = ReturnValues.GENERAL_ERROR,
        InvalidSwitchValue = ReturnValues.INCORRECT_VALUE_FORMAT,
        ConnectionProblem = ReturnValues.DOC_LOAD_ERROR,
        FileOrDirectoryDoesNotExist = ReturnValues.DOC_FILE_OR_DIRECTORY_INVALID_PATH,
    }
}
