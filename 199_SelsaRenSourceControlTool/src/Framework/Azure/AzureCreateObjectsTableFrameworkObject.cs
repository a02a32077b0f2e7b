/*
 * Forwards the storage info and data context untouched to the base constructor and overrides
 * CommandText to return the CmdHelper.CreateObjectTable value.
 */
namespace SelsaRen.SourceControlTool.Framework.Azure
{
    internal class AzureCreateObjectsTableFrameworkObject : CreateObjectsTableFrameworkObject
    {
        internal AzureCreateObjectsTableFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context) : base(info, context)
        {
        }

        public override string CommandText
        {
            get { return CmdHelper.CreateObjectTable; }
        }
    }
}
