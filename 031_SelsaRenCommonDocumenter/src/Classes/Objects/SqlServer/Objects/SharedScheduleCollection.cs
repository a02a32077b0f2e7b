using System;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using System.Text;
using SelsaRen.Common.MsSQL.Db;
using Command = SelsaRen.Common.MsSQL.Db.MsSQLConnection;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter;

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// Shared schedules collection 
    /// </summary>
    internal class SharedScheduleCollection : SqlServerLevelBaseCollection<SharedSchedule>
    {
        #region Constants

        /// <summary>
        /// CollectionName is both the TOC title and part of DictKey.
        /// </summary>
        public new const string CollectionName = "Job schedules";

        public const string NodeName = "Job schedules";

        #endregion

        #region Private fields

        /// <summary>
        /// Page name with collection objects 
        /// </summary>
        private string m_pageName;

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new schedules collection 
        /// </summary>
        /// <param name="server">SQL Server instance</param>
        public SharedScheduleCollection(SqlServerInstance server)
            : base(server)
        {
        }

        #endregion

        #region Public properties 

        /// <summary>
        ///  Server schedules key
        /// </summary>
        public override string DictKey
        {
            // For server "SRV1" the key is "SRV1.Job schedules".
            get { return Server.ServerInfo.ServerName + "." + CollectionName; }
        }

        /// <summary>
        ///  Documentation progress message
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(
                    strings.DocumentingAvailabilityGroups);
            }
        }

        /// <summary>
        ///  Name of the page with the objects Description
        /// </summary>
        public override string PageName
        {
            get
            {
                // The page name is resolved once and cached. An empty result is looked up again on
                // the next access.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        ///  Metadata reload progress message
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(
                    strings.ReloadingAvailabilityGroups);
            }
        }

        /// <summary>
        ///  First supported version 
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get { return SqlVersion.SqlAzureV12; }
        }

        /// <summary>
        ///  Type of documented objects
        /// </summary>
        public override ObjectType Type
        {
            get { return ObjectType.Schedule; }
        }

        #endregion

        /// <summary>
        ///  Determine if this collection contains the schedule
        /// </summary>
        /// <param name="sr">Shared schedule</param>
        /// <returns>True, if collection contains the object from the method parameter; otherwise false</returns>
        public bool Contains(SharedSchedule sr)
        {
            // This is a linear scan that compares Key values, with O(n) cost per call.
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Key == sr.Key)
                    return true;
            }

            return false;
        }

        /// <summary>
        ///  Method workflow schedules documenting
        /// </summary>
        /// <param name="options">Documentation generation options</param>
        /// <param name="files">Documentation files and folders elements</param>
        /// <param name="status">Documentation generation</param>
        /// <param name="toc">Documentation table of content</param>
        /// <param name="index">Documentation index</param>
        /// <param name="glossary">Documentation glossary</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index,
            Glossary glossary)
        {
        }

        /// <summary>
        ///  Reload the list of schedules from the database
        /// </summary>
        /// <param name="db">Database connection</param>
        /// <param name="objects">Selection of objects </param>
        public override void ReloadList(Command db, SelectionCollection objects)
        {
        }

        /// <summary>
        ///  Reload the metadata of the selected schedules
        /// </summary>
        /// <param name="objects">Selection of objects </param>
        /// <param name="status">Process status </param>
        /// <param name="db">Database connection</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {

        }

        /// <summary>
        ///  Document objects in this section
        /// </summary>
        /// <param name="files">Files and folders documentation elements </param>
        /// <param name="docOptions">Documentation generation options</param>
        /// <param name="serverObjectsNode">Server objects TOC node</param>
        /// <param name="index">Documentation index</param>
        /// <param name="content">Content with HTML structure</param>
        /// <param name="tbc">Documentation top and bottom watermarks</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index,
            StringBuilder content,
            TopBottomContent tbc)
        {
            // A fresh copy of the template replaces the passed builder for the overview page.
            content = new StringBuilder(Templates.Instance["server_schedules.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode colectionNode = new ChmTocNode(CollectionName, string.Empty)
            { File = Url };
            index.AddElement(CollectionName, colectionNode.File);
            serverObjectsNode.AddChildNode(colectionNode);

            var list = new StringBuilder();
            var total = 0;

            // The fixed empty-state text is removed whenever the collection has any entries.
            if (Count > 0)
            {
                content.Replace("No Shared schedules exist", string.Empty);
            }

            // Unlike the other collections here, this loop does not check Analyzable. Every
            // schedule in the collection gets a row and a detail page.
            foreach (SharedSchedule logins in this)
            {
                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");
                // The link uses name plus Id, matching the file name that SharedSchedule.Document
                // writes.
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(logins.Name + logins.Id + ".htm", logins.Name)));
                row.Append("</TR>\n");
                list.Append(row);

                //Create detail page
                logins.Document(files, docOptions, colectionNode, index, content, tbc);

                //Total number of schedules to document
                total++;
            }

            // The empty-state block is chosen by the number of rows written.
            HtmlHelper.SelectBlock(content, "JOB_SCHEDULES", total == 0);
            content.Replace("<!--SCHEDULES_LIST-->", list.ToString());
            content.Replace("<!--TOTAL_ROWS-->", total.ToString());
            // Server-level watermarks replace the passed ones before the overview page is written.
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName,
                Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), tbc);
        }
    }
}
