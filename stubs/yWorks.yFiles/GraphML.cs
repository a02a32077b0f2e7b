// Stand-in for the yFiles graph library's GraphML reading and writing: the graph's nodes (with their layouts), edges, labels
// and their styles, and values registered on the graph, are written as GraphML and read back. A style is written in binary
// where it serializes whole, else (where its type has a parameterless constructor) as its type and its fields written the
// same way (collections, handles and what cannot be written are left to what the type's constructor gives), read back by
// creating the type and setting them. Also the compatibility setup the library's demo code offers for files of older versions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using yWorks.Geometry;
using yWorks.Graph;

namespace yWorks.Graph
{
    public interface IMapper<TKey, TValue>
    {
        TValue this[TKey key] { get; set; }
    }

    public class DictionaryMapper<TKey, TValue> : IMapper<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> m_values = new Dictionary<TKey, TValue>();

        public TValue this[TKey key]
        {
            get => key != null && m_values.TryGetValue(key, out TValue value) ? value : default(TValue);
            set => m_values[key] = value;
        }
    }
}

namespace yWorks.GraphML
{
    public class MapperInputHandler<TKey, TValue>
    {
        internal MapperInputHandler(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IMapper<TKey, TValue> Value { get; } = new DictionaryMapper<TKey, TValue>();
    }

    public class GraphMLIOHandler
    {
        private static readonly XNamespace Ns = "http://graphml.graphdrawing.org/xmlns";
        private readonly List<MapperInputHandler<IGraph, string>> m_graphInputs = new List<MapperInputHandler<IGraph, string>>();

        public bool ClearGraphBeforeRead { get; set; } = true;

        public MapperInputHandler<TKey, TValue> AddRegistryInputMapper<TKey, TValue>(string name)
        {
            var handler = new MapperInputHandler<TKey, TValue>(name);
            if (handler is MapperInputHandler<IGraph, string> graphHandler)
                m_graphInputs.Add(graphHandler);
            return handler;
        }

        public void Write(IGraph graph, TextWriter writer)
        {
            var ids = new Dictionary<INode, string>();
            var root = new XElement(Ns + "graphml",
                new XElement(Ns + "key", new XAttribute("id", "layout"), new XAttribute("for", "node"), new XAttribute("attr.name", "layout")),
                new XElement(Ns + "key", new XAttribute("id", "label"), new XAttribute("for", "all"), new XAttribute("attr.name", "label")));
            var graphElement = new XElement(Ns + "graph", new XAttribute("edgedefault", "directed"));
            root.Add(graphElement);
            foreach (INode node in graph.Nodes)
            {
                string id = "n" + ids.Count;
                ids[node] = id;
                IRectangle r = node.Layout;
                var element = new XElement(Ns + "node", new XAttribute("id", id),
                    new XElement(Ns + "data", new XAttribute("key", "layout"),
                        string.Join(",", new[] { r.X, r.Y, r.Width, r.Height }.Select(v => v.ToString("R", CultureInfo.InvariantCulture)))));
                element.Add(WriteStyle(node.Style));
                foreach (ILabel label in node.Labels)
                    element.Add(new XElement(Ns + "data", new XAttribute("key", "label"), label.Text, WriteStyle(label.Style)));
                graphElement.Add(element);
            }
            int edgeId = 0;
            foreach (IEdge edge in graph.Edges)
            {
                var element = new XElement(Ns + "edge", new XAttribute("id", "e" + edgeId++),
                    new XAttribute("source", ids[edge.GetSourceNode()]), new XAttribute("target", ids[edge.GetTargetNode()]));
                element.Add(WriteStyle(edge.Style));
                foreach (ILabel label in edge.Labels)
                    element.Add(new XElement(Ns + "data", new XAttribute("key", "label"), label.Text, WriteStyle(label.Style)));
                graphElement.Add(element);
            }
            root.Save(writer);
        }

        public void Read(IGraph graph, string fileName)
        {
            using (var reader = new StreamReader(fileName))
                Read(graph, reader);
        }

        public void Read(IGraph graph, TextReader reader)
        {
            XElement root = XElement.Load(reader);
            XElement graphElement = root.Element(Ns + "graph") ?? throw new InvalidDataException("No graph element");
            if (ClearGraphBeforeRead)
                graph.Clear();
            foreach (MapperInputHandler<IGraph, string> input in m_graphInputs)
            {
                XElement data = graphElement.Elements(Ns + "data").FirstOrDefault(d => (string) d.Attribute("key") == input.Name);
                if (data != null)
                    input.Value[graph] = data.Value;
            }
            var nodes = new Dictionary<string, INode>();
            foreach (XElement element in graphElement.Elements(Ns + "node"))
            {
                string layout = element.Elements(Ns + "data").FirstOrDefault(d => (string) d.Attribute("key") == "layout")?.Value;
                double[] v = (layout ?? "0,0,30,30").Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                INode node = graph.CreateNode(new RectD(v[0], v[1], v[2], v[3]), ReadStyle(element) as Graph.Styles.INodeStyle, null);
                foreach (XElement label in element.Elements(Ns + "data").Where(d => (string) d.Attribute("key") == "label"))
                    graph.AddLabel(node, LabelText(label), ReadStyle(label) as Graph.Styles.ILabelStyle, SizeD.Empty, null);
                nodes[(string) element.Attribute("id")] = node;
            }
            foreach (XElement element in graphElement.Elements(Ns + "edge"))
            {
                IEdge edge = graph.CreateEdge(nodes[(string) element.Attribute("source")], nodes[(string) element.Attribute("target")],
                    ReadStyle(element) as Graph.Styles.IEdgeStyle, null);
                foreach (XElement label in element.Elements(Ns + "data").Where(d => (string) d.Attribute("key") == "label"))
                    graph.AddLabel(edge, LabelText(label), ReadStyle(label) as Graph.Styles.ILabelStyle, SizeD.Empty, null);
            }
        }

        private static string LabelText(XElement label) => string.Concat(label.Nodes().OfType<XText>().Select(t => t.Value));

        private static XElement WriteStyle(object style)
        {
            if (style == null)
                return null;
            XElement written = WriteObject(style, 0);
            return new XElement(Ns + "style", written.Attributes(), written.Nodes());
        }

        /// <summary>
        /// A value in binary where it serializes whole; else its type and its fields, each written the same way (two levels
        /// deep; collections and what cannot be written are left to the value the type's constructor gives).
        /// </summary>
        private static XElement WriteObject(object value, int depth)
        {
            Type type = value.GetType();
            XElement whole = type.IsSerializable ? WriteBinary(value) : null;
            if (whole != null || depth > 2 || typeof(System.Collections.IEnumerable).IsAssignableFrom(type) || type.IsArray
                || typeof(MarshalByRefObject).IsAssignableFrom(type) || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return whole;
            var element = new XElement("value", new XAttribute("type", type.AssemblyQualifiedName));
            for (Type declaring = type; declaring != null && declaring != typeof(object); declaring = declaring.BaseType)
                foreach (FieldInfo field in declaring.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object fieldValue = field.GetValue(value);
                    XElement written = fieldValue == null ? null : WriteObject(fieldValue, depth + 1);
                    if (written != null)
                        element.Add(new XElement(Ns + "field", new XAttribute("name", field.Name),
                            new XAttribute("declaringType", declaring.AssemblyQualifiedName), written.Attributes(), written.Nodes()));
                }
            return element;
        }

        private static object ReadObject(XElement element)
        {
            if ((string) element.Attribute("encoding") == "binary")
                using (var stream = new MemoryStream(Convert.FromBase64String(element.Value)))
                    return new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(stream);
            Type type = Type.GetType((string) element.Attribute("type"));
            if (type == null)
                return null;
            object value = Activator.CreateInstance(type, true);
            foreach (XElement fieldElement in element.Elements(Ns + "field"))
            {
                FieldInfo field = Type.GetType((string) fieldElement.Attribute("declaringType"))?.GetField((string) fieldElement.Attribute("name"),
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                field?.SetValue(value, ReadObject(fieldElement));
            }
            return value;
        }

        private static XElement WriteBinary(object value)
        {
            using (var stream = new MemoryStream())
            {
                try
                {
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, value);
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    return null;
                }
                return new XElement("value", new XAttribute("encoding", "binary"), Convert.ToBase64String(stream.ToArray()));
            }
        }

        private static object ReadStyle(XElement owner)
        {
            XElement element = owner.Element(Ns + "style");
            return element == null ? null : ReadObject(element);
        }
    }
}

namespace Demo.yFiles.IO.GraphML.Compat
{
    /// <summary>
    /// Sets a GraphML handler up to read files of older library versions; the stand-in's handler reads only its own format.
    /// </summary>
    public static class GraphMLCompatibility
    {
        public static void ConfigureGraphMLCompatibility(yWorks.GraphML.GraphMLIOHandler handler)
        {
        }
    }
}
