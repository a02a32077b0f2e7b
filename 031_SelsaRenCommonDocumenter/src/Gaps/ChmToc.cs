using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// The table of contents of a documentation run (written from its callers): one tree per database object type,
    /// each grown below its root by adding objects to the node last opened for the type, and the server's tree,
    /// grown level by level.
    /// </summary>
    public class ChmToc
    {
        private readonly DatabaseToc m_databaseToc = new DatabaseToc();

        private readonly Dictionary<ObjectType, ChmTocNode> m_current = new Dictionary<ObjectType, ChmTocNode>();

        private readonly ChmTocNode m_serverToc = new ChmTocNode(string.Empty, string.Empty);

        private readonly List<ChmTocNode> m_serverLevels = new List<ChmTocNode>();

        internal DatabaseToc DatabaseToc => m_databaseToc;

        public ChmTocNode ServerToc => m_serverToc;

        /// <summary>
        /// Starts the type's tree: its root node, which objects of the type are added below.
        /// </summary>
        public void MakeRoot(string name, string nameForKey, string file, ObjectType type)
        {
            var root = new ChmTocNode(name, nameForKey, string.Empty) { File = file };
            m_databaseToc.GetTocElem(type).AddChildNode(root);
            m_current[type] = root;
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
