/*
 * Passes the storage info and data context straight to the base constructor and overrides
 * CommandText to return CmdHelper.CreateSchema.
 */
namespace SelsaRen.SourceControlTool.Framework.Azure
{
    internal class AzureCreateSourceControlSchema : CreateSourceControlSchema
    {
        internal AzureCreateSourceControlSchema(IFrameworkStorageInfo info, ISqlDataContext context) : base(info, context)
        {
        }

        public override string CommandText
        {
            get { return CmdHelper.CreateSchema; }
        }
    }
}
