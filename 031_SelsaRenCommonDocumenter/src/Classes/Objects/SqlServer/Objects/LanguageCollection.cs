/*
 * Builds the server's language collection and writes its HTML pages. ReloadList reads every
 * language from Server.Loader.Languages, sorts them by name, and adds each to the selection
 * collection and to this collection when absent. ReloadMetadata clears the collection and rebuilds
 * it from the same source, keeping the languages that GetAnalyzable accepts while it reports
 * progress, and both reload methods catch any exception and only log it. Documenting writes the
 * list page and calls each language's empty Documenting, while Document also adds contents nodes
 * and writes one page per analyzable language through Language.Document.
 */
#region Using Directives

using System;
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
    /// Language Collection
    /// </summary>
    internal class LanguageCollection : SqlServerLevelBaseCollection<Language>
    {
        #region Constants

        /// <summary>
        /// Name of collection.
        /// </summary>
        public const string CollectionName = "Languages";

        #endregion

        #region Fields

        /// <summary>
        /// Name of page, которое used to describe collection.
        /// </summary>
        private string m_pageName;

        #endregion

        #region Instance Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LanguageCollection" /> class.
        /// </summary>
        /// <param name="server">Server.</param>
        public LanguageCollection(SqlServerInstance server) : base(server)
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
                // Same scheme as the other server-level collections: server name, a dot, then
                // "Languages", for example "SRV1.Languages".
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
                return DocCommon.UpdateStrings(ASQLP.strings.DocumentingLanguages);
            }
        }

        /// <summary>
        /// Name of page, which used to describe collection.
        /// </summary>
        public override string PageName
        {
            get
            {
                // The lookup runs on the first read and is cached; a null or empty result is
                // looked up again on the next read.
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
                return DocCommon.UpdateStrings(ASQLP.strings.ReloadingLanguages);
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
                return ObjectType.Language;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Documenting collection Languages
        /// </summary>
        /// <param name="options">Documenting options</param>
        /// <param name="files">Docfiles</param>
        /// <param name="status">Object which contains info over documenting process</param>
        /// <param name="toc">Info about contents</param>
        /// <param name="index">Info about index</param>
        public override void Documenting(DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary)
        {
            // Documenting uses the same template as Document, but it attaches no contents node to
            // toc and writes no per-language pages.
            StringBuilder content = new StringBuilder(Templates.Instance["server_languages.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));

            // The node only carries the collection Url into the index entry named "Languages".
            ChmTocNode fsNode = new ChmTocNode(CollectionName, string.Empty);
            fsNode.File = Url;
            index.AddElement(CollectionName, fsNode.File);

            StringBuilder strContent = new StringBuilder();
            int counter = 0;
            TopBottomContent tbc;

            #region Goes throw all languages

            foreach(Language l in this)
            {
                StringBuilder row = new StringBuilder();
                row.Append("<TR>\n");
                // Rows link to the alias page but show the language name, whereas the rows built
                // in Document show the alias.
                row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(l.Alias + ".htm", l.Name)));
                row.Append("</TR>\n");

                strContent.Append(row);

                // Language.Documenting has an empty body, so this call adds nothing to the output.
                l.Documenting(options, files, index, glossary);

                ++counter;
            }

            #endregion

            // counter == 0 tells SelectBlock that the list is empty; otherwise the rows and the
            // count fill their placeholders, so three languages give TOTAL_ROWS "3".
            HtmlHelper.SelectBlock(content, "LANGUAGES", counter == 0);
            content.Replace("<!--LANGUAGES_LIST-->", strContent.ToString());
            content.Replace("<!--TOTAL_ROWS-->", counter.ToString());

            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Get list of languages.
        /// </summary>
        /// <param name="db">Connector.</param>
        /// <param name="objects">Object which contains information about objects selected for documenting.</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            try
            {
                // Sorting by name through SortedList fixes the order in which languages are added;
                // SortedList.Add throws on a repeated name, and because that happens before the
                // second loop, no language is added in that case.
                SortedList<string, SelsaRen.Common.ServerLoader.Language> storage = new SortedList<string, SelsaRen.Common.ServerLoader.Language>();

                foreach (SelsaRen.Common.ServerLoader.Language current in Server.Loader.Languages)
                {
                    storage.Add(current.Name, current);
                }

                #region Goes throw all objects

                foreach (SelsaRen.Common.ServerLoader.Language current in storage.Values)
                {
                    Language lang = new Language(Server, current);
                    ObjectIdent ident = new ObjectIdent(lang.Key, lang.Name);

                    #region Add a new object into selection collection

                    // An identity already in the selection keeps its existing flag; new identities
                    // are added as selected.
                    if (!objects.Objects.ContainsKey(ident))
                    {
                        objects.Add(ident, true);
                    }

                    #endregion

                    #region Add a new object into collection

                    // Contains matches by Key, so repeating ReloadList keeps one entry per
                    // language.
                    if (!Contains(lang))
                    {
                        Add(lang);
                    }

                    #endregion
                }

                #endregion
            }
            catch (Exception error)
            {
                // Any failure, such as one from the loader or a duplicate name, is logged and not
                // rethrown; the caller gets no sign of it, and the collection keeps whatever was
                // added before the failure.
                Logger.Exception(error);
            }
        }

        /// <summary>
        /// Reload languages metadata
        /// </summary>
        /// <param name="db">Connections used for reload</param>
        /// <param name="objects">Objects which will loaded</param>
        /// <param name="status">Reference for status object</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logger.Info($"Loading {nameof(LanguageCollection)} Metadata started");

            try
            {
                #region Clear needed variable

                // Clearing inside the try means that a later failure leaves the collection holding
                // only the languages accepted before it.
                Clear();

                #endregion

                StringCollection newColleciton = new StringCollection();

                #region Create collection object list

                // The names of the selected language identities that GetAnalyzable accepts are
                // gathered into newColleciton.
                foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.Language].Objects.Keys.Where(ident => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.Language)))
                {
                    newColleciton.Add(ident.Name);
                }

                #endregion

                SortedList<string, SelsaRen.Common.ServerLoader.Language> languages = new SortedList<string, SelsaRen.Common.ServerLoader.Language>();

                foreach (SelsaRen.Common.ServerLoader.Language current in Server.Loader.Languages)
                {
                    languages.Add(current.Name, current);
                }

                #region Before loading

                // Progress is set to one step per loaded language, so 34 languages give 34 steps,
                // each advanced by one NextPartial call.
                status.InitPartial(languages.Count);

                #endregion

                #region Metadata loading

                foreach (SelsaRen.Common.ServerLoader.Language item in languages.Values)
                {
                    string message = string.Format(
                        CultureInfo.CurrentCulture,
                        ASQLP.strings.ReloadingObject,
                        SqlDatabaseObject.ObjectName(item.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner)
                        );

                    #region Before documenting

                    status.NextPartial(true, message);

                    #endregion

                    if (status.StopProcess)
                    {
                        // This exception is thrown inside the try, so the catch below logs it like
                        // any other error and the method then returns normally.
                        throw new UserBrokenProcessException();
                    }

                    #region Loading item metadata

                    Language sr = new Language(Server, item);

                    // A language is kept only when GetAnalyzable accepts it against the server's
                    // object list.
                    if (SqlObject.GetAnalyzable(Server.Objects, sr))
                    {
                        Add(sr);
                    }

                    #endregion
                }

                #endregion
            }
            catch (Exception error)
            {
                Logger.Exception(error);
            }

            // This line also runs after the catch, so it is logged even when loading failed or was
            // stopped.
            Logger.Info($"Loading {nameof(LanguageCollection)} Metadata finished successfully.");
        }

        /// <summary>
        /// Documenting.
        /// </summary>
        /// <param name="files">Documenting files.</param>
        /// <param name="docOptions">Class store documenting options.</param>
        /// <param name="serverObjectsNode">Parent node in index.</param>
        /// <param name="index">Index.</param>
        /// <param name="content">Содержимое template.</param>
        /// <param name="tbc">Navigator bar.</param>
        internal void Document(DocFiles files, DocOptions docOptions, ChmTocNode serverObjectsNode, ChmIndex index, StringBuilder content, TopBottomContent tbc)
        {
            // A new builder from the list template replaces the content that was passed in, which
            // is never read.
            content = new StringBuilder(Templates.Instance["server_languages.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            ChmTocNode serverLanguagesNode = new ChmTocNode(CollectionName, string.Empty);
            serverLanguagesNode.File = Url;
            index.AddElement(CollectionName, serverLanguagesNode.File);

            // Unlike Documenting, this attaches the list node under serverObjectsNode, so the
            // language pages appear beneath it in the contents.
            serverObjectsNode.AddChildNode(serverLanguagesNode);

            StringBuilder strContent = new StringBuilder();
            int counter = 0;

            foreach (Language l in this)
            {
                // Only languages whose Analyzable flag is set get a row, a page and a count, so
                // TOTAL_ROWS counts analyzable languages only.
                if (l.Analyzable)
                {
                    StringBuilder row = new StringBuilder();
                    row.Append("<TR>\n");
                    row.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref(l.Alias + ".htm", l.Alias)));
                    row.Append("</TR>\n");
                    strContent.Append(row);

                    // Language.Document assigns a new builder and bar to its own parameters, so
                    // this call leaves this page's content and tbc unchanged; it writes the
                    // language page and adds a child under serverLanguagesNode.
                    l.Document(files, docOptions, serverLanguagesNode, index, content, tbc);

                    ++counter;
                }
            }

            HtmlHelper.SelectBlock(content, "LANGUAGES", counter == 0);
            content.Replace("<!--LANGUAGES_LIST-->", strContent.ToString());
            content.Replace("<!--TOTAL_ROWS-->", counter.ToString());

            // The navigation bar is built after the loop, from the server name given twice and
            // this collection's type text.
            tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);

            files.WriteResultFile(Path, content.ToString(), tbc);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Test collection for determined node.
        /// </summary>
        /// <param name="sr">Node which testing collection</param>
        /// <returns>Test's result</returns>
        private bool Contains(Language sr)
        {
            // Linear scan comparing Key values, returning true at the first match and false on an
            // empty collection.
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
