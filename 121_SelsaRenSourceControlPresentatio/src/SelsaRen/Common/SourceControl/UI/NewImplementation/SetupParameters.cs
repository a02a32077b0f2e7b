// What the linking wizard is set up with and hands back (the database, the link's source control, the user's permissions).
using SelsaRen.Common.Misc;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation
{
    public class SetupParameters
    {
        public ProductInfo ProductInfo { get; set; }

        public DatabaseSetupInfo DatabaseSetupInfo { get; set; } = new DatabaseSetupInfo();

        public SourceControlConnectionInfo SourceControlConnectionInfo { get; set; } = new SourceControlConnectionInfo();

        public PermissionInfo PermissionInfo { get; set; }
    }
}
