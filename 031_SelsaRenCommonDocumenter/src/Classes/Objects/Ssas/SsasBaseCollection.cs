/*
 * Base class for typed collections of documentable SSAS database objects that belong to one
 * SsasDatabase. Items are stored in the untyped List from CollectionBase and cast back to
 * TSsasObject by the enumerator and the indexers. Subclasses supply the key, the page name, the
 * type and the documenting logic. GetRefer combines the database's server name with PageName to
 * give the Path and Url of the collection's page.
 */
using System.Collections;
using System.Text;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public abstract class SsasBaseCollection<TSsasObject>
        : CollectionBase, ISsasBaseCollection where TSsasObject : IDocumentableSsasDatabaseObject
    {
        /// <summary>
        /// The items, typed.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<TSsasObject> GetEnumerator()
        {
            // Declared new, so it hides CollectionBase.GetEnumerator only where the collection is
            // typed as this class. Each item is cast to TSsasObject as it is yielded.
            foreach (TSsasObject item in List)
                yield return item;
        }

        protected SsasBaseCollection(SsasDatabase database)
        {
            Database = database;
        }

        public abstract string DictKey { get; }
        public abstract string DocumentingString { get; }
        public abstract string PageName { get; }

        /// <summary>
        /// Gets the object at the given position in this collection
        /// </summary>
        public TSsasObject this[int index] => (TSsasObject) List[index];

        public TSsasObject this[string name]
        {
            get
            {
                // Linear scan with an ordinal, case-sensitive comparison. On duplicate names the
                // first match wins. When nothing matches, default(TSsasObject) is returned, which
                // is null for reference types.
                foreach (TSsasObject item in List)
                {
                    if (string.Equals(item.Name, name))
                        return item;
                }

                return default(TSsasObject);
            }
        }

        public int Count => List.Count;

        /// <summary>
        /// Return a pointer to the parent object SsasDatabase
        /// </summary>
        public SsasDatabase Database { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        /// <summary>
        /// Add an object to this Collection
        /// </summary>
        /// <param name="ssasObject">The object to add</param>
        public void Add(TSsasObject ssasObject)
        {
            List.Add(ssasObject);
        }

        public abstract void Document(DocFiles files, Options.DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index);

        public abstract void ReloadMetadata();

        protected string GetRefer(bool isUrl)
        {
            // Path and Url share this builder and differ only in the delimiter. A server named S
            // and a PageName P give SSAS, S and P joined by that delimiter. PageName is appended
            // as it is, unlike the two encoded parts, and Database and its Server must be
            // non-null.
            var delimiter = SqlObject.GetDelimiter(isUrl);
            var result = new StringBuilder(string.Empty);
            var sServer = "SSAS";

            result.Append(DocFiles.EncodeFileName(sServer));
            result.Append(delimiter);
            result.Append(DocFiles.EncodeFileName(Database.Server.NameFromMetadata));
            result.Append(delimiter);
            result.Append(PageName);

            return result.ToString();
        }

        public abstract SsasObjectType Type { get; }
    }
}
