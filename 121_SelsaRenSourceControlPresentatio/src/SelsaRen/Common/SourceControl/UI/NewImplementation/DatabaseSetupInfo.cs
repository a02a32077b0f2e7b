// The database side of the linking wizard's setup.
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC.Enums;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation
{
    public class DatabaseSetupInfo
    {
        public MsSQLConnectionInfo CurrentSession { get; set; }

        public string FrameworkDatabase { get; set; }

        public DatabaseModel DatabaseModel { get; set; }

        public bool IsAlreadyLinkedAsShared { get; set; }
    }
}
