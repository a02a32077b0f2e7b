using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Interface for all objects containing a SQL Server database.
    /// </summary>
    internal interface ISqlDatabase : IDisposable
    {
        event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

        string DatabaseName { get; }
        void Execute(string script);
        /// <summary>
        /// Returns the errors gathered during Execute as a single string.
        /// </summary>
        string CheckErrors();
        ScriptCompatibilityLevel GetScriptCompatibilityLevel();
    }
}
