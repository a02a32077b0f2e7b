/*
 * Forwards the storage info and data context to the base constructor and supplies
 * CmdHelper.CreateLogTable as the overridden CommandText for this variant.
 */
namespace SelsaRen.SourceControlTool.Framework.Azure
{
    internal class AzureCreateLogTableFrameworkObject : CreateLogTableFrameworkObject
    {
        internal AzureCreateLogTableFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context) : base(info, context)
        {
        }

        public override string CommandText
        {
            get { return CmdHelper.CreateLogTable; }
        }
    }
}
