/*
 * Three unrelated static helpers that share no state and need no call order: one turns an
 * OperationResult into a readable English sentence, one copies a string collection into a new
 * array, and one cuts a string down to a maximum length. Every helper returns a new value and
 * leaves its argument unchanged.
 */
using System.Collections.Generic;
using SelsaRen.Common.SCC.Enums;

namespace SelsaRen.Common.SCC.Helpers
{
    /// <summary>
    /// Helper methods 
    /// </summary>
    internal class SccHelper
    {
        /// <summary>
        /// Returns the description of the operation result code.
        /// </summary>
        /// <param name="operationResultCode">Result code of the source control operation.</param>
        /// <returns>String describing the result code.</returns>
        internal static string SccStatusDescription(OperationResult operationResultCode)
        {
            // Each case returns at once, so the order of the cases does not matter. Error codes
            // are the negative values -1 to -31, and information codes are the positive values 1
            // to 7. The texts mostly repeat the enum's own summaries, with small wording
            // differences in some of them.
            switch (operationResultCode)
            {
                // The error cases come first and the information cases after them. Ok (0) has no
                // case, so it falls through to the default branch.
                case OperationResult.ErrorInitializeFailed:
                    return "System/project/parent project could not be initialized (depends upon function).";
                case OperationResult.ErrorUnknownProject:
                    return "The project is unknown.";
                case OperationResult.ErrorCouldNotCreateProject:
                    return "Project could not be created.";
                case OperationResult.ErrorNotCheckedOut:
                    return "The user has not checked out the file, so cannot check it in.";
                case OperationResult.ErrorAlreadyCheckedOut:
                    return "The user already has the file checked out.";
                case OperationResult.ErrorFileIsLocked:
                    return "The file is locked, prohibiting the creation of new versions.";
                case OperationResult.ErrorFileOutExclusive:
                    return "Another user has done an exclusive checkout on this file.";
                case OperationResult.ErrorAccessFailure:
                    return
                        "There was a problem accessing the source control system, probably due to network or contention issues. A retry is recommended.";
                case OperationResult.ErrorCheckInConflict:
                    return "There was a conflict during check in.";
                case OperationResult.ErrorFileAlreadyExists:
                    return "The selected file is already under source control.";
                case OperationResult.ErrorFileNotControlled:
                    return "The selected file is not under source code control.";
                case OperationResult.ErrorFileIsCheckedOut:
                    return "The file is checked out.";
                case OperationResult.ErrorNoSpecifiedVersion:
                    return "There is no specified version.";
                case OperationResult.ErrorOperationNotSupported:
                    return "The source control system does not support this operation.";
                case OperationResult.ErrorNonspecificError:
                    return "Nonspecific error.";
                case OperationResult.ErrorOperationNotPerformed:
                    return "The operation was not performed.";
                case OperationResult.ErrorTypeNotSupported:
                    return
                        "The type of the file (for example, binary) is not supported by the source control system.";
                case OperationResult.ErrorVerifyMerge:
                    return "File has been auto-merged but has not been checked in pending user verification.";
                case OperationResult.ErrorFixMerge:
                    return
                        "File has been auto-merged but has not been checked in due to a merge conflict that must be manually resolved.";
                case OperationResult.ErrorShellFailure:
                    return "Error due to a shell failure.";
                case OperationResult.ErrorInvalidUser:
                    return "The user could not log in to the source control system.";
                case OperationResult.ErrorProjectAlreadyOpen:
                    return "The project is already open.";
                case OperationResult.ErrorProjectSyntaxError:
                    return "Invalid project syntax.";
                case OperationResult.ErrorInvalidFilePath:
                    return "Invalid or unusable file path.";
                case OperationResult.ErrorProjectNotOpen:
                    return "No project is currently open.";
                case OperationResult.ErrorNotAuthorized:
                    return "The user is not allowed to perform this operation.";
                case OperationResult.ErrorFileSyntaxError:
                    return "File syntax error.";
                case OperationResult.ErrorFileNotExist:
                    return "Local file was not found.";
                case OperationResult.ErrorConnectionFailure:
                    return "There was a connection failure.";
                case OperationResult.ErrorBackgroundGetInProgress:
                    return "Background get operation is currently in progress.";
                // This text ends with a period, but the default text does not. A caller comparing
                // strings can therefore tell an explicit ErrorUnknownError apart from an unmatched
                // value.
                case OperationResult.ErrorUnknownError:
                    return "Unknown error.";
                case OperationResult.InformationShareSubprojectOk:
                    return "Plug-in supports adding files from source control in two steps.";
                case OperationResult.InformationFileDiffers:
                    return "The local file is different from the file in the source control database.";
                case OperationResult.InformationReloadFile:
                    return
                        "Local file was changed during the source control operation; the IDE should reload the file if possible.";
                case OperationResult.InformationFileNotAffected:
                    return "The file is not affected.";
                case OperationResult.InformationProjectCreated:
                    return "The Project was created during the source control operation.";
                case OperationResult.InformationOperationCanceled:
                    return "The operation was cancelled before completion.";
                case OperationResult.InformationAdvancedSupport:
                    return "Plug-in supports advanced options for the specified command.";
                // Reached by Ok and by any integer cast to OperationResult that has no named
                // member. For example, (OperationResult)8 or (OperationResult)(-32) both return
                // "Unknown error" here.
                default:
                    return "Unknown error";
            }
        }

        /// <summary>
        /// Converts collection to array.
        /// </summary>
        /// <param name="collection">Collection to convert.</param>
        /// <returns>Converted array.</returns>
        internal static string[] CollectionToArray(ICollection<string> collection)
        {
            // The array is sized from Count before anything is copied, so it matches the
            // collection's size at this moment. An empty collection gives a zero-length array. A
            // null collection throws NullReferenceException here, because Count is read on it.
            string[] resultCollection = new string[collection.Count];
            // CopyTo fills the array from index 0 in the collection's own enumeration order, so
            // the order of a List<string> is kept.
            collection.CopyTo(resultCollection, 0);

            // The result is a separate array, so changing it later does not alter the source
            // collection.
            return resultCollection;
        }

        /// <summary>
        /// Truncates a string to maximal length.
        /// </summary>
        /// <param name="str">String to truncate.</param>
        /// <param name="maxLength">Maximal length.</param>
        /// <returns>The truncated string.</returns>
        internal static string TruncateString(string str, int maxLength)
        {
            // A null string is returned as null, and a string no longer than maxLength is returned
            // as the same instance. For example, "abc" with maxLength 3 comes back unchanged.
            if (str == null || str.Length <= maxLength)
                return str;

            // Keeps the first maxLength characters; for example, "abcdef" with maxLength 4 gives
            // "abcd". A maxLength of 0 gives an empty string for any non-empty input. A negative
            // maxLength fails the check above and makes Substring throw
            // ArgumentOutOfRangeException, so maxLength must be zero or more.
            return str.Substring(0, maxLength);
        }
    }
}
