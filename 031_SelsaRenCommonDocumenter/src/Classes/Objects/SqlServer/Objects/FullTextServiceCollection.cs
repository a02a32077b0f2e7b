/*
 * Turns the server's full-text service into a documented item and writes the HTML page that lists
 * it. ReloadList and ReloadMetadata both read the single service exposed by
 * Server.Loader.FullTextService and wrap it in a documenter FullTextService. ReloadList adds it to
 * the selection collection and to this collection when it is missing. ReloadMetadata clears the
 * collection first, keeps the item only if GetAnalyzable accepts it, reports progress and stops on
 * request. Documenting then walks the collection, writing one table row per item and letting each
 * item document itself before the template is filled, and the page name is looked up once and
 * cached in m_pageName.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.Db;
using System.Globalization;

using ASQLP = SelsaRen.Common.Documenter.Properties;

#endregion

namespace SelsaRen.Common.Documenter.Classes.Objects.SqlServer.Objects
{
    /// <summary>
    /// FullTextService Collection
    /// </summary>
    internal class FullTextServiceCollection : SqlServerLevelBaseCollection<FullTextService>
    {
        #region Constants

        /// <summary>
        /// Name of collection.
        /// </summary>
        public const string CollectionName = "Fulltext services";

        #endregion

        #region Fields

        /// <summary>
        /// Name of page, которое used to describe collection.
        /// </summary>
        private string m_pageName;

        #endregion

        #region Instance Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the FullTextServiceCollection class.
        /// </summary>
        public FullTextServiceCollection(SqlServerInstance server) : base(server)
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Key в Global dictionary
        /// </summary>
        public override string DictKey
        {
            get
            {
                // The key joins the server name and CollectionName with a dot, so a server named
                // SRV1 gives "SRV1.Fulltext services"; PageName passes it to the server's
                // page-name lookup.
                return Server.ServerInfo.ServerName + "." + CollectionName;
            }
        }

        /// <summary>
        /// Gets message, that describe documenting process
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                return DocCommon.UpdateStrings(ASQLP.strings.DocumentingFullTextServices);
            }
        }

        /// <summary>
        /// Name of page, which used to describe collection.
        /// </summary>
        public override string PageName
        {
            get
            {
                // The lookup runs on the first read only; if it gives back null or an empty
                // string, the test stays true and the lookup runs again on the next read.
                if(string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Server.GetObjectPageName(DictKey, CollectionName);
                }

                return m_pageName;
            }
        }

        /// <summary>
        /// Gets message, which describe reloading process
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                return DocCommon.UpdateStrings(ASQLP.strings.ReloadingFullTextServices);
            }
        }

        /// <summary>
        /// Start a compatibility.
        /// </summary>
        /// <value></value>
        public override Controls.Classes.SqlVersion StartCompatibility
        {
            get
            {
                return Controls.Classes.SqlVersion.SqlAzureV12;
            }
        }

        /// <summary>
        /// Gets type, which describe фтщтфчь of item
        /// </summary>
        public override ObjectType Type
        {
            get
            {
                return ObjectType.FullTextService;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Documenting collection FullTextServices
        /// </summary>
        /// <param name="options">Documenting options</param>
        /// <param name="files">Docfiles</param>
        /// <param name="status">Object which contains info over documenting process</param>
        /// <param name="toc">Info about contents</param>
        /// <param name="index">Info about index</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            // The page starts from the full-text services template, whose two image-directory
            // placeholders are set from the options before any list content is added.
            StringBuilder content = new StringBuilder(Templates.Instance["server_fulltext_services.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));

            // Only the node's File is used in this method: it points at this collection's Url and
            // becomes the target of the index entry named after CollectionName.
            ChmTocNode fsNode = new ChmTocNode(CollectionName, string.Empty);
            fsNode.File = Url;
            index.AddElement(CollectionName, fsNode.File);

            StringBuilder strContent = new StringBuilder();
            int counter = 0;
            TopBottomContent tbc;

            #region Goes throw all full text service

            // For each item a row goes into strContent and the item writes its own output; counter
            // ends as the number of items, which feeds both the empty-list choice and TOTAL_ROWS.
            foreach(FullTextService fts in this)
            {
                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");

                // Each row holds one cell with a link whose text is the service name.
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref("asdf.htm", fts.Name)));
                row.Append("</TR>\n");

                strContent.Append(row);

                fts.Documenting(options, files, index, glossary);
                ++counter;
            }

            #endregion

            // SelectBlock gets true when the loop saw no item, for example after ReloadMetadata
            // left out the only service because it was not analyzable, and false otherwise.
            HtmlHelper.SelectBlock(content, "FULLTEXT_SERVICES", counter == 0);
            content.Replace("<!--FULLTEXT_SERVICES_LIST-->", strContent.ToString());
            content.Replace("<!--TOTAL_ROWS-->", counter.ToString());

            // The navigation bar for the page is built from the server name, given twice, and the
            // display text of this collection's ObjectType.
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            // The finished page is written to this collection's Path together with that navigation
            // bar.
            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Reloading FullTextService collection
        /// </summary>
        /// <param name="db">Connector</param>
        /// <param name="objects">Selection information</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // The sorted list gets exactly one entry, the loader's service keyed by its name, so
            // SortedList.Add cannot meet a duplicate key here.
            SortedList<string, SelsaRen.Common.ServerLoader.FullTextService> newColleciton = new SortedList<string, SelsaRen.Common.ServerLoader.FullTextService>();
            SelsaRen.Common.ServerLoader.FullTextService fullTextService;

            fullTextService = Server.Loader.FullTextService;
            newColleciton.Add(fullTextService.Name, fullTextService);

            #region Goes throw all objects

            foreach(SelsaRen.Common.ServerLoader.FullTextService item in newColleciton.Values)
            {
                // The loader object is wrapped in the documenter type, and the selection identity
                // is built from the wrapper's Key and Name.
                FullTextService fts = new FullTextService(Server, item);
                ObjectIdent ident = new ObjectIdent(fts.Key, fts.Name);

                #region Add a new object into selection collection

                // The identity is added as selected only when absent, so an entry already in the
                // selection keeps the flag it had.
                if(!objects.Objects.ContainsKey(ident))
                {
                    objects.Add(ident, true);
                }

                #endregion

                #region Add a new object into collection

                // Contains compares by Key, so calling ReloadList again without clearing does not
                // add the same service twice.
                if(!Contains(fts))
                {
                    Add(fts);
                }

                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Reload fulltext services metadata
        /// </summary>
        /// <param name="db">Connections used for reload</param>
        /// <param name="objects">Objects which will loaded</param>
        /// <param name="status">Reference for status object</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            string message;
            Logger.Info($"Loading {nameof(FullTextServiceCollection)} Metadata started");
            // Clearing first means the collection ends up holding only what this run accepts;
            // nothing from an earlier ReloadList or ReloadMetadata survives.
            Clear();

            StringCollection newColleciton = new StringCollection();

            #region Create collection object list

            // The names of the selected full-text service identities that GetAnalyzable accepts
            // for this server are gathered into newColleciton.
            foreach(ObjectIdent ident in objects.ObjectsByType[ObjectType.FullTextService].Objects.Keys.Where(ident=> SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.FullTextService)))
            {
                newColleciton.Add(ident.Name);
            }

            #endregion

            SortedList<string, SelsaRen.Common.ServerLoader.FullTextService> fullTextServices = new SortedList<string, SelsaRen.Common.ServerLoader.FullTextService>();
            SelsaRen.Common.ServerLoader.FullTextService fullTextService;

            fullTextService = Server.Loader.FullTextService;
            fullTextServices.Add(fullTextService.Name, fullTextService);

            #region Before loading

            // Progress is set up for one step per service, which is one here, and each pass of the
            // loop below advances it.
            status.InitPartial(fullTextServices.Count);

            #endregion

            #region Metadata loading

            foreach(SelsaRen.Common.ServerLoader.FullTextService item in fullTextServices.Values)
            {
                message = string.Format(
                    CultureInfo.CurrentCulture,
                    ASQLP.strings.ReloadingObject,
                    SqlDatabaseObject.ObjectName(item.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner)
                    );

                #region Before documenting

                // Progress advances before the stop check, so the status shows the object's
                // reloading message even when the run is then stopped.
                status.NextPartial(true, message);

                #endregion

                if (status.StopProcess)
                {
                    // A stop request leaves the method through UserBrokenProcessException with the
                    // collection already cleared, and the finished message below is not logged.
                    throw new UserBrokenProcessException();
                }

                #region Loading item metadata

                FullTextService sr = new FullTextService(Server, item);

                // The wrapped service is kept only when GetAnalyzable accepts it against the
                // server's object list; otherwise the collection stays empty.
                if(SqlObject.GetAnalyzable(Server.Objects, sr))
                {
                    Add(sr);
                }

                #endregion
            }

            #endregion

            Logger.Info($"Loading {nameof(FullTextServiceCollection)} Metadata finished successfully.");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Test collection for determined node.
        /// </summary>
        /// <param name="sr">Node which testing collection</param>
        /// <returns>Test's result</returns>
        private bool Contains(FullTextService sr)
        {
            // Linear scan over the items added so far, returning true at the first item whose Key
            // equals that of sr and false when none does or the collection is empty.
            for(int i = 0; i < Count; ++i)
            {
                if(this[i].Key == sr.Key)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
    }
}
