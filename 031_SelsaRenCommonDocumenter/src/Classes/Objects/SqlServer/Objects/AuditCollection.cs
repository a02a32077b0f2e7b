using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Text;

using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Controls;
using SelsaRen.Common.Documenter.Controls.Classes;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents a collection of audits
    /// </summary>
    internal class AuditCollection : SqlServerLevelBaseCollection<Audit>
    {
        /// <summary>
        /// Collection name
        /// </summary>
        public const string CollectionName = "Audits";
        /// <summary>
        /// Cache for the property PageName
        /// </summary>
        private string m_pageName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="server"></param>
        public AuditCollection(SqlServerInstance server)
            : base(server)
        {
        }

        /// <summary>
        /// Returns a key to the object in the hash
        /// </summary>
        public override string DictKey
        {
            get
            {
                return Server.ServerInfo.ServerName + "." + CollectionName;
            }
        }

        /// <summary>
        /// Returns a string to report on documentation progress
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.DocumentingAudits);
            }
        }

        /// <summary>
        /// Gets a page name of the object
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                    m_pageName = Server.GetObjectPageName(this.DictKey, CollectionName);

                return m_pageName;
            }
        }

        /// <summary>
        /// Returns a string to report on objects reloading progress
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.ReloadingAudits);
            }
        }

        /// <summary>
        /// Gets the earliest SQL Server version that supports objects of this collection
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        /// Returns a type of the collection
        /// </summary>
        public override ObjectType Type
        {
            get
            {
                return ObjectType.Audit;
            }
        }

        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, 
            ChmIndex index, Glossary glossary)
        { }

        /// <summary>
        /// Reloads the list of the objects in the collection
        /// </summary>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            try
            {
                // Sorting by name fixes the order in which audits reach the selection list, and
                // SortedList.Add throws on a duplicate name, so two audits sharing a name land in
                // the catch below and stop the reload.
                SortedList<string, Common.ServerLoader.Audit> localList = new SortedList<string, Common.ServerLoader.Audit>();

                foreach (var entry in Server.Loader.Audits)
                    localList.Add(entry.Name, entry);

                foreach (var entry in localList.Values)
                {
                    Audit auditState = new Audit(Server, entry);
                    ObjectIdent ident = new ObjectIdent(auditState.Key, auditState.Name);

                    // New audits start selected (true); an audit already in the selection keeps
                    // whatever choice the user made.
                    if (!objects.Objects.ContainsKey(ident))
                        objects.Add(ident, true);

                    // Contains compares by Key, so reloading the same server again adds no
                    // duplicate entries.
                    if (!Contains(auditState))
                        Add(auditState);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the collection may be left partly filled
                // with no error shown to the caller.
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Reloads the list of the objects in the collection
        /// </summary>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info("Loading AuditCollection Metadata started");

            try
            {
                // The collection is rebuilt from scratch on each metadata load, unlike ReloadList,
                // which only adds.
                Clear();

                StringCollection hash = new StringCollection();

                // The names of the analyzable selected audits are gathered here, but the loop
                // below checks each audit through GetAnalyzable on its own.
                foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.Audit].Objects.Keys)
                    if (SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.Audit))
                        hash.Add(ident.Name);

                SortedList<string, Common.ServerLoader.Audit> sortedHash = new SortedList<string, Common.ServerLoader.Audit>();

                foreach (var entry in Server.Loader.Audits)
                    sortedHash.Add(entry.Name, entry);

                // initialize progress status
                status.InitPartial(sortedHash.Count);

                foreach (var entry in sortedHash.Values)
                {
                    string msg =
                        string.Format(CultureInfo.CurrentCulture, Properties.strings.ReloadingObject,
                                      SqlDatabaseObject.ObjectName(
                                          entry.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

                    status.NextPartial(true, msg);

                    // A user cancel is raised as UserBrokenProcessException, and the catch below
                    // logs it like any other error, so the finished message still prints.
                    if (status.StopProcess)
                        throw new UserBrokenProcessException();

                    Audit auditState = new Audit(Server, entry);

                    if (SqlObject.GetAnalyzable(Server.Objects, auditState))
                        Add(auditState);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            // This line runs after the catch as well, so it is logged even when loading failed or
            // was cancelled.
            Logger.Info("Loading AuditCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Creates documentation file for the object
        /// </summary>
        /// <param name="files">Represents handling of files (for example some html file)</param>
        /// <param name="docOptions">With options for documentation</param>
        /// <param name="serverObjectsNode">Represents the top (root) tree node</param>
        /// <param name="index">Index for chm documentation</param>
        /// <param name="content">Represents documentation content</param>
        /// <param name="tbc">With additional options for documentation</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode,
            ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The content argument is replaced by a fresh page built from the template, so the
            // caller's builder is never written to.
            content = new StringBuilder(Templates.Instance["server_audits.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // add objects to chm TOC
            ChmTocNode auditNode = new ChmTocNode(CollectionName, string.Empty);
            auditNode.File = this.Url;
            index.AddElement(CollectionName, auditNode.File);
            serverObjectsNode.AddChildNode(auditNode);

            StringBuilder dumpContent = new StringBuilder();
            int result = 0;
            // The placeholder text is removed whenever the collection holds any audit, even when
            // none of them is analyzable and the list ends up empty.
            if (Count > 0)
                content.Replace("No audits exist", string.Empty);

            foreach (Audit sr in this)
                if (sr.Analyzable)
                {
                    StringBuilder row = new StringBuilder();
                    row.Append("<TR>\n");
                    row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(sr.Name + ".htm", sr.Name)));
                    row.Append("</TR>\n");

                    dumpContent.Append(row);

                    // Each audit writes its own page and adds its TOC node under auditNode, which
                    // therefore has to be attached before this loop.
                    sr.Document(files, docOptions, auditNode, index, content, tbc);

                    result++;
                }

            // The AUDITS block is chosen by the count of rows written, so 0 means the empty
            // variant even when Count is above zero.
            HtmlHelper.SelectBlock(content, "AUDITS", result == 0);
            content.Replace("<!--AUDITS_LIST-->", dumpContent.ToString());
            content.Replace("<!--TOTAL_ROWS-->", result.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName,
              Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(this.Path, content.ToString(), tbc);
        }

        /// <summary>
        /// This is a linear search by Key, so ReloadList runs in O(n²) over the number of audits.
        /// </summary>
        private bool Contains(Audit sr)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                    return true;

            return false;
        }
    }
}
