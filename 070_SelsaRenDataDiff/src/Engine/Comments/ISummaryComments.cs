/*
 * Declares two enums for summaries: warning priorities with explicit values spaced 0, 50 and 100,
 * and the kinds of action a summary can list.
 */
using System.Security.Cryptography;
using System.Reflection;

using SelsaRen.DataDiff.Engine.Model;
using SelsaRen.DataDiff.Engine.Backup;

namespace SelsaRen.DataDiff.Engine.Comments
{
    public enum WarningPriority
    {
        /// <summary>
        /// The explicit values let priorities be compared numerically, so High (100) &gt; Medium
        /// (50) &gt; Low (0).
        /// </summary>
        Low = 0,
        Medium = 50,
        High = 100
    }

    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum SummaryActionType
    {
        InsertRow,
        DeleteRow,
        UpdateRow,
        DropIndexes,
        DisableTriggers,
        DisableForeignKeys,
        DisableChecks,
        CreateIndexes,
        EnableTriggers,
        EnableForeignKeys,
        EnableChecks,
        ExecutePreProcessingScript,
        ExecutePostProcessingScript
    }
}
