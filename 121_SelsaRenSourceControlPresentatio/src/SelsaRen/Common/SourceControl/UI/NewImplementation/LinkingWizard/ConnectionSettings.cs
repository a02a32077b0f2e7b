// The linking wizard's connection test (the link's repository mapped through its driver) and its check that a
// repository folder is free for the scripts.
using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.NewImplementation.LinkingWizard
{
    public static class ConnectionSettings
    {
        /// <summary>
        /// Maps the repository through the link's driver; a failure is shown to the user.
        /// </summary>
        public static bool OnTestClicked(SourceControlConnectionInfo model)
        {
            try
            {
                return SourceControlDriver.Driver(model).MapRepository();
            }
            catch (Exception ex)
            {
                MetroMessageSC.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// True where the folder is missing or holds nothing but hidden entries (the repository's own).
        /// </summary>
        public static bool TestFolderStructure(string path)
        {
            return !Directory.Exists(path) || Directory.EnumerateFileSystemEntries(path).All(e => Path.GetFileName(e).StartsWith("."));
        }
    }
}
