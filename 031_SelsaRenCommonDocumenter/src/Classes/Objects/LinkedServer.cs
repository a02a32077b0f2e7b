/*
 * Wraps one linked-server definition from ServerScripting and renders it as an HTML page. The
 * constructor passes the wrapped object's name and ObjectType.LinkedServer to the base class and
 * keeps the object, and every property reads straight through to it. Documenting adds an index
 * entry, fills the LinkedServer.htm template placeholders from those properties and writes the
 * page to Path. The TOC entry and the list row come from LinkedServerCollection, which calls it.
 */
using System;
using System.Text;
using SelsaRen.Common.ServerScripting;
using Controls = SelsaRen.Common.Documenter.Controls;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Helpers;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class LinkedServer : SqlServerObject<Instance>
    {
        /// <summary>
        /// Set only in the constructor. Because ls.Name is read for the base call, a null ls fails
        /// before the base constructor runs.
        /// </summary>
        readonly SelsaRen.Common.ServerScripting.LinkedServer m_linkedServer;

        public LinkedServer(Instance server, SelsaRen.Common.ServerScripting.LinkedServer ls)
            : base(server, ls.Name, ObjectType.LinkedServer)
        {
            m_linkedServer = ls;
        }

        #region properties
        public string Catalog
        {
            get { return m_linkedServer.Catalog; }
        }

        public bool CollationCompatible
        {
            get { return m_linkedServer.CollationCompatible; }
        }

        public string CollationName
        {
            get { return m_linkedServer.CollationName; }
        }

        public uint ConnectionTimeout
        {
            get { return m_linkedServer.ConnectionTimeout; }
        }

        public bool DataAccess
        {
            get { return m_linkedServer.DataAccess; }
        }

        public string DataSource
        {
            get { return m_linkedServer.DataSource; }
        }

        public System.DateTime DateLastModified
        {
            get { return m_linkedServer.DateLastModified; }
        }

        public bool DistPublisher
        {
            get { return m_linkedServer.DistPublisher; }
        }

        public bool Distributor
        {
            get { return m_linkedServer.Distributor; }
        }

        public int Id
        {
            get { return m_linkedServer.Id; }
        }

        public bool LazySchemaValidation
        {
            get { return m_linkedServer.LazySchemaValidation; }
        }

        public string Location
        {
            get { return m_linkedServer.Location; }
        }

        /// <summary>
        /// The page name is the wrapped object's Name, unmodified.
        /// </summary>
        public override string PageName
        {
            get { return m_linkedServer.Name; }
        }

        public string ProductName
        {
            get { return m_linkedServer.ProductName; }
        }

        public string ProviderName
        {
            get { return m_linkedServer.ProviderName; }
        }

        public string ProviderString
        {
            get { return m_linkedServer.ProviderString; }
        }

        public bool Publisher
        {
            get { return m_linkedServer.Publisher; }
        }

        public uint QueryTimeout
        {
            get { return m_linkedServer.QueryTimeout; }
        }

        public bool Rpc
        {
            get { return m_linkedServer.Rpc; }
        }

        public bool RpcOut
        {
            get { return m_linkedServer.RpcOut; }
        }

        public bool Subscriber
        {
            get { return m_linkedServer.Subscriber; }
        }

        public bool UseRemoteCollation
        {
            get { return m_linkedServer.UseRemoteCollation; }
        }
        #endregion

        #region methods
        public override void Documenting(DocOptions options, DocFiles files, ChmIndex index, Glossary glossary)
        {
            var html = new StringBuilder(Templates.Instance["LinkedServer.htm"]);

            // The index label is the raw name plus " linked server". AddStartChild and
            // AddLastChild are called straight after it, with nothing added in between.
            index.AddElement(Name + " linked server", this.Url);
            index.AddStartChild();
            index.AddLastChild();

            html.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));
            html.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            // The displayed name goes through SqlDatabaseObject.ObjectName with the
            // ShowDefaultOwner option, unlike the raw name used in the index.
            html.Replace("<!--NAME-->", SqlDatabaseObject.ObjectName(Name, options.DbOptions.OptionalItems.ShowDefaultOwner));


            html.Replace("<!--ID-->", Id.ToString(System.Globalization.CultureInfo.CurrentCulture));
            // The last-modified date uses the application-wide date format from DocAppOptions.
            html.Replace("<!--LASTMODIFIEDDATE-->", DocAppOptions.Instance.FormatDate(DateLastModified));

            html.Replace("<!--PROVIDER-->", ProviderName);
            html.Replace("<!--PRODUCTNAME-->", ProductName);
            html.Replace("<!--DATASOURCE-->", DataSource);
            html.Replace("<!--PROVIDERSTRING-->", ProviderString);
            html.Replace("<!--LOCATION-->", Location);
            html.Replace("<!--CATALOG-->", Catalog);
            html.Replace("<!--COLLATION-->", CollationName);
            // Each flag is rendered through MakeBoolImageRowLeft rather than written as text.
            html.Replace("<!--COLLATIONCOMPATIBLE-->", HtmlHelper.MakeBoolImageRowLeft(CollationCompatible));
            html.Replace("<!--USEREMOTECOLLATION-->", HtmlHelper.MakeBoolImageRowLeft(UseRemoteCollation));

            html.Replace("<!--DATAACCESS-->", HtmlHelper.MakeBoolImageRowLeft(DataAccess));
            html.Replace("<!--RPC-->", HtmlHelper.MakeBoolImageRowLeft(Rpc));
            html.Replace("<!--RPCOUT-->", HtmlHelper.MakeBoolImageRowLeft(RpcOut));
            html.Replace("<!--DISTRIBUTOR-->", HtmlHelper.MakeBoolImageRowLeft(Distributor));
            html.Replace("<!--PUBLISHER-->", HtmlHelper.MakeBoolImageRowLeft(Publisher));
            html.Replace("<!--SUBSCRIBER-->", HtmlHelper.MakeBoolImageRowLeft(Subscriber));

            // Both timeouts are uint values written in the current culture.
            html.Replace("<!--CONNECTIONTIMEOUT-->", ConnectionTimeout.ToString(System.Globalization.CultureInfo.CurrentCulture));
            html.Replace("<!--QUERYTIMEOUT-->", QueryTimeout.ToString(System.Globalization.CultureInfo.CurrentCulture));

            // Block HI70 is disabled only when the server's CompatibilityLevel is Sql7.
            HtmlHelper.DisableBlock(html, "HI70", m_server.CompatibilityLevel == Controls.Classes.SqlVersion.Sql7);

            // The page header carries the server name, the "Linked Server" caption and this linked
            // server's name.
            files.WriteResultFile(Path, html.ToString(), new TopBottomContent(m_server.ServerInfo.ServerName, string.Empty, "Linked Server", string.Empty, Name));
        }
        #endregion
    }
}
