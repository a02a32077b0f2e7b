/*
 * Static helpers that map SSRS item types to file extensions and display labels, split SharePoint
 * logins into domain and user, and build the SSRS-rooted path or URL of a documentation page.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Helpers
{
    public class SsrsItemUtil
    {
        /// <summary>
        /// Appends the encoded text SSRS, then the delimiter chosen for isUrl, then the encoded
        /// pageName. A page name P therefore becomes SSRS, the delimiter, then P.
        /// </summary>
        public static string GetRefer(bool isUrl, string pageName)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);
            var result = new StringBuilder(string.Empty);
            var server = "SSRS";

            result.Append(DocFiles.EncodeFileName(server));
            result.Append(delimiter);
            result.Append(DocFiles.EncodeFileName(pageName));

            return result.ToString();
        }

        /// <summary>
        /// Splits a SharePoint login "DOMAIN\user" into its domain and user name. A login with no
        /// domain keeps the whole name and the domain "sharepoint".
        /// </summary>
        public static void SplitSharePointLogin(string login, out string userDomain, out string userName)
        {
            userDomain = "sharepoint";
            userName = login;
            int domainSeparator = login?.IndexOf('\\') ?? -1;
            if (domainSeparator >= 0)
            {
                userDomain = login.Substring(0, domainSeparator);
                userName = login.Substring(domainSeparator + 1);
            }
        }

        public static string GetSsrsItemTypeExtension(SsrsItemType objectType)
        {
            // Folders and projects have no file extension. ServerFolder and any other unlisted
            // type fall through to the text Unknown, which is then appended to names as if it were
            // an extension.
            switch (objectType)
            {
                case SsrsItemType.Datasource:
                    return ".rds";
                case SsrsItemType.Dataset:
                    return ".rsd";
                case SsrsItemType.Folder:
                    return string.Empty;
                case SsrsItemType.Project:
                    return string.Empty;
                case SsrsItemType.Report:
                    return ".rdl";
                default:
                    return "Unknown";
            }
        }

        public static string GetSsrsItemTypeString(SsrsItemType objectType)
        {
            // Unlisted types yield an empty string here rather than Unknown.
            switch (objectType)
            {
                case SsrsItemType.Datasource:
                    return "Data Source";
                case SsrsItemType.Dataset:
                    return "Data Set";
                case SsrsItemType.Folder:
                    return "Folder";
                case SsrsItemType.Project:
                    return "Project";
                case SsrsItemType.Report:
                    return "Report";
                case SsrsItemType.ServerFolder:
                    return "Server folder";
                default:
                    return string.Empty;
            }
        }

        public static string GetSsrsItemTypeStringNoSpace(SsrsItemType objectType)
        {
            // Used in ReportingItem.DictKey, so these labels carry no spaces. ServerFolder has no
            // case here and yields an empty string, unlike in GetSsrsItemTypeString.
            switch (objectType)
            {
                case SsrsItemType.Datasource:
                    return "DataSource";
                case SsrsItemType.Dataset:
                    return "DataSet";
                case SsrsItemType.Folder:
                    return "Folder";
                case SsrsItemType.Project:
                    return "Project";
                case SsrsItemType.Report:
                    return "Report";
                default:
                    return string.Empty;
            }
        }
    }
}
