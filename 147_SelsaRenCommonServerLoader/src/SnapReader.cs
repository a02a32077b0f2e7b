/*
 * Indexes a line-per-element XML snapshot file and serves single elements from it on demand. The
 * constructor scans the file once, recording each line's byte offset under a key of element name
 * and ParentId, and noting which names occur under each parent. GetElement turns a key and item
 * index into offsets, and getElementData seeks to them and reads the lines, which are then parsed
 * into XmlElement objects. Raw lines and parsed elements are both kept in MemoryCache.Default
 * under keys that include this instance's hash code, so repeated lookups skip the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
	public class SnapReader
    {
	    /// <summary>
	    /// ParentId to the set of element names seen under it; getElementData uses it to read every
	    /// sibling line in one pass.
	    /// </summary>
	    private readonly Dictionary<int, HashSet<string>> m_nodeChilds = new Dictionary<int, HashSet<string>>();
	    private readonly CacheItemPolicy m_policy = new CacheItemPolicy();
	    /// <summary>
	    /// Element name plus ParentId to the byte offsets of matching lines, in file order; list
	    /// position is item index minus one.
	    /// </summary>
	    private readonly Dictionary<NodeKey, List<long>> m_snap = new Dictionary<NodeKey, List<long>>();
		private readonly string m_cacheRegion;
	    private readonly string m_fileName;   

	    public SnapReader(string fileName)
	    {
		    m_fileName = fileName;
		    m_cacheRegion = "SLSNAP" + fileName.GetHashCode().ToString();
            readStruct();
	    }

	    public XmlElement GetElement(string name, int parentId, IXmlSerializable obj)
	    {
		    return GetElement(name, parentId, obj.XmlItemIndex);
	    }

	    /// <summary>
	    /// The element of the given 1-based index among those with this name and parent; index 0
	    /// gives the only one, or all of them under a synthetic root.
	    /// </summary>
	    public XmlElement GetElement(string name, int parentId, int itemIndex)
	    {
		    var key = new NodeKey(name, parentId);
		    if (!m_snap.ContainsKey(key))
			    return null;

		    var cache = MemoryCache.Default;
		    // Parsed elements are cached per reader instance, name, parent and index, so index 0
		    // and index 1 are separate entries even when they return the same line.
		    var dataKey = $"{GetHashCode()}={name}_{parentId}_{itemIndex}";
		    if (cache.Contains(dataKey))
				    return cache.Get(dataKey) as XmlElement;

		    var offsets = m_snap[key];
		    if (offsets.Count == 0)
			    return null;
		    // Index 0 with several matches wraps every line in a synthetic root element; callers
		    // detect it by the name root and walk its children.
		    if (offsets.Count > 1 && itemIndex == 0)
		    {
			    var roots = new StringBuilder();
                roots.AppendLine("<root>");
				foreach (var offset in offsets)
					roots.AppendLine(getElementData(key, offset));
				roots.AppendLine("</root>");
				var rootDoc = new XmlDocument();
                rootDoc.LoadXml(roots.ToString());
				cache.Add(dataKey, rootDoc.DocumentElement, m_policy);
				return rootDoc.DocumentElement;
			}

			// Index 0 with one match and index 1 both map to offsets[0]; index 3 maps to
			// offsets[2], and an index past the count throws.
			var i = Math.Max(0, itemIndex - 1);
		    var data = getElementData(key, offsets[i]);
			var doc = new XmlDocument();
		    doc.LoadXml(data);
		    cache.Add(dataKey, doc.DocumentElement, m_policy);
		    return doc.DocumentElement;
	    }

	    /// <summary>
	    /// Gives the byte offset of the next character the reader will return: the stream position,
	    /// minus the characters buffered, plus those already consumed. With the stream at 8192,
	    /// charLen 4096 and charPos 100, the result is 4196. It equals a byte offset only when each
	    /// buffered character took one byte.
	    /// </summary>
	    public long GetReaderPos(StreamReader textReader)
        {
            var bindingFlags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly;
            // .NET Framework names the fields charPos, charLen and stream; Mono names them with a leading underscore.
            Func<string, object> field = name => (textReader.GetType().GetField(name, bindingFlags) ?? textReader.GetType().GetField("_" + name, bindingFlags)).GetValue(textReader);
            var charPos = (int)field("charPos");
            var charLen = (int)field("charLen");
            return ((Stream)field("stream")).Position - charLen + charPos;
        }
        private string getElementData(NodeKey key, long pos)
	    {
		    var cache = MemoryCache.Default;
		    var data = $"{GetHashCode()}={pos}{m_cacheRegion}";
		    if (cache.Contains(data))
			    return cache.Get(data) as string;

			var allPos = new List<Tuple<long, string>>();
		    // On a miss, every line under the same parent is read, not just the requested one, so
		    // later sibling lookups hit the cache. Sorting by offset keeps the seeks moving
		    // forward through the file.
		    foreach (var child in m_nodeChilds[key.ParentId].ToList())
			    foreach (var offset in m_snap[new NodeKey(child, key.ParentId)])
					allPos.Add(new Tuple<long, string>(offset, child));
			allPos.Sort((el1, el2) => el1.Item1.CompareTo(el2.Item1));

		    using (var fs = new FileStream(m_fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
		    using (var reader = new StreamReader(fs))
			    foreach (var item in allPos)
			    {
				    fs.Seek(item.Item1, SeekOrigin.Begin);
				    // Dropping the buffered text after each seek stops ReadLine from returning
				    // characters read before the jump.
				    reader.DiscardBufferedData();
					
					var local = reader.ReadLine().Trim();
					var offsetData = $"{GetHashCode()}={item.Item1}{m_cacheRegion}";
					cache.Add(offsetData, local, m_policy);
			    }

				return cache.Get(data) as string;

		}

        private void readStruct()
        {
            using (var fs = new FileStream(m_fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var bufStream = new BufferedStream(fs, 5242880))
            using (var reader = new StreamReader(bufStream))
            {
                // The first two lines are skipped without indexing. Every later line other than
                // the closing SnapRoot tag must yield a name and a ParentId, or int.Parse throws.
                reader.ReadLine();
                reader.ReadLine();
                while (!reader.EndOfStream)
                {
                    // The offset is taken before ReadLine consumes the line, so it points at the
                    // line's start.
                    var filePos = GetReaderPos(reader);
	                var line = reader.ReadLine().Trim();
                    if (line.StartsWith("</SnapRoot>"))
                        continue;
                    // For <ObjItem UniqId="7" ParentId="4" Value="x"/> the parts are ObjItem,
                    // UniqId="7", ParentId="4", and so on; the third part gives pid 4, so ParentId
                    // must be the second attribute.
                    var parts = line.Split(new[] { " ", "<", ">" }, StringSplitOptions.RemoveEmptyEntries);
                    var name = parts[0];
					var pid =  int.Parse(parts[2].Split('=')[1].Replace("\"", ""));
	                
                    var key = new NodeKey(name, pid);
	                if (!m_snap.ContainsKey(key))
		                m_snap.Add(key, new List<long>());
                    m_snap[key].Add(filePos);
                    if (!m_nodeChilds.ContainsKey(pid))
                        m_nodeChilds.Add(pid, new HashSet<string>());
                    m_nodeChilds[pid].Add(name);                    
                }
            }
        }

        /// <summary>
        /// Name and ParentId compared by value so the pair works as a dictionary key; the hash XORs
        /// the two.
        /// </summary>
        private class NodeKey : IEquatable<NodeKey>
        {
            public NodeKey(string name, int parentId)
            {
                Name = name;
                ParentId = parentId;
            }

            public string Name { get; }
            public int ParentId { get; }

            public bool Equals(NodeKey obj)
            {
                return obj != null && obj.ParentId == ParentId && obj.Name == Name;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as NodeKey);
            }

            public override int GetHashCode()
            {
                return ParentId ^ Name.GetHashCode();
            }
        }

    }
}
