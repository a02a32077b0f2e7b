/*
 * Reads SSIS package file entries and a selection mode from a snapshot XML node. It then connects
 * PackageCompare to the enabled files on disk. Metadata is reloaded in one call for the whole
 * connection rather than per item as in the base.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Connections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// SSIS data source represented as local files (to be distinguished from SQL Server data source)
    /// </summary>
    internal class SsisDataSourceFileSystem : SsisDataSource
    {
        public override string Key => "FileSystem";
        public override string Name => "FileSystem";

        protected override IEnumerable<PackagesListItem> ReloadPackageMetadata()
        {
            // Reloads everything the file-system connection holds; that connection was built from
            // enabled files only, so no per-file filtering happens here.
            packageCompare.ReloadPackageMetadata(false, true);

            return packageCompare.BackgroundLoadingPackagesList;
        }

        internal override void InitializeConnection()
        {
            Logger.Trace("- InitializeConnection.packageCompare.ConnectToFileSystem");
            var filesystemConnection = new SsisFileSystemConnection(GetFileNames());
            packageCompare.ConnectToFileSystem(filesystemConnection);
            Logger.Trace("- InitializeConnection.packageCompare.ConnectToFileSystem");
        }

        /// <summary>
        /// Loads information from the XML snapshot
        /// </summary>
        /// <param name="node">The XML node</param>
        internal override void LoadFromXml(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case "Properties":

                        // Only the exact text True enables useChecked; any other value, including
                        // true, leaves it false.
                        useChecked = (childNode.Attributes["UseChecked"].Value == "True");
                        break;

                    // Each File element appends one entry; elements with other names are ignored,
                    // and existing entries are kept.
                    case "File":

                        PackageFile packageFile = new PackageFile();
                        // Path, Password and Checked must all be present, since a missing
                        // attribute gives a null indexer result.
                        packageFile.FileName = childNode.Attributes["Path"].Value;
                        packageFile.Password = childNode.Attributes["Password"].Value;
                        packageFile.IsChecked = (childNode.Attributes["Checked"].Value == "True");

                        // The stored password is replaced by what GeneralHelper.EcryptPassword
                        // returns for it, given a message naming the file and
                        // GetConnectionOptionsEvent.
                        packageFile.Password = GeneralHelper.EcryptPassword(packageFile.Password,
                            string.Format(CultureInfo.InvariantCulture, Resources.MESSAGE_ENCRYPTED_PASSWORD_SSIS_PACKAGE, packageFile.FileName), GetConnectionOptionsEvent);

                        files.Add(packageFile);

                        break;
                }
            }
        }

        private string[] GetFileNames()
        {
            List<string> fileNames = new List<string>();

            foreach (var file in files)
            {
                if (IsFileEnabled(file))
                {
                    fileNames.Add(file.FileName);
                }
            }
            return fileNames.ToArray();
        }
    }
}
