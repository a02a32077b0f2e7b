/*
 * Numeric process exit codes for the command-line tools; the 22 values run from 0 (success) to 21
 * with no repeats.
 */
namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Constants only, so they can serve as values of StandardReturnCodesEnum and as compile-time
    /// values elsewhere.
    /// </summary>
    public class ErrorCodes
    {
        public const int ApplicationError = 18;
        public const int ConnectionFailed = 15;
        public const int ConnectionTimeout = 14;
        public const int DuplicatedSwitch = 3;
        public const int ExecutionError = 19;
        public const int ExecutionTimeout = 20;
        public const int GeneralError = 1;
        public const int IncompatibleSwitches = 4;
        public const int InsufficientPermissions = 21;
        public const int InvalidActivationKey = 12;
        public const int InvalidFilePath = 9;
        public const int InvalidProjectFile = 10;
        public const int InvalidSwitch = 2;
        public const int InvalidValue = 7;
        public const int IoError = 16;
        public const int MissingADependentSwitch = 6;
        public const int MissingArgument = 5;
        public const int OperationCanceled = 17;
        public const int Success = 0;
        public const int TrialHasExpired = 13;
        /// <summary>
        /// ExtractReturnCodes lists no entry for this code.
        /// </summary>
        public const int UnsupportedEdition = 11;
        public const int ValueOutOfRange = 8;
    }
}
