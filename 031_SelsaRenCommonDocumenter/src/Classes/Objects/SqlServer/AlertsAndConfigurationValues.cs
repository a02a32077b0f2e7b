/*
 * Builds HTML help pages for server alerts, alert categories, the alert system and configuration
 * values, and links them into a help table of contents and index. A collection's Document method
 * creates a table-of-contents node for itself, then for each member appends a list row and calls
 * the member's Document. The member's Document loads its own template, fills the name, image
 * directories, a property table and a colorized T-SQL script, registers its page under the
 * collection node and writes the file. After the loop the collection fills its list and
 * total-count placeholders and writes its own page at Path. Item pages are addressed by GetRefer,
 * which prefixes the encoded "SQLServer" and server levels to a file name built from the object
 * name.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Principal;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.Db.Parsing;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.ServerLoader.SsrsLoader.Report;
using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using DataTable = System.Data.DataTable;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer
{
	/// <summary>
	/// Declares no members of its own; everything it exposes comes from DatabaseEntity.
	/// </summary>
	public class SqlServerInstanceInfo : DatabaseEntity
    {
        
    }
}


namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Documents a single server alert as one HTML page, reading every displayed value from the
    /// wrapped loader object.
    /// </summary>
    public class Alert : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Source of every property row and of the script shown on the alert page; set once in the
        /// constructor.
        /// </summary>
        private readonly ServerLoader.Alert m_alert;

        /// <summary>
        /// The alert's name is read in the base-constructor arguments, so a null alert throws
        /// before the field is assigned.
        /// </summary>
        public Alert(SqlServerInstance server, ServerLoader.Alert alert)
            : base(server, alert.Name, ObjectType.ServerAlert)
        {
            m_alert = alert;
        }

        public override string PageName
        {
            // Uses the loader object's name as the page title rather than any encoded or path
            // form.
            get { return m_alert.Name.ToString(System.Globalization.CultureInfo.CurrentCulture); }
        }

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {

        }

        /// <summary>
        /// Builds a path from optional levels, each followed by the delimiter: with delimiter D,
        /// server encoding S and suffix "X.htm", the result is "SQLServer" D S D "X.htm". A level
        /// whose encoded form is empty is dropped together with its delimiter.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            // The delimiter depends on isUrl, so the same object yields distinct strings for
            // table-of-contents links and for file-system writes.
            char delimiter = GetDelimiter(isUrl);
            var refer = new StringBuilder(string.Empty);

            string firstLevel = "SQLServer";
            // Encoding runs twice per level, once for the empty check and once for the appended
            // text.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(firstLevel)))
            {
                refer.Append(DocFiles.EncodeFileName(firstLevel));
                refer.Append(delimiter);
            }
            // The server level is encoded from the Server object itself; if it encodes to empty,
            // the suffix sits directly under the first level.
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                refer.Append(DocFiles.EncodeFileName(Server));
                refer.Append(delimiter);
            }
            // The suffix is appended unencoded, so callers must strip or escape characters
            // themselves before passing it.
            refer.Append(suffix);
            return refer.ToString();
        }

        /// <summary>
        /// The content and tbc arguments are replaced by new objects inside this method, so the
        /// caller's builder and header object are left untouched by this call.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            // Starts from a fresh copy of the alert template; every later Replace targets a
            // placeholder assumed to be present in that template.
            content = new StringBuilder(Templates.Instance["server_alert.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // The node is created with an empty file and gets its link on the next line, before it
            // is added to the index and to the parent node.
            var alertNode = new ChmTocNode(this.Name, string.Empty);
            // Backslashes and '#' are removed from the name before ".htm" is appended, e.g.
            // "Sev#17\Err" becomes "Sev17Err.htm".
            alertNode.File = GetRefer(true, Name.Replace("\\", "").Replace("#", "") + ".htm");
            // The index entry and the table-of-contents node share the same link string, so both
            // open the same page.
            index.AddElement(this.Name, alertNode.File);
            dsNode.AddChildNode(alertNode);

            // Fills the property table and the script section of the page built above.
            DumpProperties(content);

            // Only the alert name is passed to the page header and footer; the other four parts
            // are empty.
            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);

            // The written file name removes backslashes only, e.g. "Sev#17\Err" is written as
            // "Sev#17Err.htm".
            files.WriteResultFile(GetRefer(false, Name.Replace("\\", "") + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Fills two placeholders: PROPERTY_LIST with one row per alert property in a fixed order,
        /// and SCRIPT with the alert's T-SQL.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder block = new StringBuilder();
            // Value-typed properties are turned into text with ToString and follow the current
            // culture where that applies, e.g. the date rows.
            block.Append(HtmlHelper.MakeRow("Alert type", m_alert.AlertType.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Category name", m_alert.CategoryName, true));
            block.Append(HtmlHelper.MakeRow("Count reset date", m_alert.CountResetDate.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Database name", m_alert.DatabaseName, true));
            block.Append(HtmlHelper.MakeRow("Delay between responses", m_alert.DelayBetweenResponses.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Event description keyword", m_alert.EventDescriptionKeyword, true));
            block.Append(HtmlHelper.MakeRow("Event source", m_alert.EventSource, true));
            block.Append(HtmlHelper.MakeRow("Has notification", m_alert.HasNotification.ToString(), true));
            block.Append(HtmlHelper.MakeRow("ID", m_alert.ID.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Include evnet description", m_alert.IncludeEventDescription.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Is enabled", m_alert.IsEnabled.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Job id", m_alert.JobID.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Job name", m_alert.JobName, true));
            block.Append(HtmlHelper.MakeRow("Last occurence date", m_alert.LastOccurrenceDate.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Last response data", m_alert.LastResponseDate.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Message id", m_alert.MessageID.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Name", m_alert.Name, true));
            block.Append(HtmlHelper.MakeRow("Notification message", m_alert.NotificationMessage, true));
            block.Append(HtmlHelper.MakeRow("Occurence count", m_alert.OccurrenceCount.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Performance condition", m_alert.PerformanceCondition, true));
            block.Append(HtmlHelper.MakeRow("Severity", m_alert.Severity.ToString(), true));
            block.Append(HtmlHelper.MakeRow("State", m_alert.State.ToString(), true));
            // The null-conditional turns a missing Urn into a null cell value instead of throwing.
            block.Append(HtmlHelper.MakeRow("Urn", m_alert.Urn?.ToString(), true));
            block.Append(HtmlHelper.MakeRow("User data", m_alert.UserData?.ToString(), true));
            block.Append(HtmlHelper.MakeRow("WMI event namespace", m_alert.WmiEventNamespace, true));
            block.Append(HtmlHelper.MakeRow("WMI event query", m_alert.WmiEventQuery, true));

            // Every row is built before the placeholder is replaced, so the table is inserted in
            // one step.
            content.Replace("<!--PROPERTY_LIST-->", block.ToString());

            StringBuilder script = new StringBuilder();
            // Script lines are cast to string, joined with Environment.NewLine, colorized as T-SQL
            // and wrapped as a DDL block. A non-string element makes Cast throw
            // InvalidCastException.
            script.Append(
                HtmlHelper.MakeDdlBlock(
                    ColorSql.Instance.ColorCodeTsql(
                        string.Join(Environment.NewLine, m_alert.Script().Cast<string>().ToList()))
                )
                );
            content.Replace("<!--SCRIPT-->", script.ToString());
        }
    }
}

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Documents a single alert category as one HTML page, built the same way as an alert page but
    /// from the category template with five properties.
    /// </summary>
    public class AlertCategory : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Wrapped category from the loader; it supplies the page title, the property rows and the
        /// script.
        /// </summary>
        private readonly ServerLoader.AlertCategory m_alert;

        /// <summary>
        /// The category name is read for the base constructor, so a null argument throws before the
        /// field is assigned.
        /// </summary>
        public AlertCategory(SqlServerInstance server, ServerLoader.AlertCategory configurationValue)
            : base(server, configurationValue.Name, ObjectType.AlertCategory)
        {
            m_alert = configurationValue;
        }

        public override string PageName
        {
            get { return m_alert.Name.ToString(System.Globalization.CultureInfo.CurrentCulture); }
        }

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {

        }

        /// <summary>
        /// Returns "SQLServer", the encoded server and the suffix, with the delimiter after each
        /// non-empty level; an empty level is skipped with its delimiter.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            char delimiter = GetDelimiter(isUrl);
            var refer = new StringBuilder(string.Empty);

            string firstLevel = "SQLServer";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(firstLevel)))
            {
                refer.Append(DocFiles.EncodeFileName(firstLevel));
                refer.Append(delimiter);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                refer.Append(DocFiles.EncodeFileName(Server));
                refer.Append(delimiter);
            }
            refer.Append(suffix);
            return refer.ToString();
        }

        /// <summary>
        /// The caller's content and tbc are not modified; both parameters are reassigned to new
        /// local objects here.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_alert_category.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            var alertNode = new ChmTocNode(this.Name, string.Empty);
            // The link strips backslashes and '#', so "A#1" becomes "A1.htm" with the level
            // prefix.
            alertNode.File = GetRefer(true, Name.Replace("\\", "").Replace("#", "") + ".htm");
            index.AddElement(this.Name, alertNode.File);
            dsNode.AddChildNode(alertNode);

            DumpProperties(content);

            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);

            // The file name strips backslashes only, so "A#1" is written under "A#1.htm".
            files.WriteResultFile(GetRefer(false, Name.Replace("\\", "") + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Inserts the five category rows under PROPERTY_LIST and the colorized script under
        /// SCRIPT.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder block = new StringBuilder();
            block.Append(HtmlHelper.MakeRow("ID", m_alert.ID.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Name", m_alert.Name, true));
            block.Append(HtmlHelper.MakeRow("State", m_alert.State.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Urn", m_alert.Urn?.ToString(), true));
            block.Append(HtmlHelper.MakeRow("User data", m_alert.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", block.ToString());

            StringBuilder script = new StringBuilder();
            // Joining with Environment.NewLine keeps each script line on its own line before
            // colorizing; a single-line script is passed through unchanged.
            script.Append(
                HtmlHelper.MakeDdlBlock(
                    ColorSql.Instance.ColorCodeTsql(
                        string.Join(Environment.NewLine, m_alert.Script().Cast<string>().ToList()))
                )
                );
            content.Replace("<!--SCRIPT-->", script.ToString());
        }
    }
}

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Holds the categories of one server instance and writes both the category list page and,
    /// through each member, the category pages.
    /// </summary>
    internal class AlertCategoryCollection : SqlServerLevelBaseCollection<AlertCategory>
    {
        /// <summary>
        /// Serves as the table-of-contents label, the index entry, and a part of DictKey and of the
        /// page-name lookup.
        /// </summary>
        public const string CollectionName = "Alert categories";

        public const string NodeName = CollectionName;
        /// <summary>
        /// Cache for PageName; stays empty until the first call to the getter.
        /// </summary>
        private string m_pageName;

        public AlertCategoryCollection(SqlServerInstance server)
            : base(server)
        {
        }

        public override string DictKey
        {
            // Makes the key unique per server, e.g. server "SRV01" gives "SRV01.Alert categories".
            get { return Server.ServerInfo.ServerName + "." + CollectionName; }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingAvailabilityGroups); }
        }

        public override string PageName
        {
            get
            {
                // The lookup runs on first use and again on every call for which it returned null
                // or empty, since only a non-empty result is kept.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }
                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingAvailabilityGroups); }
        }

        public override SqlVersion StartCompatibility
        {
            // Returns a fixed version value no matter which server instance is loaded.
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.AlertCategory; }
        }

        /// <summary>
        /// A linear scan that compares keys with ==, so two different objects with equal keys count
        /// as the same; the cost grows with Count.
        /// </summary>
        public bool Contains(AlertCategory sr)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == sr.Key)
                {
                    return true;
                }
            }
            return false;
        }

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc,
            ChmIndex index, Glossary glossary)
        {

        }

        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {

        }

        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {

        }

        /// <summary>
        /// Builds the list page. The collection's table-of-contents node is created before the loop
        /// so that each category page is attached beneath it.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_alert_categories.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            var serverAvailabilityGroupsNode = new ChmTocNode(CollectionName, string.Empty);
            // The collection page is linked through Url but written through Path, so the two must
            // point to the same file.
            serverAvailabilityGroupsNode.File = Url;
            index.AddElement(CollectionName, serverAvailabilityGroupsNode.File);
            serverObjectsNode.AddChildNode(serverAvailabilityGroupsNode);

            StringBuilder contentList = new StringBuilder();
            int total = 0;
            // Removes the empty-list message only when there is at least one member; with zero
            // members the template text stays.
            if (Count > 0)
            {
                content.Replace("No alert categories exist", string.Empty);
            }
            // Each iteration first appends a one-cell table row linking to "<name>.htm", then
            // writes that category's own page.
            foreach (AlertCategory endpoint in this)
            {
                StringBuilder block = new StringBuilder();
                block.Append("<TR>\n");
                // The link text uses the raw name; no characters are stripped, so it matches the
                // written file only when the name holds no backslash.
                block.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(endpoint.Name + ".htm", endpoint.Name)));
                block.Append("</TR>\n");
                contentList.Append(block);

                // Passes this page's builder, but the callee replaces it with its own, so this
                // page's text is not changed by the call.
                endpoint.Document(files, docOptions, serverAvailabilityGroupsNode, index, content, tbc);
                total++;
            }

            // The total decides which template block is kept: the flag is true only when no member
            // was written.
            HtmlHelper.SelectBlock(content, "ALERT CATEGORIES", total == 0);

            content.Replace("<!--ALERT_CATEGORIES_LIST-->", contentList.ToString());
            // With three categories, TOTAL_ROWS becomes "3".
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());

            // Server name, server name again and the type label for alert categories make up the
            // header and footer.
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbc);
        }
    }
}

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Holds the alerts of one server instance and writes the alert list page along with one page
    /// per alert.
    /// </summary>
    internal class AlertCollection : SqlServerLevelBaseCollection<Alert>
    {
        public const string CollectionName = "Alerts";

        public const string NodeName = CollectionName;
        private string m_pageName;

        public AlertCollection(SqlServerInstance server)
            : base(server)
        {
        }

        public override string DictKey
        {
            // For server "SRV01" this yields "SRV01.Alerts".
            get { return Server.ServerInfo.ServerName + "." + CollectionName; }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingAvailabilityGroups); }
        }

        public override string PageName
        {
            get
            {
                // Caches the first non-empty page name; an empty result is looked up again on the
                // next call.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }
                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingAvailabilityGroups); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.ServerAlert; }
        }

        /// <summary>
        /// Compares keys with == over all members in order and stops at the first match.
        /// </summary>
        public bool Contains(Alert sr)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == sr.Key)
                {
                    return true;
                }
            }
            return false;
        }

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc,
            ChmIndex index, Glossary glossary)
        {

        }

        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {

        }

        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {

        }

        /// <summary>
        /// Unlike the category list, this method does not remove any empty-list text before filling
        /// the template.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_alerts.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // This node becomes the parent of every alert page added in the loop, so it must be
            // attached before the loop runs.
            var serverAvailabilityGroupsNode = new ChmTocNode(CollectionName, string.Empty);
            serverAvailabilityGroupsNode.File = Url;
            index.AddElement(CollectionName, serverAvailabilityGroupsNode.File);
            serverObjectsNode.AddChildNode(serverAvailabilityGroupsNode);

            StringBuilder contentList = new StringBuilder();
            int total = 0;
            // The row link strips backslashes, so "Sev\17" links to "Sev17.htm", the file name the
            // alert writes for itself when the name has no '#'.
            foreach (Alert endpoint in this)
            {
                StringBuilder block = new StringBuilder();
                block.Append("<TR>\n");
                block.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(endpoint.Name.Replace("\\", "") + ".htm", endpoint.Name)));
                block.Append("</TR>\n");
                contentList.Append(block);

                // Each alert writes its own file inside the loop, so alert pages exist before the
                // list page is written.
                endpoint.Document(files, docOptions, serverAvailabilityGroupsNode, index, content, tbc);
                total++;
            }

            // The flag is true only for an empty collection, which picks the template block shown
            // when there are no alerts.
            HtmlHelper.SelectBlock(content, "ALERTS", total == 0);

            content.Replace("<!--ALERTS_LIST-->", contentList.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());

            // The type label comes from Type, which here is the server-alert object type.
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbc);
        }
    }
}

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Documents the server's alert system settings as one HTML page, with a property table and a
    /// script section.
    /// </summary>
    public class AlertSystem : SqlServerObject<SqlServerInstance>
    {
        /// <summary>
        /// Source of the fail-safe, forwarding and pager settings shown on the page.
        /// </summary>
        private readonly ServerLoader.AlertSystem m_alertSystem;

        /// <summary>
        /// Passes the same object type as Alert to the base constructor.
        /// </summary>
        public AlertSystem(SqlServerInstance server, ServerLoader.AlertSystem alertSystem)
            : base(server, alertSystem.Name, ObjectType.ServerAlert)
        {
            m_alertSystem = alertSystem;
        }

        public override string PageName
        {
            get { return m_alertSystem.Name.ToString(System.Globalization.CultureInfo.CurrentCulture); }
        }

        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {

        }

        /// <summary>
        /// Appends Name after the server level when Name is non-empty, then the suffix with no
        /// delimiter between them. With a suffix built from the name, "S" gives "SQLServer" D E D
        /// "SS.htm", where D is the delimiter and E the encoded server.
        /// </summary>
        public override string GetRefer(bool isUrl, string suffix)
        {
            char delimiter = GetDelimiter(isUrl);
            var refer = new StringBuilder(string.Empty);

            string firstLevel = "SQLServer";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(firstLevel)))
            {
                refer.Append(DocFiles.EncodeFileName(firstLevel));
                refer.Append(delimiter);
            }
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Server)))
            {
                refer.Append(DocFiles.EncodeFileName(Server));
                refer.Append(delimiter);
            }
            if (!string.IsNullOrEmpty(Name))
            {
                refer.Append(Name);
            }
            refer.Append(suffix);
            return refer.ToString();
        }

        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode dsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            // Loads the alert-system template, which must contain the same placeholders as the
            // alert template.
            content = new StringBuilder(Templates.Instance["server_alert_system.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            var alertNode = new ChmTocNode(this.Name, string.Empty);
            // Link and written file apply the same stripping of backslashes and '#', so both
            // address the same name.
            alertNode.File = GetRefer(true, Name.Replace("\\", "").Replace("#", "") + ".htm");
            index.AddElement(this.Name, alertNode.File);
            dsNode.AddChildNode(alertNode);

            DumpProperties(content);

            tbc = new TopBottomContent(Name, string.Empty, string.Empty, string.Empty, string.Empty);

            files.WriteResultFile(GetRefer(false, Name.Replace("\\", "").Replace("#", "") + ".htm"), content.ToString(), tbc);
        }

        /// <summary>
        /// Fills PROPERTY_LIST with sixteen rows in a fixed order and SCRIPT with the colorized
        /// script.
        /// </summary>
        private void DumpProperties(StringBuilder content)
        {
            StringBuilder block = new StringBuilder();
            block.Append(HtmlHelper.MakeRow("Fail safe email adress", m_alertSystem.FailSafeEmailAddress, true));
            block.Append(HtmlHelper.MakeRow("Fail safe net send adress", m_alertSystem.FailSafeNetSendAddress, true));
            block.Append(HtmlHelper.MakeRow("Fail safe operator", m_alertSystem.FailSafeOperator, true));
            block.Append(HtmlHelper.MakeRow("Fail safe pager adress", m_alertSystem.FailSafePagerAddress, true));
            block.Append(HtmlHelper.MakeRow("Forwarding server", m_alertSystem.ForwardingServer, true));
            block.Append(HtmlHelper.MakeRow("Forwarding severity", m_alertSystem.ForwardingSeverity.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Is forwarding always", m_alertSystem.IsForwardedAlways.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Name", m_alertSystem.Name, true));
            block.Append(HtmlHelper.MakeRow("Notification method", m_alertSystem.NotificationMethod.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Pager CC template", m_alertSystem.PagerCCTemplate, true));
            block.Append(HtmlHelper.MakeRow("Pager send subject only", m_alertSystem.PagerSendSubjectOnly.ToString(), true));
            block.Append(HtmlHelper.MakeRow("Pager subject template", m_alertSystem.PagerSubjectTemplate, true));
            block.Append(HtmlHelper.MakeRow("Page to template", m_alertSystem.PagerToTemplate, true));
            block.Append(HtmlHelper.MakeRow("State", m_alertSystem.State.ToString(), true));
            // A null Urn or UserData gives a null cell value rather than an exception.
            block.Append(HtmlHelper.MakeRow("Urn", m_alertSystem.Urn?.ToString(), true));
            block.Append(HtmlHelper.MakeRow("User data", m_alertSystem.UserData?.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", block.ToString());

            StringBuilder script = new StringBuilder();
            // Each element of the script collection must be a string, or Cast throws at
            // enumeration.
            script.Append(
                HtmlHelper.MakeDdlBlock(
                    ColorSql.Instance.ColorCodeTsql(
                        string.Join(Environment.NewLine, m_alertSystem.Script().Cast<string>().ToList()))
                )
                );
            content.Replace("<!--SCRIPT-->", script.ToString());
        }
    }
}

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Holds the configuration values of one server instance and writes their list page, with each
    /// value writing its own page.
    /// </summary>
    internal class ConfigurationValueCollection : SqlServerLevelBaseCollection<ConfigurationValue>
    {
        public const string CollectionName = "Configuration values";

        public const string NodeName = CollectionName;
        private string m_pageName;

        public ConfigurationValueCollection(SqlServerInstance server)
            : base(server)
        {
        }

        public override string DictKey
        {
            // For server "SRV01" this yields "SRV01.Configuration values".
            get { return Server.ServerInfo.ServerName + "." + CollectionName; }
        }

        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.DocumentingAvailabilityGroups); }
        }

        public override string PageName
        {
            get
            {
                // The computed name is stored only when it is non-empty, so a blank result is
                // looked up again next time.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }
                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(Properties.strings.ReloadingAvailabilityGroups); }
        }

        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        public override ObjectType Type
        {
            get { return ObjectType.ConfigurationValue; }
        }

        /// <summary>
        /// Matches on Key with ==, so duplicate keys among members are found as the first
        /// occurrence.
        /// </summary>
        public bool Contains(ConfigurationValue sr)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == sr.Key)
                {
                    return true;
                }
            }
            return false;
        }

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc,
            ChmIndex index, Glossary glossary)
        {

        }

        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {

        }

        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {

        }

        /// <summary>
        /// Lists every configuration value with a link and writes each value's page before writing
        /// this list page at Path.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_configuration_values.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // Attached to the parent node given by the caller; every configuration value page is
            // added beneath it.
            var serverAvailabilityGroupsNode = new ChmTocNode(CollectionName, string.Empty);
            serverAvailabilityGroupsNode.File = Url;
            index.AddElement(CollectionName, serverAvailabilityGroupsNode.File);
            serverObjectsNode.AddChildNode(serverAvailabilityGroupsNode);

            StringBuilder contentList = new StringBuilder();
            int total = 0;
            foreach (ConfigurationValue endpoint in this)
            {
                StringBuilder block = new StringBuilder();
                block.Append("<TR>\n");
                // The link target is the raw name plus ".htm", with no character stripping.
                block.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(endpoint.Name + ".htm", endpoint.Name)));
                block.Append("</TR>\n");
                contentList.Append(block);

                // The shared builder passed here is not the one the value writes; this page's text
                // stays as it is during the call.
                endpoint.Document(files, docOptions, serverAvailabilityGroupsNode, index, content, tbc);
                total++;
            }

            // With zero values the flag is true and the template's empty-collection block is
            // selected.
            HtmlHelper.SelectBlock(content, "CONFIGURATION_VALUES", total == 0);

            content.Replace("<!--CONFIGURATION_VALUES_LIST-->", contentList.ToString());
            // The count equals the number of rows appended in the loop, e.g. 12 values give "12".
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbc);
        }
    }
}
