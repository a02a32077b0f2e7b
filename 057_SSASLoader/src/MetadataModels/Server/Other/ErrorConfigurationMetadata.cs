/*
 * Error-handling settings: how calculation errors, duplicate keys, keys not found and null keys
 * are treated. It also holds the key error action, a key error limit stored as a long with its own
 * limit action, and a key error log file path.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Other
{
    public class ErrorConfigurationMetadata
    {
        public ErrorOptionMetadata CalculationError { get; set; }
        public ErrorOptionMetadata KeyDuplicate { get; set; }
        public KeyErrorActionMetadata KeyErrorAction { get; set; }
        public long KeyErrorLimit { get; set; }
        public KeyErrorLimitActionMetadata KeyErrorLimitAction { get; set; }
        public string KeyErrorLogFile { get; set; }
        public ErrorOptionMetadata KeyNotFound { get; set; }
        public ErrorOptionMetadata NullKeyConvertedToUnknown { get; set; }
        public ErrorOptionMetadata NullKeyNotAllowed { get; set; }
    }
}
