/*
 * Describes one link between diagram nodes: its end coordinates, thickness, optional ids of the
 * nodes at each end, and a property list that the constructor creates empty rather than null.
 */
using System.Collections.Generic;
using SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram;

namespace SelsaRen.QueryExecutionPlan.Interop.Diagram
{
	public class DiagramConnection
	{
		public DiagramConnection()
		{
			Properties = new List<DiagramProperty>();
		}
		
		public int Id { get; set; }
		public double SourceX { get; set; }
		public double SourceY { get; set; }
		public double DestX { get; set; }
		public double DestY { get; set; }
		public double Thickness { get; set; }

		public int? SourceNodeId { get; set; }
		public int? DestNodeId { get; set; }

		public List<DiagramProperty> Properties { get; set; }
	}
}
