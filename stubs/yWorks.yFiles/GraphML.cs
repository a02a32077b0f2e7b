// Stand-in for the yFiles graph library's GraphML reading and writing: the graph's nodes (with their layouts and tags' text),
// edges, labels and values registered on the graph are written as GraphML and read back; styles are not written (the
// library writes them through its own object serialisation, which the stand-in does not hold), so nodes read back have
// the graph's default (none). Also the compatibility setup the library's demo code offers for files of older versions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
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
                foreach (ILabel label in node.Labels)
                    element.Add(new XElement(Ns + "data", new XAttribute("key", "label"), label.Text));
                graphElement.Add(element);
            }
            int edgeId = 0;
            foreach (IEdge edge in graph.Edges)
            {
                var element = new XElement(Ns + "edge", new XAttribute("id", "e" + edgeId++),
                    new XAttribute("source", ids[edge.GetSourceNode()]), new XAttribute("target", ids[edge.GetTargetNode()]));
                foreach (ILabel label in edge.Labels)
                    element.Add(new XElement(Ns + "data", new XAttribute("key", "label"), label.Text));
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
                INode node = graph.CreateNode(new RectD(v[0], v[1], v[2], v[3]), null, null);
                foreach (XElement label in element.Elements(Ns + "data").Where(d => (string) d.Attribute("key") == "label"))
                    graph.AddLabel(node, label.Value, null, SizeD.Empty, null);
                nodes[(string) element.Attribute("id")] = node;
            }
            foreach (XElement element in graphElement.Elements(Ns + "edge"))
            {
                IEdge edge = graph.CreateEdge(nodes[(string) element.Attribute("source")], nodes[(string) element.Attribute("target")], null, null);
                foreach (XElement label in element.Elements(Ns + "data").Where(d => (string) d.Attribute("key") == "label"))
                    graph.AddLabel(edge, label.Value, null, SizeD.Empty, null);
            }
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
