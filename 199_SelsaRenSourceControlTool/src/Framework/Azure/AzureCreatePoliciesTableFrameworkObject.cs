/*
 * Hands the storage info and data context to the base constructor unchanged and overrides
 * CommandText to return the CmdHelper.CreatePoliciesTable value.
 */
namespace SelsaRen.SourceControlTool.Framework.Azure
{
    internal class AzureCreatePoliciesTableFrameworkObject : CreatePoliciesTableFrameworkObject
    {
        internal AzureCreatePoliciesTableFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context) : base(info, context)
        {
        }

        public override string CommandText
        {
            get { return CmdHelper.CreatePoliciesTable; }
        }
    }
}
