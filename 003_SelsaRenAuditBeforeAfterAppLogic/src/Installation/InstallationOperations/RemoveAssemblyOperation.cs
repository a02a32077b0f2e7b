using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Removes the CLR assembly
    /// </summary>
    public class RemoveAssemblyOperation : BaseInstallationOperation
    {
        /// <summary>
        /// Has no existence check, so this fails when the assembly is absent or triggers still
        /// reference it.
        /// </summary>
        const string DROP_ASSEMBLY = "DROP ASSEMBLY {0}";

        /// <summary>
        /// Creates an instance of the RemoveAssemblyOperation class
        /// </summary>
        /// <param name="dbName"></param>
        public RemoveAssemblyOperation(string dbName) : base(dbName)
        {
        }
        public override List<InstallationOperation> InstallationCommand(List<AuditConfig> auditConfigs)
        {
            return new List<InstallationOperation>()
            {
                new InstallationOperation(string.Format(DROP_ASSEMBLY, "SelsaRenAuditBeforeAfterCLRTrigger"))
            };
        }
    }
}
