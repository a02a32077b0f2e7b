/*
 * Forwards the storage info and data context to the base constructor unchanged and overrides
 * CommandText with the CmdHelper.CreateProcedure value.
 */
namespace SelsaRen.SourceControlTool.Framework.Azure
{
    internal class AzureCreateProcedureFrameworkObject : CreateProcedureFrameworkObject
    {
        internal AzureCreateProcedureFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context) : base(info, context)
        {
        }

        public override string CommandText
        {
            get { return CmdHelper.CreateProcedure; }
        }
    }
}
