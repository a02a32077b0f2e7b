namespace SelsaRen.Common.SCC.Enums
{
    /// <summary>
    /// SCC functions return values.
    /// </summary>
    public enum OperationResult
    {
        #region Information

        /// <summary>
        /// Plug-in supports advanced options for the specified command.
        /// </summary>
        InformationAdvancedSupport = 1,
        /// <summary>
        /// The operation was canceled before completion.
        /// </summary>
        InformationOperationCanceled = 2,
        /// <summary>
        /// The project was created during the source control operation.
        /// </summary>
        InformationProjectCreated = 3,
        /// <summary>
        /// This file is not affected by any further action.
        /// </summary>
        InformationFileNotAffected = 4,
        /// <summary>
        /// The local file might have changed during the source control operation.
        /// The application or component should reload the file if possible.
        /// </summary>
        InformationReloadFile = 5,
        /// <summary>
        /// The local file is different from the file in the source control database.
        /// </summary>
        InformationFileDiffers = 6,
        /// <summary>
        /// Plug-in supports adding files from source control in two steps.
        /// </summary>
        InformationShareSubprojectOk = 7,
        #endregion
        /// <summary>
        /// Operation succeeded.
        /// </summary>
        Ok = 0,

        #region SccError
        /// <summary>
        /// System/project/parent project could not be initialized (depends upon function).
        /// </summary>
        ErrorInitializeFailed = -1,
        /// <summary>
        /// The project is unknown.
        /// </summary>
        ErrorUnknownProject = -2,
        /// <summary>
        /// Project could not be created.
        /// </summary>
        ErrorCouldNotCreateProject = -3,
        /// <summary>
        /// The user has not checked out the file, so they cannot check it in.
        /// </summary>
        ErrorNotCheckedOut = -4,
        /// <summary>
        /// The user already has the file checked out.
        /// </summary>
        ErrorAlreadyCheckedOut = -5,
        /// <summary>
        /// The file is locked, prohibiting the creation of new versions.
        /// </summary>
        ErrorFileIsLocked = -6,
        /// <summary>
        /// Another user has done an exclusive checkout on this file.
        /// </summary>
        ErrorFileOutExclusive = -7,
        /// <summary>
        /// There was a problem accessing the source control system,
        /// probably due to network or contention issues. A retry is recommended.
        /// </summary>
        ErrorAccessFailure = -8,
        /// <summary>
        /// There was a conflict during check in.
        /// </summary>
        ErrorCheckInConflict = -9,
        /// <summary>
        /// The selected file is already under source control.
        /// </summary>
        ErrorFileAlreadyExists = -10,
        /// <summary>
        /// The selected file is not under source code control.
        /// </summary>
        ErrorFileNotControlled = -11,
        /// <summary>
        /// The file is checked out.
        /// </summary>
        ErrorFileIsCheckedOut = -12,
        /// <summary>
        /// There is no specified version,
        /// </summary>
        ErrorNoSpecifiedVersion = -13,
        /// <summary>
        /// The source control system does not support this operation.
        /// </summary>
        ErrorOperationNotSupported = -14,
        /// <summary>
        /// Nonspecific error.
        /// </summary>
        ErrorNonspecificError = -15,
        /// <summary>
        /// The operation was not performed.
        /// </summary>
        ErrorOperationNotPerformed = -16,
        /// <summary>
        /// The type of the file (for example, binary) is not supported by the source control system.
        /// </summary>
        ErrorTypeNotSupported = -17,
        /// <summary>
        /// File has been auto-merged but has not been checked in pending user verification.
        /// </summary>
        ErrorVerifyMerge = -18,
        /// <summary>
        /// File has been auto-merged but has not been checked in due to a merge conflict that
        /// must be manually resolved.
        /// </summary>
        ErrorFixMerge = -19,
        /// <summary>
        /// Error due to a shell failure.
        /// </summary>
        ErrorShellFailure = -20,
        /// <summary>
        /// The user isn't able to log in to the source control system.
        /// </summary>
        ErrorInvalidUser = -21,
        /// <summary>
        /// The project is already open.
        /// </summary>
        ErrorProjectAlreadyOpen = -22,
        /// <summary>
        /// Invalid project syntax.
        /// </summary>
        ErrorProjectSyntaxError = -23,
        /// <summary>
        /// Invalid or unusable file path.
        /// </summary>
        ErrorInvalidFilePath = -24,
        /// <summary>
        /// No project is currently open.
        /// </summary>
        ErrorProjectNotOpen = -25,
        /// <summary>
        /// The user isn't allowed to perform this operation.
        /// </summary>
        ErrorNotAuthorized = -26,
        /// <summary>
        /// File syntax error.
        /// </summary>
        ErrorFileSyntaxError = -27,
        /// <summary>
        /// Local file doesn't exist.
        /// </summary>
        ErrorFileNotExist = -28,
        /// <summary>
        /// There was a connection failure.
        /// </summary>
        ErrorConnectionFailure = -29,
        /// <summary>
        /// Unknown error.
        /// </summary>
        ErrorUnknownError = -30,
        /// <summary>
        /// Background get operation is currently in progress.
        /// </summary>
        ErrorBackgroundGetInProgress = -31
        #endregion
    }

    /// <summary>
    /// SCC operation commands.
    /// </summary>
    public enum SccCommand
    {
        #region SccMenu
        /// <summary>
        /// Get the latest version of the file.
        /// </summary>
        Get = 0,
        /// <summary>
        /// Check the file(s) out.
        /// </summary>
        CheckOut = 1,
        /// <summary>
        /// Check the file(s) in.
        /// </summary>
        CheckIn = 2,
        /// <summary>
        /// Undo all the changes made to a checked-out file since the last check out.
        /// </summary>
        UncheckOut = 3,
        /// <summary>
        /// Add a file to the project.
        /// </summary>
        Add = 4,
        /// <summary>
        /// Remove the file(s) from the project.
        /// </summary>
        Remove = 5,
        /// <summary>
        /// Get difference between the local file and the most recent version in the project.
        /// </summary>
        Diff = 6,
        /// <summary>
        /// Browses to the History dialog box to show the versions of a file.
        /// </summary>
        History = 7,
        /// <summary>
        /// Renames a member of a project.
        /// </summary>
        Rename = 8,
        /// <summary>
        /// Displays file interface and status information - SCC_CAP_PROPERTIES must be set
        /// by SccGetCommandOptions in the menu field otherwise this command will never be called by the client.
        /// </summary>
        Properties = 9,
        /// <summary>
        /// Presents the application with options.
        /// </summary>
        Options = 10
        #endregion
    }
}
