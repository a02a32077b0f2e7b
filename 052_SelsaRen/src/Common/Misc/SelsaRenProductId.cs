/*
 * Defines numeric product identifiers and a bundle identifier. Each member carries a
 * human-readable name in a DescriptionAttribute, which can be read back through reflection on the
 * enum field. The numbers are set explicitly and are neither contiguous nor ordered, so the
 * declaration order has no meaning and code must compare members by value.
 */
using System.ComponentModel;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Backed by long, so conversions to and from numbers go through long, although every value
    /// shown also fits in int. Each member has a distinct value, so casting a number back gives
    /// exactly one name: (SelsaRenProductId)300L is DataDiffForMySQL. Because of the gaps, an
    /// arbitrary number may match no member. For example, 20 is not declared, so Enum.IsDefined
    /// returns false for it, while a plain cast still succeeds.
    /// </summary>
    public enum SelsaRenProductId : long
    {
        [Description("SelsaRen Test")]
        Test = 1,
        [Description("SelsaRen Server side components host service")]
        HostService = 2,
        [Description("SelsaRen Analyze")]
        Analyze = 300230789L,
        [Description("SelsaRen Analyze plug-in")]
        Analyze_Plugin = 3,
        [Description("SelsaRen Backup")]
        Backup = 4,
        [Description("SelsaRen Audit")]
        Audit = 300100680L,
        [Description("SelsaRen Build")]
        Build = 300431671L,
        [Description("SelsaRen DevOps toolkit dashboard")]
        CICD = 300110243L,
        [Description("SelsaRen Compare")]
        Compare = 3002143L,
        [Description("SelsaRen Complete")]
        Complete = 300467396L,
        [Description("SelsaRen Database Power Tools for VS Code")]
        DatabasePowerToolsForVsCode = 130,
        [Description("SelsaRen Data Diff")]
        DataDiff = 300267612L,
        [Description("SelsaRen Data Diff for MySQL")]
        DataDiffForMySQL = 300L,
        [Description("SelsaRen Decrypt")]
        Decrypt = 300115572L,
        [Description("SelsaRen Defrag")]
        Defrag = 300551133L,
        [Description("SelsaRen Diff")]
        Diff = 167831L,
        [Description("SelsaRen Diff for MySQL")]
        DiffForMySQL = 105,
        [Description("SelsaRen Discover")]
        Discover = 230798933L,
        [Description("SelsaRen Doc")]
        Doc = 202696L,
        [Description("SelsaRen Doc for MySQL")]
        DocForMySQL = 110,
        [Description("SelsaRen Enforce")]
        Enforce = 300224466L,
        [Description("SelsaRen Generate")]
        Generate = 300442233L,
        [Description("SelsaRen Installer")]
        Installer = 2102020,
        [Description("SelsaRen DBA Installer")]
        InstallerDBA = 2062020,
        [Description("SelsaRen Developer Installer")]
        InstallerDeveloper = 2072020,
        [Description("SelsaRen Job")]
        Job = 223344558,
        [Description("SelsaRen Log")]
        Log = 183236L,
        [Description("SelsaRen Manage")]
        Manage = 300220190L,
        [Description("SelsaRen Mask")]
        Mask = 117198975L,
        [Description("SelsaRen Mask plug-in")]
        Mask_Plugin = 5,
        [Description("SelsaRen Model")]
        Model = 300072390L,
        [Description("SelsaRen Propagate")]
        Propagate = 300223012L,
        [Description("SelsaRen Pump")]
        Pump = 34562122L,
        [Description("SelsaRen Recover")]
        Recover = 300100681L,
        [Description("SelsaRen Refactor")]
        Refactor = 300172712L,
        [Description("SelsaRen Script")]
        Script = 141141L,
        [Description("SelsaRen Search")]
        Search = 300544515L,
        [Description("SelsaRen Search for MySQL")]
        SearchForMySQL = 300544516L,
        [Description("SelsaRen Snapshot Utility")]
        SnapshotUtility = 11012021L,
        [Description("SelsaRen Source Control")]
        SourceControl = 300482162L,
        [Description("SelsaRen Trigger")]
        Trigger = 141573,
        [Description("SelsaRen Trigger Viewer")]
        TriggerViewer = 300100678L,
        [Description("SelsaRen Unit Test")]
        UnitTest = 300300900,
        [Description("SelsaRen Clean")]
        Clean = 6,
        [Description("SelsaRen Search Table")]
        SearchTable = 7,
        [Description("SelsaRen Data Generator")]
        DataGenerator = 8,
        [Description("SelsaRen Cleanup")]
        Cleanup = 9,
        [Description("SelsaRen Plan")]
        Plan = 10,
        [Description("SelsaRen Snapshot Manager")]
        SnapshotManager = 11,
        [Description("SelsaRen Complete Compare")]
        CompleteCompare = 12,
        [Description("SelsaRen Diff 2020")]
        Diff2020 = 13,
        [Description("SelsaRen Data Diff 2020")]
        DataDiff2020 = 14,
        [Description("SelsaRen Source")]
        Source = 15,
        [Description("SelsaRen DevOps toolkit")]
        CICDtoolkit = 16,
        [Description("SelsaRen Doc 2020")]
        Doc2020 = 17,
        [Description("SelsaRen Build Explorer")]
        BuildExplorer = 18,
        [Description("SelsaRen QuestID Setup")]
        QuestIDInnoSetup = 19,
        [Description("SelsaRen Updater")]
        Updater = 300661007L,
        [Description("SelsaRen Monitor")]
        Monitor = 300101515L
    }

    /// <summary>
    /// Uses the default int underlying type, unlike SelsaRenProductId, so converting between the
    /// two types needs an explicit numeric cast.
    /// </summary>
    public enum SelsaRenBundleId
    {
        /// <summary>
        /// None is 0, so an uninitialised or default-valued field of this type reads as None, which
        /// has an empty description.
        /// </summary>
        [Description("")]
        None = default,
        [Description("SelsaRen Fundamentals Toolkit for MySQL")]
        FundamentalsToolkitforMySQL = 135
    }
}
