using System.DirectoryServices;

namespace SelsaRen.Comply.Installer.Installation.WebConsole.IIS6
{
    /// <summary>
    /// Application pools of IIS 6, through its metabase (ADSI).
    /// </summary>
    public static class IisAppPool
    {
        private const string APP_POOLS_PATH = "IIS://localhost/W3SVC/AppPools";
        private const int IDENTITY_SPECIFIC_USER = 3;

        /// <summary>
        /// Creates (or updates) the pool, running under the given account.
        /// </summary>
        public static void CreateAppPool(string name, string username, string password, string frameworkVersion)
        {
            using (var pools = new DirectoryEntry(APP_POOLS_PATH))
            {
                DirectoryEntry pool = Find(pools, name) ?? pools.Children.Add(name, "IIsApplicationPool");
                using (pool)
                {
                    pool.Properties["AppPoolIdentityType"].Value = IDENTITY_SPECIFIC_USER;
                    pool.Properties["WAMUserName"].Value = username;
                    pool.Properties["WAMUserPass"].Value = password;
                    pool.CommitChanges();
                }
                LogHelper.Log("Application pool \"{0}\" set up for ASP.NET {1}.", name, frameworkVersion);
            }
        }

        /// <summary>
        /// False when no pool of that name exists.
        /// </summary>
        public static bool DeleteAppPool(string name)
        {
            using (var pools = new DirectoryEntry(APP_POOLS_PATH))
            {
                DirectoryEntry pool = Find(pools, name);
                if (pool == null)
                    return false;
                pool.DeleteTree();
                pools.CommitChanges();
                return true;
            }
        }

        private static DirectoryEntry Find(DirectoryEntry parent, string name)
        {
            foreach (DirectoryEntry child in parent.Children)
            {
                if (child.Name == name)
                    return child;
            }
            return null;
        }
    }
}
