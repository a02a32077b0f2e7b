/*
 * Forwards the storage info and data context directly to the base constructor and replaces
 * CommandText with the CmdHelper.CreateProcedureExcluded value for this Azure variant.
 */
namespace SelsaRen.SourceControlTool.Framework.Azure
{
    internal class AzureCreateProcedureForExcludedObjectsTable : CreateProcedureForExcludedObjectsTable
    {
        internal AzureCreateProcedureForExcludedObjectsTable(IFrameworkStorageInfo info, ISqlDataContext context) : base(info, context)
        {
        }

        public override string CommandText
        {
            get { return CmdHelper.CreateProcedureExcluded; }
        }
    }
}
