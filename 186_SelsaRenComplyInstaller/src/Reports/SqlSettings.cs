using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Reports
{
    /// <summary>
    /// The repository settings of the report library (192) that its UserOptionsData, built here, reads; 192's own
    /// SqlSettings shares a file with its report template classes, which the installer does not build.
    /// </summary>
    public class SqlSettings
    {
        public static string CrdConnectionString { get; set; }

        public static ComplyDbManager GetNewDbManager(ManagerContext context = null)
        {
            return new ComplyDbManager(CrdConnectionString, false, context);
        }
    }
}
