/*
 * Forwards the storage info and data context unchanged to the base constructor and overrides
 * CommandText to return the CmdHelper.CreateUserMappingsTable value.
 */
namespace SelsaRen.SourceControlTool.Framework.Azure
{
    internal class AzureCreateUserMappingsFrameworkObject : CreateUserMappingsFrameworkObject
    {
        internal AzureCreateUserMappingsFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context) : base(info, context)
        {
        }

        public override string CommandText
        {
            get { return CmdHelper.CreateUserMappingsTable; }
        }
    }
}
