using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
	/// <summary>
	/// Credential collection
	/// </summary>
	internal class CredentialCollection : SqlServerLevelBaseCollection<Credential>
    {
        #region Fields
        /// <summary>
        /// Folder Name
        /// </summary>
        public const string CollectionName = "Credentials";

        /// <summary>
        /// PageName (virtual index)
        /// </summary>
        private string m_pageName;

        #endregion

        #region Properties
        /// <summary>
        /// Dictionary key for StatusReporting object
        /// </summary>
        public override string DictKey
        {
            get
            {
                // The server name prefix keeps the status entries of the same collection on
                // different servers apart.
                return Server.ServerInfo.ServerName + "." + CollectionName;
            }
        }

        /// <summary>
        /// Documenting process message
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.DocumentingCredentials);
            }
        }

        /// <summary>
        /// Gets the page name.
        /// </summary>
        /// <value>The name of the page.</value>
        public override string PageName
        {
            get
            {
                // The page name is cached after the first non-empty lookup.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        /// Reloading progress message
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(Properties.strings.ReloadingCredentials);
            }
        }

        /// <summary>
        /// Gets the start compatibility.
        /// </summary>
        /// <value>The start compatibility.</value>
        public override SelsaRen.Common.Documenter.Controls.Classes.SqlVersion StartCompatibility
        {
            get
            {
                return SelsaRen.Common.Documenter.Controls.Classes.SqlVersion.SqlAzureV12;
            }
        }

        /// <summary>
        /// Node type
        /// </summary>
        public override ObjectType Type
        {
            get
            {
                return ObjectType.SqlServerEngineCredential;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="server">Related server</param>
        public CredentialCollection(SqlServerInstance server)
            : base(server)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Main documenting process
        /// </summary>
        /// <param name="options">Documenter options</param>
        /// <param name="files">Documentation file handler</param>
        /// <param name="status">Process status</param>
        /// <param name="toc">Table of contents</param>
        /// <param name="index">Index</param>
        /// <param name="glossary">Glossary list</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
        }

        /// <summary>
        /// Loads list of credentials
        /// </summary>
        /// <param name="db">DB connection</param>
        /// <param name="objects">Object settings collection</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // Name-sorted order for the selection list. A duplicate credential name throws
            // ArgumentException from SortedList.Add.
            SortedList<string, SelsaRen.Common.ServerLoader.Credential> ls = new SortedList<string, SelsaRen.Common.ServerLoader.Credential>();

            foreach (var item in Server.Loader.Credentials)
            {
                ls.Add(item.Name, item);
            }

            foreach (var item in ls.Values)
            {
                Credential credential = new Credential(Server, item);

                ObjectIdent li = new ObjectIdent(credential.Key, credential.Name);

                // Unseen credentials are added as selected. Existing entries keep their current
                // selection state.
                if (!objects.Objects.ContainsKey(li))
                {
                    objects.Add(li, true);
                }

                // The Key check keeps repeated ReloadList calls from adding the same credential
                // twice.
                if (!Contains(credential))
                {
                    Add(credential);
                }
            }
        }

        /// <summary>
        /// Loads credential metadata
        /// </summary>
        /// <param name="db">DB connection</param>
        /// <param name="objects">Object settings collection</param>
        /// <param name="status">Status reporting</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logging.Logger.Info("Loading CredentialCollection Metadata started");
            // Clears so the collection holds only the result of this reload.
            Clear();

            StringCollection roles = new StringCollection();

            foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.SqlServerEngineCredential].Objects.Keys.Where((ident) => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.SqlServerEngineCredential)))
            {
                roles.Add(ident.Name);
            }

            // Iterates in name order so progress messages follow the list order.
            SortedList<string, SelsaRen.Common.ServerLoader.Credential> ls = new SortedList<string, SelsaRen.Common.ServerLoader.Credential>();

            foreach (var item in Server.Loader.Credentials)
            {
                ls.Add(item.Name, item);
            }

            // The progress range counts all credentials, not just the analyzable ones.
            status.InitPartial(ls.Count);

            foreach (var item in ls.Values)
            {
                string reloadingString = String.Format(CultureInfo.CurrentCulture, Properties.strings.ReloadingObject, SqlDatabaseObject.ObjectName(item.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

                // Progress is reported before the stop check. A stop leaves the credentials added
                // so far in place.
                status.NextPartial(true, reloadingString);

                if (status.StopProcess)
                {
                    throw new UserBrokenProcessException();
                }

                Credential credential = new Credential(Server, item);

                // Only credentials the object settings mark as analyzable are documented.
                if (SqlObject.GetAnalyzable(Server.Objects, credential))
                {
                    Add(credential);
                }
            }

            Logging.Logger.Info("Loading CredentialCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Credentials dumping
        /// </summary>
        /// <param name="files">Documentation file handler</param>
        /// <param name="docOptions">Documentation options</param>
        /// <param name="serverObjectsNode">ServerObjects Node</param>
        /// <param name="index">Index</param>
        /// <param name="content">HTML content</param>
        /// <param name="tbc">Text before and after documenting file</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // The passed-in builder is replaced by the collection-page template. Each credential
            // then builds its own page in a separate builder.
            content = new StringBuilder(Templates.Instance["server_credentials.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // The collection node is attached under the server-objects node. Individual credential
            // pages become its children in item.Document.
            ChmTocNode node = new ChmTocNode(CollectionName, string.Empty);
            node.File = this.Url;

            index.AddElement(CollectionName, node.File);
            serverObjectsNode.AddChildNode(node);

            StringBuilder credentialsString = new StringBuilder();
            int collectionCount = 0;

            if (this.Count > 0)
            {
                // The placeholder text is removed whenever the collection has items, even if none
                // of them is analyzable. In that case the block selection below still reflects a
                // count of zero.
                content.Replace("No credentials exist", string.Empty);
            }

            foreach (Credential item in this)
            {
                // Non-analyzable credentials get neither a row nor a page, and they are not
                // counted in TOTAL_ROWS.
                if (item.Analyzable)
                {
                    StringBuilder content1 = new StringBuilder();
                    content1.Append("<TR>\n");
                    // The link is relative, the encoded name plus ".htm". It matches the file name
                    // given in Credential.Document when both pages sit in the same folder.
                    content1.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(DocFiles.EncodeFileName(item.Name) + ".htm", item.Name)));
                    content1.Append("</TR>\n");

                    credentialsString.Append(content1);
                    // Writes the credential's own page and adds it to the TOC under this
                    // collection's node.
                    item.Document(files, docOptions, node, index, content, tbc);
                    collectionCount++;
                }
            }

            // Selects the template block by whether any row was produced. The count must be final
            // before this call.
            HtmlHelper.SelectBlock(content, "CREDENTIALS", collectionCount == 0);
            content.Replace("<!--CREDENTIALS_LIST-->", credentialsString.ToString());
            content.Replace("<!--TOTAL_ROWS-->", collectionCount.ToString());

            // The header and footer use the server name and the display name of this object type.
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(this.Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Check if exist Credential in collection
        /// </summary>
        /// <param name="sr">Credential to check</param>
        /// <returns>True is exists Credential in collection, otherwise - false</returns>
        private bool Contains(Credential sr)
        {
            // Linear Key comparison, O(n) per call.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Key == sr.Key)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
