/*
 * Documents packages from an SSIS catalog on a SQL Server. LoadFromXml reads the server, login,
 * password, use-checked flag and package entries; InitializeConnection connects the shared package
 * loader to the catalog with those settings, and ReloadPackageMetadata then asks it for the
 * packages. LoadFromXml must run before InitializeConnection, since the connection uses the fields
 * it fills.
 */
using System.Xml;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Loaders;
using System.Collections.Generic;
using System.Globalization;
using Resources = SelsaRen.Common.Documenter.Resources;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    internal class SsisDataSourceSsisDbCatalog : SsisDataSource
    {
        private string key;
        private string login;
        private string password;
        private string server;
        private bool trustedConnection;

        /// <summary>
        /// Built on first read from the server name and cached, e.g. server "db1" gives
        /// "SsisDbCatalog.db1".
        /// </summary>
        public override string Key
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                {
                    key = string.Format(CultureInfo.InvariantCulture, "SsisDbCatalog.{0}", server);
                }
                return key;
            }
        }

        /// <summary>
        /// The server name doubles as the display name.
        /// </summary>
        public override string Name
        {
            get
            {
                return server;
            }
        }

        protected override IEnumerable<PackagesListItem> ReloadPackageMetadata()
        {
            this.packageCompare.ReloadPackageMetadata(false, true);
            
            return this.packageCompare.BackgroundLoadingPackagesList;
        }

        internal override void InitializeConnection()
        {
            Logger.Trace("+ InitializeConnection.packageCompare.ConnectToSsisDbCatalog");

            // With a trusted connection the login and password are not passed, even when the
            // project stores them.
            SsisDbCatalogConnection connection = trustedConnection ? new SsisDbCatalogConnection(server, null, null) : new SsisDbCatalogConnection(server, login, password);

            packageCompare.ConnectToSsisDbCatalog(connection);

            Logger.Trace("- InitializeConnection.packageCompare.ConnectToSsisDbCatalog");
        }

        internal override void LoadFromXml(XmlNode node)
        {
            foreach (XmlNode opt in node.ChildNodes)
            {
                switch (opt.Name)
                {
                    case XmlTags.PROPERTIES:
                        useChecked = bool.Parse(opt.Attributes[XmlTags.USECHECKED].Value);
                        trustedConnection = bool.Parse(opt.Attributes[XmlTags.TRUSTEDCONNECTION].Value);
                        // Password, login and server are all read before the helper call below,
                        // because its message is formatted with the login and server.
                        password = opt.Attributes[XmlTags.PASSWORD].Value;
                        login = opt.Attributes[XmlTags.LOGIN].Value;
                        server = opt.Attributes[XmlTags.SERVER].Value;
                        password = GeneralHelper.EcryptPassword(password, string.Format(CultureInfo.InvariantCulture, Resources.MESSAGE_ENCRYPTED_PASSWORD_SQL, login, server), GetConnectionOptionsEvent);
                        break;

                    case XmlTags.PACKAGE:
                        var file = new PackageFile();
                        file.FileName = opt.Attributes[XmlTags.PATH].Value;
                        file.Password = opt.Attributes[XmlTags.PASSWORD].Value;

                        // Exact, case-sensitive comparison, so "true" leaves the package
                        // unchecked.
                        file.IsChecked = opt.Attributes[XmlTags.CHECKED].Value == "True";

                        // The stored package password is replaced by the helper's result, with the
                        // file name in the message.
                        file.Password = GeneralHelper.EcryptPassword(file.Password, string.Format(CultureInfo.InvariantCulture, Resources.MESSAGE_ENCRYPTED_PASSWORD_SSIS_PACKAGE, file.FileName), GetConnectionOptionsEvent);

                        files.Add(file);
                        break;
                }
            }
        }
    }
}
