// The order in which FrameworkObjectsFactory runs the framework objects (database, schema, tables, procedures, trigger).
namespace SelsaRen.SourceControlTool.Framework
{
    public enum FrameworkOrderOfExecution : sbyte
    {
        Database = 0,
        SourceControlSchema = 1,
        SourceControlObjectsTable = 2,
        SourceControlUsersMappingsTable = 3,
        SourceControlPoliciesTable = 4,
        SourceControlLogTable = 5,
        SourceControlDatabaseLogTable = 6,
        SourceControlExcludedObjectsTable = 7,
        SourceControlObjectsSp = 8,
        SourceControlExpandedObjectsSp = 9,
        Trigger = 10
    }
}
