/*
 * Builds and renders a table-of-contents tree for generated help documentation. Each node keeps
 * its children in a SortedList keyed by a computed Key or by a caller's sort key, so the order
 * children are enumerated and written in follows those keys. Children enter through AddChild or
 * AddChildNode, which set Parent and a per-parent insertion index that Key embeds. The Check
 * methods prune the tree in place by file group, owner or partition scheme, and the Fill methods
 * collect the distinct values of those fields. The AppendToFile methods walk the tree and write an
 * HTML Help contents file, a parallel HelpTOCNode XML stream, or an expandable HTML tree.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using SelsaRen.Common.Logging.Extensions.General;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Documenter.Classes.Options;


namespace SelsaRen.Common.Documenter.Classes
{
	public class ChmTocNode : ICloneable
	{
		/// <summary>
		/// Next insertion index handed to a child. It is only ever incremented, so a removed
		/// child's index is never reused and a later sibling always gets a higher number.
		/// </summary>
		private int m_childIndex;
		private readonly string m_fileGroup = string.Empty;
		private readonly string m_owner = string.Empty;
		private readonly string m_partitionScheme = string.Empty;
		/// <summary>
		/// Index this node received from its current parent when it was added. It forms the
		/// five-digit prefix of Key, so siblings keyed by Key sort mainly in insertion order.
		/// </summary>
		private int m_parentIndex;
		/// <summary>
		/// Children keyed by string. Values enumerate in key order, and every traversal below uses
		/// that order.
		/// </summary>
		private readonly SortedList m_childNodes = new SortedList();
		private string m_file = string.Empty;
		private string m_name = string.Empty;
		/// <summary>
		/// Text used in Key in place of Name; when it is empty, Key falls back to Name.
		/// </summary>
		private string m_nameForKey = string.Empty;
		private string m_tableRow = string.Empty;

		/// <summary>
		/// Returns the live list, so entries added or removed through it skip AddChildNode and get
		/// no Parent or index.
		/// </summary>
		public SortedList Childs
		{
			get { return m_childNodes; }
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}
		public string NameForKey
		{
			get
			{
				return m_nameForKey;
			}
			set
			{
				m_nameForKey = value;
			}
		}
		public string Row
		{
			get
			{
				return m_tableRow;
			}
			set
			{
				m_tableRow = value;
			}
		}

		/// <summary>
		/// NameForKey starts equal to name, so Key follows the display name until NameForKey is
		/// set.
		/// </summary>
		public ChmTocNode(string name, string owner, string file,
			string fileGroup, string partitionScheme, string tableRow)
		{
			m_name = name;
			m_nameForKey = name;
			m_owner = owner;
			m_file = file;
			m_fileGroup = fileGroup;
			m_tableRow = tableRow;
			m_partitionScheme = partitionScheme;
			Parent = null;
			m_childNodes = new SortedList();
			m_nameForKey = name;
		}

		/// <summary>
		/// Lets Key sort by nameForKey while Name is what gets displayed; the file and grouping
		/// fields start empty.
		/// </summary>
		public ChmTocNode(string name, string nameForKey, string owner)
		{
			m_name = name;
			m_nameForKey = nameForKey;
			m_owner = owner;
			Parent = null;
			m_childNodes = new SortedList();
			m_file = string.Empty;
			m_fileGroup = string.Empty;
			m_tableRow = string.Empty;
			m_partitionScheme = string.Empty;
		}

		public ChmTocNode(string name, string owner = "")
		{
			m_name = name;
			m_nameForKey = name;
			m_owner = owner;
			Parent = null;
			m_childNodes = new SortedList();
			m_file = string.Empty;
			m_fileGroup = string.Empty;
			m_tableRow = string.Empty;
			m_partitionScheme = string.Empty;
		}

		public string File
		{
			get
			{
				return m_file;
			}
			set
			{
				// Backslashes become hyphens, so dbo\Orders.htm is stored as dbo-Orders.htm. The
				// constructors store file directly, without this replacement.
				m_file = value.Replace("\\", "-");
			}
		}
		public bool HasChilds
		{
			get
			{
				return m_childNodes.Count != 0;
			}
		}
		public bool HasParent
		{
			get
			{
				return Parent != null;
			}
		}

		/// <summary>
		/// Recomputed on every read: the parent index as five digits, then NameForKey (or Name if
		/// that is empty), then the file, then the parent's whole Key, so the chain reaches the
		/// root. Example: index 3, name Orders and file t.htm under a parentless node whose Key is
		/// 00000 gives 00003Orderst.htm00000.
		/// </summary>
		public string Key
		{
			get
			{
                            String key;
                            // Somehow when 000 used as prefix to keys it cannot sort it correctly, using the 16 chars to achieve correct sort
                            if (Name.ToLower(Thread.CurrentThread.CurrentCulture) == "table statistics")
                            {
							    // This branch is chosen by a case-insensitive match on the display
							    // name, not on NameForKey, and it puts the name before the index.
							    key = string.Format(CultureInfo.CurrentCulture, "[[[[[[[[[[[[[[[[{1}{0:D5}{2}",
                                    m_parentIndex,
                                    (m_nameForKey.Length == 0) ? Name : m_nameForKey,
                                    m_file);
                            }
                            else
                            {
                                key = string.Format(CultureInfo.CurrentCulture, "{0:D5}{1}{2}",
									m_parentIndex, (m_nameForKey.Length == 0) ? Name : m_nameForKey,
									m_file);
                            }

							// Appending the parent's Key makes the keys of same-named nodes differ
							// between parents. It also means any change to an ancestor's name,
							// file or index changes this Key.
							if (HasParent)
							{
								key += Parent.Key;

							}
							return key;
                        }
		}
		public ChmTocNode Parent { get; private set; }
	    /// <summary>
	    /// Filled only by the seven-argument AddChild. AddChildNode keys by its sortKey argument,
	    /// not by this property.
	    /// </summary>
	    public string SortKey { get; set; }

		#region ICloneable Members

		/// <summary>
		/// Deep copy of this subtree with no Parent. Each child is cloned and re-added through
		/// AddChildNode, so in the copy the children are keyed by Key and get indices 0, 1, 2 in
		/// the source's sorted order.
		/// </summary>
		public object Clone()
		{
			var node =
				new ChmTocNode(Name, m_owner, m_file, m_fileGroup, m_partitionScheme, Row);
			node.NameForKey = NameForKey;
			if (HasChilds)
			{
				foreach (ChmTocNode child in m_childNodes.Values)
				{
					node.AddChildNode((ChmTocNode)child.Clone());
				}
			}
			return node;
		}

		#endregion

		/// <summary>
		/// Shortcut that passes an empty file group, partition scheme, owner and row.
		/// </summary>
		public ChmTocNode AddChild(string name, string file)
		{
			return AddChild(name, file, string.Empty, string.Empty, string.Empty, string.Empty);
		}

		/// <summary>
		/// Same shortcut, but the new child is keyed by sortKey when that is not empty.
		/// </summary>
		public ChmTocNode AddChild(string name, string file, string sortKey)
		{
			return AddChild(name, file, string.Empty, string.Empty, string.Empty, string.Empty, sortKey);
		}

		/// <summary>
		/// The argument order differs from the constructor's, which takes owner before file; the
		/// call below maps each argument by position.
		/// </summary>
		public ChmTocNode AddChild(string name,
			string file,
			string fileGroup,
			string partitionScheme,
			string objectOwner,
			string tableRow)
		{
			var node = new ChmTocNode(name,
				objectOwner, file,
				fileGroup, partitionScheme, tableRow);
			AddChildNode(node);
			return node;
		}

        /// <summary>
        /// A non-empty sortKey replaces Key as the list key, so the caller controls sibling order.
        /// A sortKey already used by a sibling makes SortedList.Add throw.
        /// </summary>
        public ChmTocNode AddChild(string name,
            string file,
            string fileGroup,
            string partitionScheme,
            string objectOwner,
            string tableRow, string sortKey)
        {
            var node = new ChmTocNode(name,
                objectOwner, file,
                fileGroup, partitionScheme, tableRow) { SortKey = sortKey };
            AddChildNode(node, sortKey);
            return node;
        }

		/// <summary>
		/// Reparents node under this one and stores it under its Key. A duplicate Key makes
		/// SortedList.Add throw ArgumentException.
		/// </summary>
		public void AddChildNode(ChmTocNode node)
		{
			if (node.HasParent)
			{
				// Runs before Parent and the index change, because Key is derived from both and
				// must match the key computed while the node was still in its old parent.
				node.Parent.m_childNodes.Remove(node.Key);
			}
			node.Parent = this;
			// Post-increment: the first child gets 0, the second 1, and so on.
			node.m_parentIndex = m_childIndex++;
			m_childNodes.Add(node.Key, node);
		}

        public void AddChildNode(ChmTocNode node, string sortKey)
        {
            if (node.HasParent)
            {
                node.Parent.m_childNodes.Remove(node.Key);
            }
            node.Parent = this;
            node.m_parentIndex = m_childIndex++;
		    // An empty sortKey falls back to Key, as in the single-argument overload.
		    if (sortKey.Length != 0)
            {
                m_childNodes.Add(sortKey, node);
            }
		    else
		    {
		        m_childNodes.Add(node.Key, node);
            }
        }


		/// <summary>
		/// Writes this node as an HTML Help sitemap entry to writer and as a HelpTOCNode element to
		/// writerH2, then recurses into the children in key order. The writerH2 element stays open
		/// during the recursion so children nest inside it, while the .hhc output wraps the
		/// children in its own UL.
		/// </summary>
		public void AppendToFileHhc(System.IO.TextWriter writer, System.IO.TextWriter writerH2)
		{
			writer.WriteLine("<LI><OBJECT type=\"text/sitemap\">\n<param name=\"Name\" value=\"" +
				DocCommon.HtmlEncode(Name) + "\">\n<param name=\"Local\" value=\"" + m_file + "\">\n</OBJECT></LI>");

			string xmlEncodedName = StrUtils.XmlEncode(Name);
			string strH2Name = string.Empty;
			// Drops control characters from the XML-encoded name before it is used as the Title
			// attribute.
			for (var i = 0; i < xmlEncodedName.Length; i++)
			{
				if (!char.IsControl(xmlEncodedName[i]))
				{
					strH2Name += xmlEncodedName[i];
				}
			}
			writerH2.WriteLine("<HelpTOCNode Url=\"" + m_file + "\" Title=\"" + strH2Name + "\" >");

			if (HasChilds && (m_childNodes.Count > 0))
			{
				writer.WriteLine("<UL>");
				foreach (ChmTocNode child in m_childNodes.Values)
				{
					var c = child;
					c.AppendToFileHhc(writer, writerH2);
				}
				writer.WriteLine("</UL>");
			}
			writerH2.WriteLine("</HelpTOCNode>");
		}

		public void AppendToFileHtml(System.IO.TextWriter writer, DocOptions options)
		{
			// Element id built from the encoded Key, with path-like and separator characters
			// replaced by underscores. It is the suffix of the img and ul ids and the argument to
			// expand, so a node's image and its list share it.
			string done = DocCommon.HtmlEncode(Key);

			done = done.Replace('\\', '_');
			done = done.Replace('.', '_');
			done = done.Replace('.', '_');
			done = done.Replace(';', '_');
			done = done.Replace('#', '_');

			// A node with children gets a plus image and a hidden UL holding its children. The
			// early return keeps the leaf line below from also being written.
			if (HasChilds && (m_childNodes.Count > 0))
			{
				writer.WriteLine("<LI><img class='colExpToc' src='" + HtmlHelper.GetImageDir(options) + "/tree_plus.gif' id='img" + done +
					"' onclick=\"expand('" + done + "')\"><a href=\"" + m_file + "\" target=\"frmView\">" +
					DocCommon.HtmlEncode(Name) + "</a></LI>");

				writer.WriteLine("<UL id=\"ul" + done + "\"class=\"Hidden\">");

				foreach (ChmTocNode t in m_childNodes.Values)
				{
					var c = t;
					c.AppendToFileHtml(writer, options);
				}
				writer.WriteLine("</UL>");
				return;
			}

			writer.WriteLine("<LI><img class='colExpToc' src='" + HtmlHelper.GetImageDir(options) + "/tree_leaf.gif'><a href=\"" +
				m_file + "\" target=\"frmView\">" +
				DocCommon.HtmlEncode(Name) + "</a></LI>");
		}


		/// <summary>
		/// Prunes the subtree in place to nodes in the given file group and reports whether this
		/// node stays. A leaf stays only if its own group matches; a node with children stays if
		/// any child survives or its own group matches. Example: a parent with an empty group and
		/// children PRIMARY and FG2, checked against PRIMARY, loses FG2 and returns true.
		/// </summary>
		public bool CheckFileGroup(string fileGroup)
		{
			if (HasChilds)
			{
				for (var i = 0; i < m_childNodes.Count; i++)
				{
                    var child = m_childNodes.GetByIndex(i) as ChmTocNode;
					if (!child.CheckFileGroup(fileGroup))
					{
						m_childNodes.RemoveAt(i);
						// Steps back after RemoveAt because the next child has shifted into
						// position i.
						i--;
					}
					if (m_childNodes.Count <= i)
					{
						break;
					}
				}
				if ((m_childNodes.Count == 0) && (m_fileGroup != fileGroup))
				{
					return false;
				}
				return true;
			}
			if (m_fileGroup != fileGroup)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same pruning as CheckFileGroup, matched on owner instead.
		/// </summary>
		public bool CheckOwner(string owner)
		{
			if (HasChilds)
			{
				for (var i = 0; i < m_childNodes.Count; i++)
				{
                    var child = m_childNodes.GetByIndex(i) as ChmTocNode;
					if (!child.CheckOwner(owner))
					{
						m_childNodes.RemoveAt(i);
						i--;
					}
					if (m_childNodes.Count <= i)
					{
						break;
					}
				}
				if ((m_childNodes.Count == 0) && (m_owner != owner))
				{
					return false;
				}
				return true;
			}
			if (m_owner != owner)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same pruning again, matched on partition scheme.
		/// </summary>
		public bool CheckPartitionScheme(string partitionSchema)
		{
			if (HasChilds)
			{
				for (var i = 0; i < m_childNodes.Count; i++)
				{
                    var child = m_childNodes.GetByIndex(i) as ChmTocNode;
					if (!child.CheckPartitionScheme(partitionSchema))
					{
						m_childNodes.RemoveAt(i);
						i--;
					}
					if (m_childNodes.Count <= i)
					{
						break;
					}
				}
				if ((m_childNodes.Count == 0) && (m_partitionScheme != partitionSchema))
				{
					return false;
				}
                return true;
			}
			if (m_partitionScheme != partitionSchema)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Walks depth-first, parent before children, adding each distinct non-empty file group
		/// mapped to the running index plus the group; the first node carrying a group wins.
		/// Returns the next free index so calls can be chained.
		/// </summary>
		public int FillFileGroups(SortedList fileGroupsCollection, int index)
		{
			if ((m_fileGroup != null) && (m_fileGroup.Length != 0) && !fileGroupsCollection.ContainsKey(m_fileGroup))
			{
				// Index 3 with group PRIMARY gives 03PRIMARY; from 100 on, the prefix grows to
				// three digits.
				string key = string.Format(CultureInfo.InvariantCulture, "{0:D2}{1}", index++, m_fileGroup);
				fileGroupsCollection.Add(m_fileGroup, key);
			}
			if (HasChilds)
			{
				foreach (ChmTocNode child in m_childNodes.Values)
				{
					index = child.FillFileGroups(fileGroupsCollection, index);
				}
			}
			return index;
		}

		/// <summary>
		/// Same collection pattern as FillFileGroups, applied to owners.
		/// </summary>
		public int FillOwners(SortedList ownersCollection, int index)
		{
			if ((m_owner.Length != 0) && !ownersCollection.ContainsKey(m_owner))
			{
				var key = string.Format(CultureInfo.InvariantCulture, "{0:D2}{1}", index++, m_owner);
				ownersCollection.Add(m_owner, key);
			}
			if (HasChilds)
			{
				foreach (ChmTocNode child in m_childNodes.Values)
				{
					index = child.FillOwners(ownersCollection, index);
				}
			}
			return index;
		}

		/// <summary>
		/// Same collection pattern, applied to partition schemes.
		/// </summary>
		public int FillPartitionSchemes(SortedList partitionSchemaCollection, int index)
		{
			if ((m_partitionScheme != null) && (m_partitionScheme.Length != 0) &&
				!partitionSchemaCollection.ContainsKey(m_partitionScheme))
			{
				var key = string.Format(CultureInfo.InvariantCulture, "{0:D2}{1}", index++, m_partitionScheme);
				partitionSchemaCollection.Add(m_partitionScheme, key);
			}
			if (HasChilds)
			{
				foreach (ChmTocNode child in m_childNodes.Values)
				{
					index = child.FillPartitionSchemes(partitionSchemaCollection, index);
				}
			}
			return index;
		}
	}
}
