/*
 * Declares the engine's shared enumerations for comparison direction, batching, difference codes,
 * connections, owner handling, progress stages, script editors and change kinds. Several of them
 * set explicit numbers, so their integer values stay fixed when members move.
 */
using System;

namespace SelsaRen.Diff.Engine
{
    /// <summary>
    /// Comparison direction
    /// </summary>
    public enum ComparisonDirection
    {
        /// <summary>
        /// Compare from master to target
        /// </summary>
        FromMasterToTarget,
        /// <summary>
        /// Compare from target to master
        /// </summary>
        FromTargetToMaster
    }

    public enum BatchingType
    {
        NoBatches,
        OneBatch,
        BatchAfterNRows
    }

    /// <summary>
    /// Starts at 1, so default(DiffCodes), which is 0, matches no named member.
    /// </summary>
    public enum DiffCodes
    {
        InMasterOnly = 1,
        InTargetOnly = 2,
        Equal = 3,
        NotEqual = 4,
        NotCompared = 5
    }

    public enum ConnectionMode
    {
        SQLConnection,
        Snapshot
    }

    /// <summary>
    /// Master is 1 and Target is 2, so 0, the default, has no name.
    /// </summary>
    public enum ConnectionIndex
    {
        Master = 1,
        Target = 2
    }

	public enum MatchingOwners
	{
		EqualOwners,
		IgnoreOwners,
		MapOwners
	}

	public enum FilteringOwners
	{
		CurrentOwner,
		SelectedOwners,
		AllOwners
	}

	public enum IncludingOwners
	{
		Include,
		ExcludeAlways,
		ExcludeIfDifferentFromConnected,
		ExcludeIfDifferentFromDbo
	}

    /// <summary>
    /// Explicit numbers 0 to 24 keep the value of each stage stable, and Undefined is the default
    /// of 0.
    /// </summary>
    public enum ProgressStage
    {
        Undefined = 0,
        Reloading = 1,
        ReloadingUsers = 2,
        Connecting = 3,
        LoadingScriptFolder = 4,
        Comparing = 5,
        Matching = 6,
        Synchronising = 7,
        SynchronisingToSF = 8,
        GenerationSyncScript = 9,
        CheckingFiles = 10,
        Parsing = 11,
        CheckingOut = 12,
        UpdatingInSC = 13,
        GenerationSnapshot = 14,
        GenerationXmlReport = 15,
        GenerationHtmlReport = 16,
        ExportingToSF = 17,
        ExportingToSC = 18,
        ScriptExecution = 19,
        CreatingSnapshot = 20,
        CreatingRollbackScript = 21,
        CreatingDiffSnapshot = 22,
        ExportingComparisonResultsToSQL = 23,
        ExportingComparisonResultsToDatabase = 24
    }

    public enum ScriptEditor
    {
        QueryAnalyzer = 0,
        SelsaRen = 1,
        VbScriptEditor = 2,
        Other = 3
    }

    /// <summary>
    /// These bit flags combine: Rename | Alter is 9 and Drop | Create is 48. Value 4 is unused, and
    /// Unassigned is 0, meaning no bit is set, so HasFlag(Unassigned) is always true.
    /// </summary>
    [Flags]
    internal enum TypeOfChange
    {
        Unassigned = 0,
        Rename = 1,
        RenameTwice = 2,
        Alter = 8,
        Drop = 16,
        Create = 32,
        Computed = 64,
        Rowguid = 128,
        None = 256,
        DropRowguid = 512
    }
}
