/*
 * Output record for one link, holding its id, end node ids, end hotspot coordinates, path text and
 * properties; it is serialized as part of the diagram JSON.
 */
using System.Collections.Generic;

namespace SelsaRen.Plan.Interop.Diagram
{
    public class DiagramConnection
    {
        public int Id { get; set; }

        /// <summary>
        /// Null when the builder never visited the node at that end.
        /// </summary>
        public int? SourceNodeId { get; set; }
        public int? DestNodeId { get; set; }

        public double SourceX { get; set; }
        public double SourceY { get; set; }
        public double DestX { get; set; }
        public double DestY { get; set; }

        public string Path { get; set; }

        public List<DiagramProperty> Properties { get; set; }
        public double Thickness { get; set; }

        public DiagramConnection()
        {
            Properties = new List<DiagramProperty>();
        }
    }
}
