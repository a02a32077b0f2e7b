using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The table of contents of a documentation run: one tree per database object type,
    /// grown by adding objects to the node last opened for the type and closed below its root, each database's
    /// roots below an entry of its own, each other source's pages below its entry, and the server's tree, grown level
    /// by level.
    /// </summary>
    public class ChmToc
    {
        private readonly DatabaseToc m_databaseToc = new DatabaseToc();

        private readonly Dictionary<ObjectType, ChmTocNode> m_current = new Dictionary<ObjectType, ChmTocNode>();

        private readonly ChmTocNode m_serverToc = new ChmTocNode(string.Empty, string.Empty);

        private readonly List<ChmTocNode> m_serverLevels = new List<ChmTocNode>();

        private readonly ChmTocNode m_databases = new ChmTocNode(string.Empty, string.Empty);

        internal DatabaseToc DatabaseToc => m_databaseToc;

        public ChmTocNode ServerToc => m_serverToc;

        /// <summary>
        /// The contents' entries: the server's, then each database's and source's, in the order they were added.
        /// </summary>
        private IEnumerable<ChmTocNode> Entries => m_serverToc.Childs.Values.Cast<ChmTocNode>().Concat(m_databases.Childs.Values.Cast<ChmTocNode>());

        /// <summary>
        /// Closes the type's tree: its root node, which takes the objects of the type added so far (a collection
        /// makes its root once its objects are documented); the next objects of the type start a new tree.
        /// </summary>
        public void MakeRoot(string name, string nameForKey, string file, ObjectType type)
        {
            var root = new ChmTocNode(name, nameForKey, string.Empty) { File = file };
            ChmTocNode elem = m_databaseToc.GetTocElem(type);
            foreach (ChmTocNode child in elem.Childs.Values.Cast<ChmTocNode>().ToList())
                root.AddChildNode(child);
            elem.AddChildNode(root);
            m_current.Remove(type);
        }

        /// <summary>
        /// Ends a documented database: the roots of its types' trees go below an entry of its own (its object
        /// index page), which the contents list; returns the entry.
        /// </summary>
        public ChmTocNode AddDatabase(string name, string file, DocOptions options, BaseDocDatabase database)
        {
            ChmTocNode entry = m_databaseToc.Dump(options, database);
            entry.Name = name;
            entry.NameForKey = name;
            entry.File = file;
            m_databases.AddChildNode(entry);
            return entry;
        }

        /// <summary>
        /// Adds the entry of a source that is not a database (its index page), after the entries added before it; the
        /// source's pages go below it. Returns the entry.
        /// </summary>
        public ChmTocNode AddSource(string name, string file)
        {
            return m_databases.AddChild(name, file);
        }

        /// <summary>
        /// Writes the contents' entries, the server's and then each database's and source's, as help contents items
        /// (writer) and Help 2 nodes (writerH2).
        /// </summary>
        public void AppendToFileHhc(TextWriter writer, TextWriter writerH2)
        {
            foreach (ChmTocNode node in Entries)
                node.AppendToFileHhc(writer, writerH2);
        }

        /// <summary>
        /// Writes the same entries as the HTML contents page's list items.
        /// </summary>
        public void AppendToFileHtml(TextWriter writer, DocOptions options)
        {
            foreach (ChmTocNode node in Entries)
                node.AppendToFileHtml(writer, options);
        }

        /// <summary>
        /// Adds an object below the node open for its type; returns the new node's key (to open it).
        /// </summary>
        public string AddObject(string name, string file, string fileGroup, string partitionScheme, string owner, ObjectType type, string tableRow = "")
        {
            return Current(type).AddChild(name, file, fileGroup, partitionScheme, owner, tableRow ?? string.Empty).Key;
        }

        /// <summary>
        /// Opens the child of the given key: the objects added next go below it.
        /// </summary>
        public void AddStartChild(ObjectType type, string key)
        {
            var child = Current(type).Childs[key] as ChmTocNode;
            if (child != null)
                m_current[type] = child;
        }

        /// <summary>
        /// Closes the node open for the type: the objects added next go below its parent.
        /// </summary>
        public void AddLastChild(ObjectType type)
        {
            ChmTocNode current = Current(type);
            if (current.HasParent)
                m_current[type] = current.Parent;
        }

        /// <summary>
        /// Adds an entry to the server's tree at the given level (1 below the root), below the last entry of the
        /// level above.
        /// </summary>
        public void Add2ServerToc(string name, string file, int level, string sortKey = null)
        {
            ChmTocNode parent = level <= 1 || m_serverLevels.Count < level - 1 ? m_serverToc : m_serverLevels[level - 2];
            ChmTocNode node = sortKey == null ? parent.AddChild(name, file) : parent.AddChild(name, file, sortKey);
            if (m_serverLevels.Count >= level)
                m_serverLevels.RemoveRange(level - 1, m_serverLevels.Count - level + 1);
            m_serverLevels.Add(node);
        }

        /// <summary>
        /// Ends the server's tree: the next entry of level 1 starts from the root again.
        /// </summary>
        public void CloseServerToc()
        {
            m_serverLevels.Clear();
        }

        private ChmTocNode Current(ObjectType type)
        {
            ChmTocNode node;
            if (!m_current.TryGetValue(type, out node))
            {
                node = m_databaseToc.GetTocElem(type);
                m_current[type] = node;
            }
            return node;
        }
    }
}
