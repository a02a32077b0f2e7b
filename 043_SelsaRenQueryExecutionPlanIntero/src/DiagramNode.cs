/*
 * Holds one diagram node's icon, text, bounding box, optional cost and properties, plus integer
 * lists for input and output connections; the constructor creates all three lists empty, so
 * callers can add to them without null checks.
 */
using System.Collections.Generic;
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;

namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
	public class DiagramNode
	{
		public DiagramNode()
		{
			Properties = new List<DiagramProperty>();
			InputConnections = new List<int>();
			OutputConnectionIds = new List<int>();
		}
		
		public string Icon { get; set; }

		public string Name { get; set; }
		public string Description { get; set; }

		public int Id { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }

		/// <summary>
		/// Nullable, so a node may have no cost value at all.
		/// </summary>
		public double? Cost { get; set; }

		public List<DiagramProperty> Properties { get; set; }

		public List<int> InputConnections { get; set; }
		public List<int> OutputConnectionIds { get; set; }
	}
}
