/*
 * Describes an SSIS source on a SQL Server. LoadFromXml reads the server, credentials, selection
 * mode and package entries from a snapshot node. InitializeConnection connects PackageCompare to
 * that server with either integrated or login credentials, and the base class then reloads
 * metadata per enabled package.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Security.Permissions;
using System.Xml;

namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// SSIS data source represented as SQL Server objects (to be distinguished from local files data source)
    /// </summary>
    internal class SsisDataSourceSqlServer : SsisDataSource
    {
        //key
        string key;

        //trusting connection
        bool trustedConnection;

        //login
        string login;

        //password
        string password;

        //server
        string server;

        [SecurityPermission(SecurityAction.LinkDemand)]
        public SsisDataSourceSqlServer()
        {
        }

        public override string Key
        {
            get
            {
                // Built on first read and then cached; server DB01 gives SqlServer.DB01.
                if (string.IsNullOrEmpty(key))
                {
                    key = string.Format(CultureInfo.InvariantCulture, @"SqlServer.{0}", server);
                }

                return key;
            }
        }

        public override string Name
        {
            // The display name is the server name as read from the snapshot.
            get { return server; }
        }

        internal override void InitializeConnection()
        {
            Logger.Trace("+ InitializeConnection.packageCompare.ConnectToSsisSqlServer");

            // A trusted connection passes null login and password; otherwise the stored login and
            // the password from LoadFromXml are used.
            var databaseConnection = trustedConnection ?
                new SsisSqlServerConnection(server, null, null) :
                new SsisSqlServerConnection(server, login, password);

            packageCompare.ConnectToSsisSqlServer(databaseConnection);

            Logger.Trace("- InitializeConnection.packageCompare.ConnectToSsisSqlServer");
        }

        /// <summary>
        /// Loads the data source data from the XML document
        /// </summary>
        /// <param name="node">The source node</param>
        internal override void LoadFromXml(XmlNode node)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case "Properties":

                        // bool.Parse accepts True or true in any case and throws FormatException
                        // for any other text, unlike the exact match used for Checked below.
                        useChecked = bool.Parse(childNode.Attributes["UseChecked"].Value);
                        trustedConnection = bool.Parse(childNode.Attributes["TrustedConnection"].Value);
                        // Every attribute read here must exist, even for a trusted connection.
                        password = childNode.Attributes["Password"].Value;
                        login = childNode.Attributes["Login"].Value;
                        server = childNode.Attributes["Server"].Value;

                        // The password is replaced by what GeneralHelper.EcryptPassword returns,
                        // with a message naming the login and server.
                        password = GeneralHelper.EcryptPassword(password, 
                            string.Format(CultureInfo.InvariantCulture, Resources.MESSAGE_ENCRYPTED_PASSWORD_SQL, login, server), GetConnectionOptionsEvent);
                        break;

                    // Package elements carry the same attributes as File elements in the
                    // file-system source and append one entry each.
                    case "Package":

                        PackageFile packageFile = new PackageFile();
                        packageFile.FileName = childNode.Attributes["Path"].Value;
                        packageFile.Password = childNode.Attributes["Password"].Value;
                        // Checked is true only for the exact text True.
                        packageFile.IsChecked = (childNode.Attributes["Checked"].Value == "True");

                        packageFile.Password = GeneralHelper.EcryptPassword(packageFile.Password,
                            string.Format(CultureInfo.InvariantCulture, Resources.MESSAGE_ENCRYPTED_PASSWORD_SSIS_PACKAGE, packageFile.FileName), GetConnectionOptionsEvent);

                        files.Add(packageFile);

                        break;
                }
            }
        }
    }
}
