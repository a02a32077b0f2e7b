namespace SelsaRen.Trigger.Properties
{
    /// <summary>
    /// Texts of the Trigger screens (the designer's captions)
    /// </summary>
    internal static class GuiStrings
    {
        internal static string OptionsChkAutomaticallyReportSchemaChanges { get { return "Automatically report schema changes every"; } }
        internal static string OptionsChkReportNotAudited { get { return "Report schema changes for non audited tables "; } }
        internal static string OptionsChkCheckNewTables { get { return "Check all new tables"; } }
        internal static string OptionsChkCheckNewFields { get { return "Check all new columns"; } }
        internal static string OptionsGrpCheckSchemaChangesBehavior { get { return "Check for schema changes behavior"; } }
        internal static string OptionsGrpSchemaChangesNewObject { get { return "New objects behavior"; } }
        internal static string MainFormTitle { get { return "SelsaRen Trigger"; } }
        internal static string RibbonPageHome { get { return "Home"; } }
        internal static string GroupProject { get { return "Project"; } }
        internal static string GroupTriggers { get { return "Triggers"; } }
        internal static string GroupAuditData { get { return "Audit data"; } }
        internal static string GroupReports { get { return "Reports"; } }
        internal static string CommandNewProject { get { return "New project"; } }
        internal static string CommandOpenProject { get { return "Open project"; } }
        internal static string CommandSaveProject { get { return "Save project"; } }
        internal static string CommandGenerateScript { get { return "Generate script"; } }
        internal static string CommandInstallArchitecture { get { return "Install architecture"; } }
        internal static string CommandCreateTriggers { get { return "Create triggers"; } }
        internal static string CommandAnalyze { get { return "Analyze"; } }
        internal static string CommandPurge { get { return "Purge audit data"; } }
        internal static string CommandUndo { get { return "Undo transactions"; } }
        internal static string CommandStandardReport { get { return "Standard report"; } }
        internal static string CommandAggregateReport { get { return "Aggregate report"; } }
        internal static string CommandDdlReport { get { return "DDL report"; } }
        internal static string TriggersCreated { get { return "The triggers were created."; } }
        internal static string PurgeQuestion { get { return "Purge all audit data from {0}?"; } }
        internal static string UndoQuestion { get { return "Undo the transactions of this report?"; } }
    }
}
