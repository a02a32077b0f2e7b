/*
 * Provides the shared base for typed collections of Tableau site objects that each document as one
 * HTML page. Items live in the untyped `List` inherited from `CollectionBase`. `Add` and the typed
 * `GetEnumerator` wrap that list so derived classes work with `T` only. Every collection is bound
 * to one site at construction. Its file path and URL both come from `GetRefer`, which combines the
 * server name with the page name supplied by the derived class.
 */
using System;
using System.Collections;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.TableauLoader.DataModels;

namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    public abstract class TableauBaseCollection<T> : CollectionBase, ITableauBaseCollection
        where T : IDocumentableTableauSiteObject
    {
        /// <summary>
        /// The items, typed.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<T> GetEnumerator()
        {
            // Each item is cast to `T` as it is read; only `Add(T)` fills the list here, so the
            // casts hold.
            foreach (T item in List)
                yield return item;
        }

        protected TableauBaseCollection(TableauSites site)
        {
            Site = site;
        }

        public abstract string DictKey { get; }

        public string Path
        {
            get { return GetRefer(false); }
        }

        public TableauSites Site { get; private set; }

        /// <summary>
        /// A path by which document was saved in the HTML file.
        /// </summary>
        public string Url
        {
            get { return GetRefer(true); }
        }

        public abstract void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index);

        public abstract string DocumentingString { get; }

        public abstract string PageName { get; }

        public abstract void ReloadMetadata();

        public abstract TableauObjectType Type { get; }

        public void Add(T tableauObject)
        {
            List.Add(tableauObject);
        }

        /// <summary>
        /// Builds "TABLEAU", delimiter, encoded server name, delimiter, `PageName`. The delimiter
        /// choice depends on `isUrl`: `Path` passes false and `Url` passes true, so both share the
        /// same parts. `PageName` is appended without encoding.
        /// </summary>
        protected string GetRefer(bool isUrl)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);

            StringBuilder sb = new StringBuilder(String.Empty);

            const string typeSite = "TABLEAU";
            sb.Append(DocFiles.EncodeFileName(typeSite));
            sb.Append(delimiter);

            sb.Append(DocFiles.EncodeFileName(Site.Server.ServerName));
            sb.Append(delimiter);

            sb.Append(PageName);
            return sb.ToString();
        }
    }
}
