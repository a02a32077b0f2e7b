using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Collection of items
    /// </summary>
    internal class AvailabilityGroupCollection : SqlServerLevelBaseCollection<AvailabilityGroup>
    {
        /// <summary>
        /// CollectionName of the Collection
        /// </summary>
        public const string CollectionName = "Availability groups";

        /// <summary>
        /// Node Name for select tree
        /// </summary>
        public const string NodeName = "Availability groups";

        /// <summary>
        /// Cached page name. It is filled on the first read of PageName and reused after that.
        /// </summary>
        private string m_pageName;

        /// <summary>
        /// Constructor
        /// </summary>
        ///<param name="server"></param>
        public AvailabilityGroupCollection(SqlServerInstance server)
            : base(server)
        {
        }

        /// <summary>
        /// Return string that will be used as a key for collection items
        /// </summary>
        public override string DictKey
        {
            // The key is the server name and the node name joined by a dot, for example
            // "SRV1.Availability groups". This keeps the key distinct for each server.
            get { return Server.ServerInfo.ServerName + "." + NodeName; }
        }

        /// <summary>
        /// Returns string that is shown when documenting process is in progress
        /// </summary>
        public override string DocumentingString
        {
            get { return DocCommon.UpdateStrings(strings.DocumentingAvailabilityGroups); }
        }

        /// <summary>
        /// Refer to references folder
        /// </summary>
        /// <returns></returns>
        public override string PageName
        {
            get
            {
                // The name is looked up only while the cache is null or empty. If the lookup
                // returns an empty string, it is looked up again on the next read.
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(DictKey, NodeName);
                return m_pageName;
            }
        }

        /// <summary>
        /// Returns string that is shown when reloading process is in progress
        /// </summary>
        public override string ReloadingString
        {
            get { return DocCommon.UpdateStrings(strings.ReloadingAvailabilityGroups); }
        }

        /// <summary>
        /// Start SQL Server version for object type
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        /// Return the type of collection by testing first element for SQLObject type
        /// </summary>
        public override ObjectType Type
        {
            get { return ObjectType.AvailabilityGroup; }
        }

        /// <summary>
        /// Overrided abstract implementation of Documenting method
        /// </summary>
        /// <param name="options"></param>
        /// <param name="files"></param>
        /// <param name="status"></param>
        /// <param name="toc"></param>
        /// <param name="index"></param>
        /// <param name="glossary"></param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {

        }

        /// <summary>
        /// Reloads Availability Group objects
        /// </summary>
        /// <param name="db">MsSQLConnection referce</param>
        /// <param name="objects">Selection collection</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // The SortedList orders groups by name. Add throws ArgumentException when two groups
            // have the same name, and ArgumentNullException when a name is null.
            var availabilityGroups = new SortedList<string, ServerLoader.AvailabilityGroup>();

            foreach (var ag in Server.Loader.AvailabilityGroups)
                availabilityGroups.Add(ag.Name, ag);

            // Values are enumerated in key order, so selection entries and items are added
            // alphabetically.
            foreach (var ag in availabilityGroups.Values)
            {
                //create ag
                var availabilityGroup = new AvailabilityGroup(Server, ag);

                //if objects hash doesn't countain availability group item, add.
                var ident = new ObjectIdent(availabilityGroup.Key, availabilityGroup.Name);
                // An entry already in the selection keeps its current state. Only entries not seen
                // before are added, and they start as selected (true).
                if (!objects.Objects.ContainsKey(ident))
                    objects.Add(ident, true);

                //if that availability group doesn't contain in availability group collection, add it
                if (!Contains(availabilityGroup))
                    Add(availabilityGroup);
            }
        }

        /// <summary>
        /// Reloads Availability Group objects
        /// </summary>
        /// <param name="db">MsSQLConnection referce</param>
        /// <param name="objects"></param>
        /// <param name="status">StatusReporting reference</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            SelsaRen.Common.Logging.Logger.Info("Loading AvailableGroupCollection Metadata started");

            // The collection is cleared first so that repeated reloads do not pile up items.
            Clear();
            var ags = new StringCollection();
            foreach (var ag in from ObjectIdent ident in objects.ObjectsByType[ObjectType.AvailabilityGroup].Objects.Keys where SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.AvailabilityGroup) select ident)
                ags.Add(ag.Name);

            var availabilityGroups = new SortedList<string, ServerLoader.AvailabilityGroup>();

            foreach (var ag in Server.Loader.AvailabilityGroups)
                availabilityGroups.Add(ag.Name, ag);

            // The progress total counts every loaded group, including groups that are later
            // skipped as not analyzable.
            status.InitPartial(availabilityGroups.Count);

            foreach (var ag in availabilityGroups.Values)
            {
                var msg = string.Format(CultureInfo.CurrentCulture, strings.ReloadingObject,
                                        SqlDatabaseObject.ObjectName(ag.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                // Progress is reported before the stop check. A stop request throws and ends the
                // whole reload, and any items added before it stay in the collection.
                status.NextPartial(true, msg);
                if (status.StopProcess)
                    throw new UserBrokenProcessException();

                var item = new AvailabilityGroup(Server, ag);

                // Only analyzable groups are kept. Document skips any item whose Analyzable is
                // false.
                if (SqlObject.GetAnalyzable(Server.Objects, item))
                    Add(item);
            }
            SelsaRen.Common.Logging.Logger.Info("Loading AvailableGroupCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Documents collection of Availability Group
        /// </summary>
        /// <param name="files">File reference</param>
        /// <param name="docOptions">Documenter options</param>
        /// <param name="serverObjectsNode">Table of content node</param>
        /// <param name="index">Index</param>
        /// <param name="content"> </param>
        /// <param name="tbc"> </param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The list page is built from its own copy of the template. Each item's Document call
            // loads a template of its own, so this page is not changed by those calls.
            content = new StringBuilder(Templates.Instance["server_availability_groups.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            var tocNode = new ChmTocNode(NodeName) { File = Url };

            index.AddElement(NodeName, tocNode.File);
            serverObjectsNode.AddChildNode(tocNode);

            var sb = new StringBuilder();
            int totalRows = 0;
            if (Count > 0)
            {
                // The empty-list text is removed whenever the collection has any items, even if
                // none of them are analyzable. SelectBlock below decides which block is shown.
                content.Replace("No Availability groups exist", string.Empty);
            }

            foreach (AvailabilityGroup item in this)
            {
                // A group that is not analyzable gets no row, no page and no count.
                if (!item.Analyzable)
                    continue;

                var sb1 = new StringBuilder();
                sb1.Append("<TR>\n");
                // The link target is Name + ".htm". This matches the file suffix the item uses for
                // its own page.
                sb1.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(item.Name + ".htm", item.Name)));
                sb1.Append("</TR>\n");
                sb.Append(sb1);

                //Current Availability Group
                item.Document(files, docOptions, tocNode, index, content, tbc);
                totalRows++;
            }

            // The choice of block depends on the number of rows written, not on Count.
            HtmlHelper.SelectBlock(content, "AVAILABILITY_GROUPS", totalRows == 0);

            content.Replace("<!--AVAILABILITY_GROUPS_LIST-->", sb.ToString());
            // For example, three analyzable groups give "3". The number is formatted with the
            // current culture.
            content.Replace("<!--TOTAL_ROWS-->", totalRows.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type));

            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Items are matched by Key with ordinal string equality. Each call is a linear scan over
        /// the collection.
        /// </summary>
        private bool Contains(AvailabilityGroup sr)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == sr.Key)
                    return true;
            }
            return false;
        }
    }
}
