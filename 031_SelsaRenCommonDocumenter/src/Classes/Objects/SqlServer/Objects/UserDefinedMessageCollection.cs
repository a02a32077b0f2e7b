/*
 * Holds the user-defined messages of one SQL Server instance, loads them from the server loader
 * and writes a list page plus one page per message. ReloadList adds an identifier for each message
 * to the selection and adds wrappers in name order. ReloadMetadata clears the collection and
 * reloads it, keeping only items marked analyzable for the server's objects, with progress and
 * cancel through the status reporter. Document then writes a page for each analyzable item and a
 * list page linking them.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.Documenter.Classes.Options;
    using SelsaRen.Common.Documenter.Controls.Classes;
    using SelsaRen.Common.Documenter.Properties;
    using SelsaRen.Common.Logging;
    using SelsaRen.Common.MsSQL.Db;
    using SelsaRen.Common.ServerLoader;

    /// <summary>
    /// Represents User Defined Messages Collection object (for server)
    /// </summary>
    internal class UserDefinedMessageCollection : SqlServerLevelBaseCollection<UserDefinedMessage>
    {
        /// <summary>
        /// User defined messages collection name
        /// </summary>
        public const string CollectionName = "User defined messages";
        
        /// <summary>
        /// Cached page name, filled on the first read of PageName.
        /// </summary>
        private string m_pageName;

        public UserDefinedMessageCollection(SqlServerInstance server)
            : base(server)
        {
        }

        public override string DictKey
        {
            get
            {
                // The key is the server name, a dot, then the collection name, for example
                // "SRV01.User defined messages".
                return string.Format("{0}.{1}", Server.ServerInfo.ServerName,
                                     CollectionName);
            }
        }

        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.DocumentingUserDefinedMessages);
            }
        }

        public override string PageName
        {
            get
            {
                // An empty cached value counts as not computed, so the lookup runs again.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(strings.ReloadingUserDefinedMessages);
            }
        }

        public override SqlVersion StartCompatibility
        {
            get
            {
                return SqlVersion.SqlAzureV12;
            }
        }

        public override ObjectType Type
        {
            get
            {
                return ObjectType.UserDefinedMessage;
            }
        }

        /// <summary>
        /// Documenting a collection of User Defined Messages objects
        /// </summary>
        /// <param name="options">Options</param>
        /// <param name="files">DocFiles</param>
        public override void Documenting(DocOptions options,
                                         DocFiles files, StatusReporting status,
                                         ChmToc toc, ChmIndex index,
                                         Glossary glossary)
        {
        }

        /// <summary>
        /// Messages are paired with their names and sorted by name, so items are added in name
        /// order. OrderBy is stable, so equal names keep the loader's order. An identifier already
        /// in the selection is not added again, with true passed for new ones. A wrapper whose Key
        /// is already present is skipped, so repeated calls add nothing new.
        /// </summary>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            var userDefinedMssagesMetadata = new List<Tuple<string, SelsaRen.Common.ServerLoader.UserDefinedMessage>>();
            foreach (var userDefinedMessage in Server.Loader.UserDefinedMessages)
            {
                userDefinedMssagesMetadata.Add(new Tuple<string, SelsaRen.Common.ServerLoader.UserDefinedMessage>(userDefinedMessage.Name, userDefinedMessage));
            }

            userDefinedMssagesMetadata = userDefinedMssagesMetadata.OrderBy(x => x.Item1).ToList();
            foreach (var item in userDefinedMssagesMetadata)
            {
                var o = new UserDefinedMessage(Server, item.Item2);
                var ident = new ObjectIdent(o.Key, o.Name);
                if (!objects.Objects.ContainsKey(ident))
                {
                    objects.Add(ident, true);
                }

                if (!Contains(o))
                {
                    Add(o);
                }
            }
        }

        public override void ReloadMetadata(MsSQLConnection db,
                                            ObjectSelection objects,
                                            StatusReporting status)
        {
            Logger.Info("Loading UserDefinedMessageCollection Metadata started");
            // Clear runs first, so a cancel or an exception later leaves only the items added
            // before it.
            Clear();
            
            var tmp = objects.ObjectsByType[ObjectType.UserDefinedMessage].Objects.Keys.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.UserDefinedMessage)).Aggregate(new System.Collections.Specialized.StringCollection(), (current, ident) => { current.Add(ident.Name); return current; });
            // SortedList orders the messages by name, and its Add throws ArgumentException when
            // two messages share a name.
            var userDefinedMessages = new SortedList<string, SelsaRen.Common.ServerLoader.UserDefinedMessage>();
            foreach (var userDefinedMessage in Server.Loader.UserDefinedMessages)
            {
                userDefinedMessages.Add(userDefinedMessage.Name, userDefinedMessage);
            }

            // The progress total counts every loaded message, analyzable or not, and each one
            // advances it once.
            status.InitPartial(userDefinedMessages.Count);
            foreach (var userDefinedMessage in userDefinedMessages.Values)
            {
                var info = string.Format(CultureInfo.CurrentCulture,
                                         strings.ReloadingObject,
                                         SqlDatabaseObject.ObjectName(userDefinedMessage.Name,
                                             Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));
                status.NextPartial(true, info);
                // Checked after the progress report for the current message, so a stop request
                // aborts before that message is wrapped. UserBrokenProcessException propagates to
                // the caller.
                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                var o = new UserDefinedMessage(Server, userDefinedMessage);

                // Only messages that GetAnalyzable accepts for the server's objects enter the
                // collection.
                if (SqlObject.GetAnalyzable(Server.Objects, o))
                {
                    Add(o);
                }
            }

            Logger.Info("Loading UserDefinedMessageCollection Metadata finished successfully.");
        }

        /// <summary>
        /// The content and tbc arguments are rebuilt inside the method. The results leave through
        /// the written files, the TOC node and the index.
        /// </summary>
        internal void Document(DocFiles files, DocOptions docOptions
                             , ChmTocNode serverObjectsNode, ChmIndex index
                             , StringBuilder content, TopBottomContent tbc)
        {
            // template
            content = new StringBuilder(Templates.Instance["server_user_defined_messages.htm"]);

            // imagedir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // chm
            var chmNode = new ChmTocNode(CollectionName, string.Empty) { File = Url };
            index.AddElement(CollectionName, chmNode.File);
            serverObjectsNode.AddChildNode(chmNode);

            // list
            var s = new StringBuilder();

            var index1 = 0;

            // The template's empty-list sentence is removed whenever the collection has any item,
            // analyzable or not.
            if(this.Count>0)
                content.Replace("No user defined messages exist", string.Empty);

            foreach (var udm in this)
            {
                // Items that are not analyzable get no row and no page. index1 counts only the
                // documented ones, so 5 items with 3 analyzable give TOTAL_ROWS 3.
                if (udm.Analyzable)
                {
                    var row = new StringBuilder();
                    row.Append("<TR>\n");
                    row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(udm.Name + ".htm", udm.Name)));
                    row.Append("</TR>\n");
                    s.Append(row);

                    udm.Document(files, docOptions, chmNode, index, content, tbc);
                    index1++;
                }
            }

            // true selects the empty-list block when no analyzable message was written.
            HtmlHelper.SelectBlock(content, "USER_DEFINED_MESSAGES", index1 == 0);
            content.Replace("<!--USER_DEFINED_MESSAGES_LIST-->", s.ToString());
            content.Replace("<!--TOTAL_ROWS-->", index1.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName,
                                       Server.ServerInfo.ServerName,
                                       Server.GetObjectTypeString(Type));

            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Private linear scan by Key that ReloadList uses to avoid adding a second wrapper for the
        /// same message.
        /// </summary>
        private bool Contains(UserDefinedMessage sr)
        {
            for (var i = 0; i < Count; i++)
                if (this[i].Key == sr.Key)
                {
                    return true;
                }

            return false;
        }
    }
}
