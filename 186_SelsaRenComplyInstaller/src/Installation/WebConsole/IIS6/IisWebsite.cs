using System.DirectoryServices;
using System.Linq;

namespace SelsaRen.Comply.Installer.Installation.WebConsole.IIS6
{
    /// <summary>
    /// Web sites of IIS 6, through its metabase (ADSI).
    /// </summary>
    public static class IisWebsite
    {
        private const string W3SVC_PATH = "IIS://localhost/W3SVC";

        /// <summary>
        /// Creates a site on all addresses at the given port, its root at the given folder and in the given pool, and starts it.
        /// A web console site allows Windows authentication only.
        /// </summary>
        public static void CreateWebsite(string name, int port, string physicalPath, string appPoolName, bool isForWebConsole = false)
        {
            using (var w3svc = new DirectoryEntry(W3SVC_PATH))
            {
                int siteId = w3svc.Children.Cast<DirectoryEntry>()
                    .Where(e => e.SchemaClassName == "IIsWebServer")
                    .Select(e => int.Parse(e.Name))
                    .DefaultIfEmpty(0).Max() + 1;

                DirectoryEntry site = w3svc.Children.Add(siteId.ToString(), "IIsWebServer");
                site.Properties["ServerComment"].Value = name;
                site.Properties["ServerBindings"].Value = ":" + port + ":";
                site.CommitChanges();

                DirectoryEntry root = site.Children.Add("Root", "IIsWebVirtualDir");
                root.Properties["Path"].Value = physicalPath;
                root.Properties["AppPoolId"].Value = appPoolName;
                root.Properties["AccessRead"].Value = true;
                root.Properties["AccessScript"].Value = true;
                if (isForWebConsole)
                {
                    root.Properties["AuthFlags"].Value = 4; // NTLM (Windows authentication) only
                }
                root.CommitChanges();
                root.Invoke("AppCreate3", 2, appPoolName, false);
                root.CommitChanges();

                site.Invoke("Start");
                LogHelper.Log("Created site \"{0}\" (id {1}) on port {2}.", name, siteId, port);
            }
        }

        /// <summary>
        /// False when no site of that name exists.
        /// </summary>
        public static bool DeleteWebsite(string name)
        {
            using (var w3svc = new DirectoryEntry(W3SVC_PATH))
            {
                DirectoryEntry site = Find(w3svc, name);
                if (site == null)
                    return false;
                site.DeleteTree();
                w3svc.CommitChanges();
                return true;
            }
        }

        /// <summary>
        /// Points the root of the site at another folder; false when no site of that name exists.
        /// </summary>
        public static bool UpdatePhysicalPath(string name, string physicalPath)
        {
            using (var w3svc = new DirectoryEntry(W3SVC_PATH))
            {
                DirectoryEntry site = Find(w3svc, name);
                if (site == null)
                    return false;
                using (DirectoryEntry root = site.Children.Find("Root", "IIsWebVirtualDir"))
                {
                    root.Properties["Path"].Value = physicalPath;
                    root.CommitChanges();
                }
                return true;
            }
        }

        private static DirectoryEntry Find(DirectoryEntry w3svc, string name)
        {
            return w3svc.Children.Cast<DirectoryEntry>()
                .FirstOrDefault(e => e.SchemaClassName == "IIsWebServer" && (string)e.Properties["ServerComment"].Value == name);
        }
    }
}
