using System.Linq;

namespace SelsaRen.Common.SourceControl.Interfaces
{
    /// <summary>
    /// Issues an abstract declaration of object that accumulates source control responses
    /// </summary>
    public interface ISourceControlResponse
    {        
        /// <summary>
        /// Adds all responses from another response list to this one
        /// </summary>
        void Join(ISourceControlResponse response);

        /// <summary>
        /// Clears currents response list.
        /// </summary>
        void Clear();

        /// <summary>
        /// Adds new success response entity
        /// </summary>
        /// 
        /// <param name="message">Message to be added</param>
        void AddSuccess(string message);


        /// <summary>
        /// Adds new success response entity
        /// </summary>
        /// 
        /// <param name="format">Message format</param>
        /// <param name="args">Message format parameters</param>
        void AddSuccess(string format, params object[] args);     


        /// <summary>
        /// Adds new error response entity
        /// </summary>
        /// 
        /// <param name="message">Message to be added</param>
        void AddError(string message);

        /// <summary>
        /// Adds new error response entity
        /// </summary>
        /// <param name="errorCode">Source control error code</param>
        /// <param name="message">Source control message</param>
       void AddError(int errorCode, string message);

        /// <summary>
        /// Adds new error response entity
        /// </summary>
        /// <param name="errorCode">Source control error code</param>
        /// <param name="message">Source control message</param>
        /// <param name="displayMessage">Source control display message</param>
        /// <remarks>
        /// Beside message source control system may contains a display message
        /// which should be shown to the end user. This method allows to add
        /// such additional display message.
        /// </remarks>
       void AddError(int errorCode, string message, string displayMessage);

        /// <summary>
        /// Adds new error response entity
        /// </summary>
        /// 
        /// <param name="format">Message format</param>
        /// <param name="args">Message format parameters</param>
        void AddError(string format, params object[] args);


        /// <summary>
        /// Adds new warning response entity
        /// </summary>
        /// 
        /// <param name="message">Message to be added</param>
        void AddWarning(string message);

        /// <summary>
        /// Adds new warning response entity
        /// </summary>
        /// 
        /// <param name="format">Message format</param>
        /// <param name="args">Message format parameters</param>
        void AddWarning(string format, params object[] args);


        /// <summary>
        /// These set flags, not items, so IsPolicyWarning and HasMergeConflict can be true while
        /// Items stays empty.
        /// </summary>
        void SetMergeConflict();
        /// <summary>
        /// Kept apart from AddWarning so callers can tell a failed policy check from an ordinary
        /// warning.
        /// </summary>
        void SetPolicyWarning();


        /// <summary>
        /// Provides access to all responses
        /// </summary>
        ISourceControlResponseList Items { get; }


        /// <summary>
        /// Identifies whether the response list is empty
        /// </summary>
        bool IsEmpty { get; }


        /// <summary>
        /// Identifies whether there is any error in responce list
        /// </summary>
        bool IsError { get; }


        /// <summary>
        /// Identifies whether there is any warning in responce list
        /// </summary>
        bool IsWarning { get; }


        /// <summary>
        /// Identifies whether source control policy check failed in responce list
        /// </summary>
        bool IsPolicyWarning { get; }

        /// <summary>
        /// Identifies whether there is a merge conflict in response list
        /// </summary>
        /// <remarks>
        /// Merge conflict may be treated as an error on higher levils, but source control system in
        /// general often has no way to treat merge conflict exactly as an error.
        /// </remarks>
        bool HasMergeConflict { get; }

        /// <summary>
        /// Provides a summary error message
        /// </summary>
        string ErrorMessage { get; }

        /// <summary>
        /// Provides errors or warnings as a display message which should be showin to the end user
        /// Useful for source controll such as TFS where messages comes up in XML format
        /// and should later be parsed
        /// </summary>
        string ErrorDisplayMessage { get; }

        /// <summary>
        /// Provides a summary warning message
        /// </summary>
        string WarningMessage { get; }
    }
}
