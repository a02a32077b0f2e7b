using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    /// <summary>
    /// Installs the CLR assembly into the database
    /// </summary>
    public class InstallAssemblyOperation : BaseInstallationOperation
    {
        const string DROP_ASSEMBLY = "IF EXISTS(SELECT * FROM sys.assemblies WHERE name = '{0}') DROP ASSEMBLY {0}";
        const string INSTALL_ASSEMBLY = "CREATE ASSEMBLY {0} FROM '{1}'";

        /// <summary>
        /// Creates an instance of the InstallAssemblyOperation class
        /// </summary>
        /// <param name="dbName"></param>
        public InstallAssemblyOperation(string dbName) : base(dbName)
        {
        }

        public override List<InstallationOperation> InstallationCommand(List<AuditConfig> auditConfigs)
        {
            List<InstallationOperation> res = new List<InstallationOperation>();
            //drop the assembly if present
            //install the relevant assembly from the installation folder
            var assPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Constants.VersionString, "SelsaRen.Audit.BeforeAfter.CLRTrigger.dll");
            // Dropping the assembly first lets the install be re-run; any trigger bound to it has
            // to be gone before the drop succeeds.
            res.Add(new InstallationOperation(string.Format(DROP_ASSEMBLY, "SelsaRenAuditBeforeAfterCLRTrigger")));
            res.Add(new InstallationOperation(string.Format(INSTALL_ASSEMBLY, "SelsaRenAuditBeforeAfterCLRTrigger", assPath)));
            return res;
        }
    }
}
