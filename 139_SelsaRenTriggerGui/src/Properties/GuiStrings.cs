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
    }
}
