// Used by the explorer's controller and the PDF/Word export executor: the export of the dependency list
// of the objects shown. XML is written here: one element per object shown with the objects it references (the edges from
// it). PDF and Word documents need a document library that is not in the build (the documenter's Word/PDF writer is a paid
// library left out), so those exports refuse.
using System;
using System.Linq;
using System.Xml;
using DependencyExplorer.View.Styles.NodeStyle;
using SelsaRen.Common.UI.Controls;
using yWorks.Controls;
using yWorks.Graph;

namespace SelsaRen.Common.DependencyExplorer.Export
{
    public class DependencyListExport
    {
        public DependencyListExport(string exportType)
        {
            ExportType = exportType;
        }

        public string ExportType { get; }

        public void ExportToXml(string fileName, GraphControl control)
        {
            IGraph graph = control.Graph;
            var settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartElement("Dependencies");
                foreach (INode node in graph.Nodes)
                {
                    writer.WriteStartElement("Object");
                    WriteObject(writer, node);
                    foreach (IEdge edge in graph.EdgesAt(node).Where(e => e.GetSourceNode() == node))
                    {
                        writer.WriteStartElement("References");
                        WriteObject(writer, edge.GetTargetNode());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        private static void WriteObject(XmlWriter writer, INode node)
        {
            var model = (node.Style as NodeStyle)?.Object;
            if (model == null)
                return;
            writer.WriteAttributeString("Server", model.ServerName ?? string.Empty);
            writer.WriteAttributeString("Database", model.DatabaseName ?? string.Empty);
            writer.WriteAttributeString("Schema", model.SchemaName ?? string.Empty);
            writer.WriteAttributeString("Name", model.ObjectName ?? string.Empty);
            writer.WriteAttributeString("Type", model.ObjectClassName ?? string.Empty);
        }

        public void ExportPdfDocx(string fileName, GraphControl control, string graphImageLocation, IProgressUpdate progressUpdate)
        {
            throw new NotSupportedException(ExportType + " export needs a document library that is not in the build");
        }
    }
}
