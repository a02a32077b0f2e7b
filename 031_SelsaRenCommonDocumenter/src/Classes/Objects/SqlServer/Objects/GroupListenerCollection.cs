using System;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Provider;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.UI.Classes;
using SelsaRen.Common.MsSQL.Db;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Represents the collection of availability group listeners in a SQL Server object.
    /// </summary>
    internal class GroupListenerCollection : SqlServerLevelBaseCollection<GroupListener>
    {
        #region constants

        /// <summary>
        /// The collection name.
        /// </summary>
        public const string CollectionName = "Availability group listeners";

        /// <summary>
        /// The collection node name.
        /// </summary>
        public const string NodeName = "Availability group listeners";

        #endregion // constants

        #region variables

        /// <summary>
        /// The page name.
        /// </summary>
        private string m_pageName;

        #endregion // variables

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="server">Server object.</param>
        public GroupListenerCollection(SqlServerInstance server)
            : base(server)
        {
        }

        #endregion // constructors

        #region properties

        /// <summary>
        /// Gets the key for dictionary.
        /// </summary>
        public override string DictKey => Server.ServerInfo.ServerName + "." + NodeName;

        /// <summary>
        /// Gets an output message that document objects.
        /// </summary>
        public override string DocumentingString => DocCommon.UpdateStrings(global::SelsaRen.Common.Documenter.Properties.strings.DocumentingAvailabilityGroups);

        /// <summary>
        /// Gets the page name.
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, NodeName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        /// Gets an output message in connection to reloading objects.
        /// </summary>
        public override string ReloadingString => DocCommon.UpdateStrings(global::SelsaRen.Common.Documenter.Properties.strings.ReloadingAvailabilityGroups);

        /// <summary>
        /// Gets a start compatibility.
        /// </summary>
        public override SqlVersion StartCompatibility => SqlVersion.SqlAzureV12;

        /// <summary>
        /// Gets the type of collection objects.
        /// </summary>
        public override ObjectType Type => ObjectType.GroupListener;

        #endregion // properties

        #region methods

        /// <summary>
        /// Contains all objects form the collection.
        /// </summary>
        /// <param name="sr">The sr.</param>
        /// <returns>
        ///   <c>true</c> if [contains] [the specified sr]; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(GroupListener sr)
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

        /// <summary>
        /// Documenting all availability group listeners inside of the collection.
        /// </summary>
        /// <param name="options">Documenting options.</param>
        /// <param name="files">Documenting files.</param>
        /// <param name="status">Status collection.</param>
        /// <param name="toc">Table of content.</param>
        /// <param name="index">Index in the output help file.</param>
        /// <param name="glossary">Define glossary.</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            // do not document files
        }

		/// <summary>
		/// Reloads the meta data.
		/// Gets the database object with all available options from the servers and refill the collection with them.
		/// </summary>
		/// <param name="db">The database.</param>
		/// <param name="objects">The objects.</param>
		public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // do not go any further
        }

        /// <summary>
        /// Reload an objects metadata.
        /// </summary>
        /// <param name="db">Database connection.</param>
        /// <param name="objects">Used for re-loading selected objects.</param>
        /// <param name="status">Status collection.</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            // do not go any further
        }

        /// <summary>
        /// Document availability group listeners.
        /// </summary>
        /// <param name="files">The files.</param>
        /// <param name="docOptions">The document options.</param>
        /// <param name="serverObjectsNode">The server objects node.</param>
        /// <param name="index">The index.</param>
        /// <param name="content">The content.</param>
        /// <param name="tbc">The TBC.</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            content = new StringBuilder(Templates.Instance["server_availability_listeners.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // adds toc and index
            var node = new ChmTocNode(NodeName, string.Empty) { File = Url };
            index.AddElement(NodeName, node.File);
            serverObjectsNode.AddChildNode(node);

            StringBuilder sb = new StringBuilder();

            int i = 0;
            // write all documentation fragments for listeners
            foreach (var listener in this)
            {
                StringBuilder temp = new StringBuilder();
                temp.Append("<TR>\n");
                temp.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(listener.Name + ".htm", listener.Name)));
                temp.Append("</TR>\n");
                sb.Append(temp);
                listener.Document(files, docOptions, node, index, content, tbc);
                ++i;
            }
            HtmlHelper.SelectBlock(content, "AVAILABILITY_LISTENERS", (i == 0) ? true : false);
            content.Replace("<!--AVAILABILITY_LISTENERS_LIST-->", sb.ToString());
            content.Replace("<!--TOTAL_ROWS-->", i.ToString());
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            // writes document file
            files.WriteResultFile(Path, content.ToString(), tbc);
        }
        #endregion // methods
    }
}
