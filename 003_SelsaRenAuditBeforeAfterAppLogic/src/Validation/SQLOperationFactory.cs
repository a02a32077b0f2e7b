/*
 * Builds the ordered step lists that install, extend, remove or check auditing on one target
 * database. Each install-style method returns an InstallationJob whose actions are added in the
 * order they should run. ValidateAuditTargetDB returns a ValidationSet whose checks run in the
 * order added. The jobs receive the target database access and the audit repository but no config
 * entries; ValidateDBJob supplies those when it calls InstallJob.
 */
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.DBAccessUtility;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using SelsaRen.Audit.BeforeAfter.AppLogic.Validation.ValidationOperations;
using System.Collections.Generic;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation
{
    public static class SQLOperationFactory
    {
        public static InstallationJob AddToTargetedDB(string dbName, SqlDbAccess db, AuditDBRepo auditRepo)
        {
            InstallationJob job = new InstallationJob(dbName, db, auditRepo);
            //don't need to install to database, targeted database already has app assembly and CLR enabled
            job.AddInstallAction(new AddPreOperationTriggers(dbName));
            // Trigger order is set last, once both trigger sets exist.
            job.AddInstallAction(new AddAuditTriggers(dbName));
            job.AddInstallAction(new SetTriggerOrderOperation(dbName));
            return job;
        }

        public static InstallationJob InstallIntoTargetDB(string dbName, SqlDbAccess db, AuditDBRepo auditRepo)
        {
            InstallationJob job = new InstallationJob(dbName, db, auditRepo);
            // CLR is enabled and the assembly installed before any trigger is added.
            job.AddInstallAction(new EnableCLROperation(dbName));
            job.AddInstallAction(new InstallAssemblyOperation(dbName));
            job.AddInstallAction(new AddPreOperationTriggers(dbName));
            job.AddInstallAction(new AddAuditTriggers(dbName));
            job.AddInstallAction(new SetTriggerOrderOperation(dbName));
            return job;
        }

        /// <summary>
        /// Only triggers are dropped: retainedConfig goes to RemoveTriggersOperation, and the
        /// assembly stays in place.
        /// </summary>
        public static InstallationJob RemoveFromTargetDB(string dbName, SqlDbAccess db, List<AuditConfig> retainedConfig, AuditDBRepo auditRepo)
        {
            InstallationJob job = new InstallationJob(dbName, db, auditRepo);
            job.AddInstallAction(new RemoveTriggersOperation(dbName, retainedConfig));
            return job;
        }

        public static InstallationJob UninstallTargetDB(string dbName, SqlDbAccess db, AuditDBRepo auditRepo)
        {
            InstallationJob job = new InstallationJob(dbName, db, auditRepo);
            // An empty retained list is passed, and the assembly is removed only after the
            // triggers.
            job.AddInstallAction(new RemoveTriggersOperation(dbName, new List<AuditConfig>()));
            job.AddInstallAction(new RemoveAssemblyOperation(dbName));
            return job;
        }

        /// <summary>
        /// Six checks are added in this order; the healing steps they collect are applied
        /// afterwards by ValidateDBJob.
        /// </summary>
        public static ValidationSet ValidateAuditTargetDB(string dbName, SqlDbAccess db, AuditDBRepo auditRepo)
        {
            ValidationSet retSet = new ValidationSet();
            retSet.AddValidationStep(new ValidateAssemblyInstalled(db, dbName));
            retSet.AddValidationStep(new ValidateCLREnabled(db, dbName));
            retSet.AddValidationStep(new CheckTriggersPresent(db, dbName));
            retSet.AddValidationStep(new CheckTriggerOrder(db, dbName));
            retSet.AddValidationStep(new CheckTriggersEnabled(db, dbName));
            retSet.AddValidationStep(new ValidateTriggerModificationDates(auditRepo, db, dbName));
            return retSet;
        }
    }
}
