/*
 * Output record for one positioned node; its connection lists hold ids of DiagramConnection
 * objects taken from the same id sequence.
 */
using System.Collections.Generic;

namespace SelsaRen.Plan.Interop.Diagram
{
    public class DiagramNode
    {
        public int Id { get; set; }
        public List<DiagramProperty> Properties { get; set; }
        public List<int> InputConnections { get; set; }
        public List<int> OutputConnectionIds { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Null unless the node's statement is a query plan item.
        /// </summary>
        public double? Cost { get; set; }

        /// <summary>
        /// The lists start empty so the builder can append ids without null checks.
        /// </summary>
        public DiagramNode()
        {
            Properties = new List<DiagramProperty>();
            InputConnections = new List<int>();
            OutputConnectionIds = new List<int>();
        }
    }
}
