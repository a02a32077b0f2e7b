/*
 * Passes the storage info and data context unchanged to the base constructor and overrides
 * CommandText with the string held in CmdHelper.CreateExcludedTable.
 */
namespace SelsaRen.SourceControlTool.Framework.Azure
{
    internal class AzureCreateExcludedObjectsFrameworkObject : CreateExcludedObjectsFrameworkObject
    {
        public AzureCreateExcludedObjectsFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context) : base(info, context)
        {
        }

        public override string CommandText
        {
            get { return CmdHelper.CreateExcludedTable; }
        }
    }
}
