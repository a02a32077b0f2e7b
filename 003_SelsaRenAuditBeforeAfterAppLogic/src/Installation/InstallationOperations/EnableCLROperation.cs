/*
 * Produces the four server configuration statements that switch on CLR integration, each followed
 * by RECONFIGURE to apply it.
 */
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Enables the CLR on the database
    /// </summary>
    public class EnableCLROperation : BaseInstallationOperation
    {
        const string ENABLE_CLR = "exec sp_configure 'clr enabled', 1";
        const string RECONFIGURE = "RECONFIGURE";
        const string SHOW_ADVANCED = "exec sp_configure 'show advanced options', 1";
        /// <summary>
        /// Creates an instance of the EnableCLROperation class
        /// </summary>
        /// <param name="dbName"></param>
        public EnableCLROperation(string dbName): base(dbName)
        {
        }
        public override List<InstallationOperation> InstallationCommand(List<AuditConfig> auditConfigs)
        {
            // Both RECONFIGURE steps are flagged to run outside a transaction. InstallJob
            // therefore runs these steps, and every operation queued before the last flagged one,
            // outside its transaction.
            return new List<InstallationOperation>()
            {
                new InstallationOperation(SHOW_ADVANCED),
                new InstallationOperation(RECONFIGURE, true),
                new InstallationOperation(ENABLE_CLR),
                new InstallationOperation(RECONFIGURE, true)
            };
        }
    }
}
