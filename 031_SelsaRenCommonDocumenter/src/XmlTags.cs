namespace SelsaRen.Common.Documenter.Internal.DataSources
{
    /// <summary>
    /// Element and attribute names of the data-source sections the engine reads (the
    /// names are those the project writes, e.g. &lt;Server&gt;&lt;Properties Server="..." TrustedConnection="True"/&gt;).
    /// </summary>
    internal static class XmlTags
    {
        public const string CHECKED = "Checked";
        public const string CONTENTURL = "ContentUrl";
        public const string DATABASE = "Database";
        public const string DATABASENAME = "DatabaseName";
        public const string FOLDERPATH = "FolderPath";
        public const string INSTANCE = "Instance";
        public const string INSTANCEINFO = "InstanceInfo";
        public const string INSTANCEINFONAME = "InstanceInfoName";
        public const string ITEM = "Item";
        public const string LOGIN = "Login";
        public const string PACKAGE = "Package";
        public const string PASSWORD = "Password";
        public const string PATH = "Path";
        public const string PROJECT_PATH = "ProjectPath";
        public const string PROPERTIES = "Properties";
        public const string SERVER = "Server";
        public const string SITE = "Site";
        public const string SITENAME = "SiteName";
        public const string SNAPSHOTFILENAME = "SnapshotFileName";
        public const string STOREENCRYPEDPASSWORD = "StoreEncryptedPassword";
        public const string TRUSTEDCONNECTION = "TrustedConnection";
        public const string USECHECKED = "UseChecked";
        public const string USERNAME = "Username";
    }
}

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// The connection attribute names shared by the data sources.
    /// </summary>
    internal static class XmlTags
    {
        public const string LOGIN = "Login";
        public const string PASSWORD = "Password";
        public const string SERVER = "Server";
    }
}
