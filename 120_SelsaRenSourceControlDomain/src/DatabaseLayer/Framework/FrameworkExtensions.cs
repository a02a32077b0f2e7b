/*
 * Adapts SQL script text to the connected server edition. FormatScriptByServerVersion picks a set
 * of tags from the server version, and UncommentServerTag strips each tag's comment markers so the
 * enclosed blocks run as live SQL. Blocks whose tags are not picked stay commented out.
 */
#region - Using -

using SelsaRen.Common.MsSQL.Db;
using SelsaRen.SourceControl.Domain.Common;

#endregion

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework
{
    public static class FrameworkExtensions
    {
        #region - Internal methods -

        internal static string FormatScriptByServerVersion(this string scriptText, MsSQLConnectionInfo currentSession)
        {
            switch (currentSession.GetSQLServerVersion())
            {
                case SQLServerVersion.SQL2005:
                    return scriptText.UncommentServerTag("NonCloud", "DatabaseTrigger", "2005");
                case SQLServerVersion.SQL2008:
                    return scriptText.UncommentServerTag("NonCloud", "DatabaseTrigger", "2008");
                case SQLServerVersion.SQL2008R2:
                    return scriptText.UncommentServerTag("NonCloud", "DatabaseTrigger", "2008", "2008R2");
                case SQLServerVersion.SQLAzure:
                    return scriptText.UncommentServerTag("DatabaseTrigger", "2008", "2008R2", "Cloud");
                case SQLServerVersion.SQLAmazon:
                    return scriptText.UncommentServerTag("DatabaseTrigger", "2008", "2008R2", "Cloud", "2012Dedicated");
                default:
                    // Any version not matched above, including Unsupported, gets the widest tag
                    // set, with ServerTrigger in place of DatabaseTrigger.
                    return scriptText.UncommentServerTag("NonCloud", "ServerTrigger", "2008", "2008R2", "Cloud", "2012Dedicated", "2012Shared");
            }
        }

        #endregion

        #region - Private methods -

        private static string UncommentServerTag(this string scriptText, params string[] serverTags)
        {
            foreach (var serverTag in serverTags)
            {
                var openingTag = "/*" + serverTag + "\r\n";
                var closingTag = "\r\n" + serverTag + "*/";
                
                scriptText = scriptText.Replace(openingTag, string.Empty).Replace(closingTag, string.Empty);
            }

            return scriptText;
        }

        #endregion
    }
}
