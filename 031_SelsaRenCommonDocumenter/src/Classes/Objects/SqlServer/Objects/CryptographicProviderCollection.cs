/*
 * Keeps the server's cryptographic providers, taken from the server loader, and turns them into
 * one HTML summary page. ReloadList and ReloadMetadata both copy
 * Server.Loader.CryptographicProviders into a SortedList keyed by name, so providers are handled
 * in name order. ReloadList also registers each provider in the selection settings, while
 * ReloadMetadata clears the collection and keeps only the providers that SqlObject.GetAnalyzable
 * accepts. Documenting walks the collected items, writes one table row per item, calls each item's
 * Documenting and writes the page to Path. Both reload methods catch and log every exception
 * instead of passing it on.
 */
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
    /// Cryptographic provider collection
    /// </summary>
    internal class CryptographicProviderCollection : SqlServerLevelBaseCollection<CryptographicProvider>
    {
        #region Fields
        /// <summary>
        /// Folder Name
        /// </summary>
        public const string CollectionName = "Cryptographic providers";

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
                // Joins the server name and the collection name, so a server "SRV1" gives
                // "SRV1.Cryptographic providers"; PageName uses this as its lookup key.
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
                return DocCommon.UpdateStrings(Properties.strings.DocumentingCryptographicProviders);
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
                // The page name is fetched once and cached; a null or empty result is fetched
                // again on the next read.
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
                return DocCommon.UpdateStrings(Properties.strings.ReloadingCryptographicProviders);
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
                return ObjectType.CryptographicProvider;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="server">Related server</param>
        public CryptographicProviderCollection(SqlServerInstance server)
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
            // Starts from a fresh copy of the template text, so the placeholders filled in below
            // are not carried over between runs.
            StringBuilder content = new StringBuilder(Templates.Instance["server_cryptographic_providers.htm"]);

            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(options));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(options));

            ChmTocNode node = new ChmTocNode(CollectionName, string.Empty);
            // The TOC node points at this collection's Url, and the same address is registered in
            // the index under the collection name.
            node.File = this.Url;

            index.AddElement(CollectionName, node.File);

            StringBuilder providerString = new StringBuilder();
            int collectionCount = 0;

            // The placeholder text for an empty list is removed once there is at least one
            // provider, and stays for an empty collection.
            if (this.Count > 0)
            {
                content.Replace("No Cryptographic providers exist", string.Empty);
            }

            // Every item in the collection is listed and counted, so after the loop
            // collectionCount equals Count.
            foreach (CryptographicProvider item in this)
            {
                StringBuilder loginDetailsString = new StringBuilder();
                loginDetailsString.Append("<TR>\n");
                loginDetailsString.Append(HtmlHelper.TableCell(HtmlHelper.MakeHref("asdf.htm", item.Name)));
                loginDetailsString.Append("</TR>\n");

                providerString.Append(loginDetailsString);
                // Each provider is documented in the same pass, in the collection's order.
                item.Documenting(options, files, index, glossary);
                collectionCount++;
            }

            // SelectBlock receives true only when no row was written, which lets the template
            // switch its CRYPTOGRAPHIC_PROVIDERS block on that case.
            HtmlHelper.SelectBlock(content, "CRYPTOGRAPHIC_PROVIDERS", collectionCount == 0);
            content.Replace("<!--CRYPTOGRAPHIC_PROVIDERS_LIST-->", providerString.ToString());
            content.Replace("<!--TOTAL_ROWS-->", collectionCount.ToString());

            // The header and footer both carry the server name, plus the display string for this
            // collection's type.
            TopBottomContent tbc = new TopBottomContent(Server.ServerInfo.ServerName, Server.ServerInfo.ServerName, Server.GetObjectTypeString(Type), string.Empty, string.Empty);
            files.WriteResultFile(this.Path, content.ToString(), tbc);
        }

        /// <summary>
        /// Loads list of cryptographic providers
        /// </summary>
        /// <param name="db">DB connection</param>
        /// <param name="objects">Object settings collection</param>
        public override void ReloadList(MsSQLConnection db, SelectionCollection objects)
        {
            // Any exception in the loading below is logged and swallowed, so the caller sees a
            // normal return; this includes the ArgumentException that SortedList.Add raises when
            // two providers have the same name.
            try
            {
                SortedList<string, SelsaRen.Common.ServerLoader.CryptographicProvider> ls = new SortedList<string, SelsaRen.Common.ServerLoader.CryptographicProvider>();

                foreach (SelsaRen.Common.ServerLoader.CryptographicProvider item in Server.Loader.CryptographicProviders)
                {
                    // Keys are names, so the loop below runs in sorted name order; a duplicate
                    // name throws here, before anything has been added to the collection.
                    ls.Add(item.Name, item);
                }

                foreach (SelsaRen.Common.ServerLoader.CryptographicProvider item in ls.Values)
                {
                    // A wrapper is built for every provider, even one already in the collection,
                    // because its Key is needed for both checks below.
                    CryptographicProvider credential = new CryptographicProvider(Server, item);

                    ObjectIdent li = new ObjectIdent(credential.Key, credential.Name);

                    // New providers enter the selection settings with the value true; an entry
                    // that is already present keeps its existing value.
                    if (!objects.Objects.ContainsKey(li))
                    {
                        objects.Add(li, true);
                    }

                    // Contains compares Keys, so calling ReloadList again does not add a second
                    // wrapper for the same provider.
                    if (!Contains(credential))
                    {
                        Add(credential);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Loads list of cryptographic providers
        /// </summary>
        /// <param name="db">DB connection</param>
        /// <param name="objects">Object settings collection</param>
        /// <param name="status">Status reporting</param>
        public override void ReloadMetadata(MsSQLConnection db, ObjectSelection objects, StatusReporting status)
        {
            Logging.Logger.Info("Loading CryptographicProviderCollection Metadata started");

            try
            {
                // The collection is emptied first, so after this method it holds only providers
                // from this pass.
                Clear();

                StringCollection roles = new StringCollection();

                // Gathers the names of the selection entries of this type that
                // SqlObject.GetAnalyzable accepts for the server's objects.
                foreach (ObjectIdent ident in objects.ObjectsByType[ObjectType.CryptographicProvider].Objects.Keys.Where((ident) => SqlObject.GetAnalyzable(Server.Objects, ident, ObjectType.CryptographicProvider)))
                {
                    roles.Add(ident.Name);
                }

                SortedList<string, SelsaRen.Common.ServerLoader.CryptographicProvider> ls = new SortedList<string, SelsaRen.Common.ServerLoader.CryptographicProvider>();

                foreach (SelsaRen.Common.ServerLoader.CryptographicProvider item in Server.Loader.CryptographicProviders)
                {
                    ls.Add(item.Name, item);
                }

                // Progress is sized by the full loader list, so each provider advances it by one
                // step whether or not it is added.
                status.InitPartial(ls.Count);

                foreach (SelsaRen.Common.ServerLoader.CryptographicProvider item in ls.Values)
                {
                    string reloadingString = String.Format(CultureInfo.CurrentCulture, Properties.strings.ReloadingObject, SqlDatabaseObject.ObjectName(item.Name, Server.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner));

                    status.NextPartial(true, reloadingString);

                    // A stop request raises UserBrokenProcessException, which the catch below also
                    // catches and logs, so the method returns normally and keeps the providers
                    // added before the stop.
                    if (status.StopProcess)
                    {
                        throw new UserBrokenProcessException();
                    }

                    CryptographicProvider login = new CryptographicProvider(Server, item);

                    // Only providers that GetAnalyzable accepts for the server's objects are kept.
                    if (SqlObject.GetAnalyzable(Server.Objects, login))
                    {
                        Add(login);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.Exception(ex);
            }

            // This line also runs after a caught exception, because the catch does not return.
            Logging.Logger.Info("Loading CryptographicProviderCollection Metadata finished successfully.");
        }

        /// <summary>
        /// Check if exist Cryptographic provider in collection
        /// </summary>
        /// <param name="sr">Cryptographic provider to check</param>
        /// <returns>True is exists Cryptographic provider in collection, otherwise - false</returns>
        private bool Contains(CryptographicProvider sr)
        {
            // A linear scan comparing Key with ==, so each call makes one pass over the collection
            // and ReloadList grows quadratically with the provider count.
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
