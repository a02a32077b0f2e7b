/*
 * Loads an SSIS project from disk and documents the packages its manifest lists. LoadFromXml reads
 * the project path, the use-checked flag and per-package file entries; InitializeConnection then
 * opens the project, takes its name and points the shared package loader at each package file;
 * ReloadPackageMetadata asks that loader for the packages. The name is empty until
 * InitializeConnection has run.
 */
using System.Xml;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Loaders;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using Resources = SelsaRen.Common.Documenter.Resources;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal class SsisDataSourceProjectFile : SsisDataSource
    {
        private string m_key;
        private string m_projectName;
        private string m_projectPath;

        /// <summary>
        /// Built on first read from the project path and cached; it uses the same "SsisDbCatalog."
        /// prefix as the catalog source, e.g. path C:\p\X.dtproj gives
        /// "SsisDbCatalog.C:\p\X.dtproj".
        /// </summary>
        public override string Key
        {
            get
            {
                if (string.IsNullOrEmpty(m_key))
                {
                    m_key = string.Format(CultureInfo.InvariantCulture, "SsisDbCatalog.{0}", m_projectPath);
                }
                return m_key;
            }
        }

        /// <summary>
        /// Null until InitializeConnection reads the project.
        /// </summary>
        public override string Name
        {
            get
            {
                return m_projectName;
            }
        }

        protected override IEnumerable<PackagesListItem> ReloadPackageMetadata()
        {
            this.packageCompare.ReloadPackageMetadata(false, true);
            
            return this.packageCompare.BackgroundLoadingPackagesList;
        }

        internal override void InitializeConnection()
        {
            var projectCon = new SsisProjectFileSystemConnection(new[] { m_projectPath });
            var projectLoader = new SsisProjectMetadataLoader();
            projectLoader.ConnectToFileSystem(projectCon);
            projectLoader.ReloadProjectMetadata(false);
            // Only the first loaded project is used; if none was loaded the indexer throws.
            var projectMetadata = projectLoader.ProjectMetadataList[0];
            m_projectName = projectMetadata.Name;
            //create the packagefile paths in the project
            var packagePaths = projectMetadata.DeploymentModelSpecificContent.Manifest.Project.Packages.Select(x => Path.Combine(Path.GetDirectoryName(projectMetadata.Path), x.Name)).ToArray();
            //create the project connection using the package paths
            var packageCon = new SsisFileSystemConnection(packagePaths);
            //load the packages
            this.packageCompare.ConnectToFileSystem(packageCon);
        }

        internal override void LoadFromXml(XmlNode node)
        {
            /*
             * <Server>
             *   <Properties
             *     ProjectPath="blalba"
             *   />
             * <Package
             *      Path="E:\Reporter Main\Files\SSISRegression\Packages\ChildPackage_Clean.dtsx"
             * />
             * </Server>
             */

            foreach (XmlNode opt in node.ChildNodes)
            {
                switch (opt.Name)
                {
                    case XmlTags.PROPERTIES:
                        // bool.Parse accepts only "True" or "False" in any case and throws
                        // otherwise; a missing attribute throws NullReferenceException.
                        useChecked = bool.Parse(opt.Attributes[XmlTags.USECHECKED].Value);
                        //load settings

                        m_projectPath = opt.Attributes[XmlTags.PROJECT_PATH].Value;
                        break;

                    case XmlTags.PACKAGE:

                        var file = new PackageFile();
                        file.FileName = opt.Attributes[XmlTags.PATH].Value;
                        file.Password = opt.Attributes[XmlTags.PASSWORD].Value;

                        // Exact, case-sensitive comparison, so "true" leaves the package
                        // unchecked, unlike bool.Parse above.
                        file.IsChecked = opt.Attributes[XmlTags.CHECKED].Value == "True";

                        // The password read above is replaced by the helper's result; the message
                        // names the package file so the prompt can identify it.
                        file.Password = GeneralHelper.EcryptPassword(file.Password, string.Format(CultureInfo.InvariantCulture, Resources.MESSAGE_ENCRYPTED_PASSWORD_SSIS_PACKAGE, file.FileName), GetConnectionOptionsEvent);

                        files.Add(file);
                        break;
                }
            }
        }
    }
}
