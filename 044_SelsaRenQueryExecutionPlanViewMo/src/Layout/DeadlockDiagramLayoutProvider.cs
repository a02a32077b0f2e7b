using SelsaRen.QueryExecutionPlan.Deadlocks.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Utils;
using DevExpress.Utils.Extensions;
using Microsoft.Glee.Splines;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Point = Microsoft.Glee.Splines.Point;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Layout
{
	/// <summary>
	/// Provides layout for nodes and their customize using rotation, flip, and stretching or flattening operations
	/// </summary>
	public class DeadlockDiagramLayoutProvider
	{
		#region Fields

		private const int DISTANCE_BETWEEN_NODES = 150;
		private const int ELLIPSE_H = 190;
		private const int ELLIPSE_W = 350;
		private const int SQUARE_H = 120;
		private const int SQUARE_W = 215;
		private static int X_OFFSET = 50;
		private static int Y_OFFSET = 100;
		private static int STREATCH_FLATTEN_SCALE = 100;
		private static int PADDING_FOR_PROCESS = 50;
        private static double CORRECTION_FACTOR_X = 1.5;

        #endregion

        #region Methods

        /// <summary>
        /// Runs graph layout engine on passed nodes within the nodesList
        /// </summary>
        /// <param name="nodesList">List of node models to layout on them</param>
        public static void LayoutNodes(ImpObservableCollection<NodeViewModel> nodesList)
		{
			// More than 4 nodes use GLEE; 4 or fewer use the fixed ring layout.
			if (nodesList.Count > 4)
			{
				LayoutLargeDiagram(nodesList);
			}
			else
			{
				LayoutSmallDiagram(nodesList);
			}

			// The Temp coordinates hold the base layout. RotateToAngle always starts from them, so
			// successive rotations don't accumulate.
			foreach (var node in nodesList)
			{
				node.TempX = node.X;
				node.TempY = node.Y;
			}
		}

		/// <summary>
		/// Layout nodes if there are more than 4 of them
		/// </summary>
		/// <param name="nodesList">Nodes that need to layouted</param>
		public static void LayoutLargeDiagram(ImpObservableCollection<NodeViewModel> nodesList)
		{
			var graph = new Microsoft.Glee.GleeGraph {MinNodeHeight = 100, MinNodeWidth = 100};

			var processNodeGleeShape = CurveFactory.CreateEllipse(100.0, 175.0, new Point(0, 0));
			var keyLockNodeGleeShape = CurveFactory.CreateEllipse(200.0, 100, new Point(0, 0));
			// The victim process, or the first node if there is none, always gets id "0". Only
			// nodes whose id is empty get ids 1, 2, … in list order, so the victim isn't added
			// twice.
			var victimNode = nodesList.FirstOrDefault(n => n.BaseStmt is Process process && process.IsVictim) ?? nodesList.First();
			victimNode.NodeDiagramId = "0";
			graph.AddNode(new Microsoft.Glee.Node("0", processNodeGleeShape));
			var index = 1;
			foreach (var node in nodesList)
			{
				if (string.IsNullOrEmpty(node.NodeDiagramId))
				{
					node.NodeDiagramId = index.ToString();
					index++;

					if (node.BaseStmt is Keylock keyLock)
					{
						var valuesOfKeylock = GetValuesOfKeylock(keyLock);
						// DiagramName is always added first, so this list is never empty. This
						// branch is skipped only when the result is null.
						if (valuesOfKeylock != null && valuesOfKeylock.Any())
						{
							var max = valuesOfKeylock.FirstOrDefault();
							//get string inside of list with maximum size
							if (valuesOfKeylock.Count > 1)
							{
								// Because the comparison is strict, ties keep the earlier string.
								max = valuesOfKeylock.Aggregate((s1, s2) => s1.Length > s2.Length ? s1 : s2);
							}

							var textWidth = GetTextWidth(max);
							if (textWidth > 0)
							{
								// The ellipse grows with the widest label line plus 50 px of
								// padding, so lock text fits inside the node.
								var ellipseKeylock = CurveFactory.CreateEllipse(200, textWidth + PADDING_FOR_PROCESS, new Point(0, 0));
								graph.AddNode(new Microsoft.Glee.Node(node.NodeDiagramId, ellipseKeylock));
							}
							else
							{
								graph.AddNode(new Microsoft.Glee.Node(node.NodeDiagramId, keyLockNodeGleeShape));
							}
						}
						else
						{
							graph.AddNode(new Microsoft.Glee.Node(node.NodeDiagramId, keyLockNodeGleeShape));
						}
					}
					else
					{
						graph.AddNode(new Microsoft.Glee.Node(node.NodeDiagramId, processNodeGleeShape));
					}
				}
			}

			foreach (var node in nodesList)
			{
				foreach (var conn in node.AttachedConnections)
				{
					// An edge is added from this node to each other end of its connections. Ends
					// that point back to the node itself are skipped.
					if (!string.Equals(conn.SourceConnector.ParentNode.NodeDiagramId, node.NodeDiagramId))
					{
						var activationEdge =
							new Microsoft.Glee.Edge(graph.FindNode(node.NodeDiagramId),
								graph.FindNode(conn.SourceConnector.ParentNode.NodeDiagramId));

						graph.AddEdge(activationEdge);
					}

					if (!string.Equals(conn.DestConnector.ParentNode.NodeDiagramId, node.NodeDiagramId))
					{
						var activationEdge =
							new Microsoft.Glee.Edge(graph.FindNode(node.NodeDiagramId),
								graph.FindNode(conn.DestConnector.ParentNode.NodeDiagramId));

						graph.AddEdge(activationEdge);
					}
				}
			}

			graph.OptimizeLabelPositions = true;

			graph.CalculateLayout();

			var nodes = graph.CollectAllNodes();

			var maxY = nodes.Max(n => n.Center.Y);
			var minX = nodes.Min(n => n.Center.Y);

			foreach (var node in nodes)
			{
				var diagramNode = nodesList.First(n => string.Equals(n.NodeDiagramId, node.Id));
				// GLEE's axes are swapped here: GLEE's Y becomes the canvas X (negated, so the
				// order is reversed, then shifted and scaled by 0.95) and GLEE's X becomes the
				// canvas Y. The result can be negative; OptimizeNodesCoordinates moves it back
				// into view.
				diagramNode.X = (-(node.Center.Y - node.Width / 2 - minX) + maxY - 700) * 0.95;
				diagramNode.Y = node.Center.X;
			}

			OptimizeNodesCoordinates(nodesList);
		}

		/// <summary>
		/// Optimizes coordinates after GLee layout
		/// </summary>
		/// <param name="nodesList">Node models list to iterate on them</param>
		private static void OptimizeNodesCoordinates(ImpObservableCollection<NodeViewModel> nodesList)
		{
			var minY = nodesList.Min(n => n.Y);
			var minX = nodesList.Min(n => n.X);
			foreach (var node in nodesList)
			{
				// The smallest X and Y both become 50, leaving a 50 px margin at the top-left.
				node.X = node.X - minX + 50;
				node.Y = node.Y - minY + 50;
			}
		}

		/// <summary>
		/// Positions node in grid position
		/// </summary>
		/// <param name="nodesList">Nodes that need to layouted</param>
		public static void LayoutSmallDiagram(ImpObservableCollection<NodeViewModel> nodesList)
		{
			var nodeId = 0;
			
			// Ids run from 0 to Count-1 in collection order.
			nodesList.ForEach(n => {
				n.NodeDiagramId = nodeId.ToString();
				nodeId++;
			});

			// steps starts at 2 because the first placed node already occupies position 1.
			int x = X_OFFSET, y = Y_OFFSET, length = nodesList.Count, steps = 2;

			var prevNode = nodesList.FirstOrDefault(n => n.BaseStmt is Process p && p.IsVictim) ??
			               nodesList.First();

			prevNode.X = x;
			prevNode.Y = y;

			// This walks the deadlock cycle: from a process to the keylock it waits on, then to
			// that lock's first owner. It makes at most Count-1 moves. The layout runs right along
			// an upper row until steps reaches length/2+1, turns there, then runs back left on a
			// lower row. With 4 nodes, the turn happens at step 3.
			for (var i = 0; i < nodesList.Count - 1; i++)
			{
				if (prevNode.BaseStmt is Process process)
				{
					var nextId = process.Id;

					prevNode = nodesList.Where(n => n.BaseStmt is Keylock).ToArray().FirstOrDefault(n =>
						((Keylock) n.BaseStmt).Waiters.Any(waiter =>
							string.Equals(waiter.Process.Id, nextId, StringComparison.OrdinalIgnoreCase)));

					if (steps == length / 2 + 1)
					{
						x += 500;
						y = Y_OFFSET + 35;
					}
					else
					{
						// For processes, the next lock is placed 500 px further right on the upper
						// row, or 365 px back left on the lower row.
						x += steps < (length / 2 + 1) ? 500 : -365;
						y = (steps < (length / 2 + 1) ? Y_OFFSET - 60 : Y_OFFSET + ELLIPSE_H - 60);
					}
				}
				else
				{
					var keyLockOwnerId = ((Keylock) prevNode.BaseStmt).Owners.FirstOrDefault()?.Process.Id;
					if (keyLockOwnerId == null)
					{
						// An ownerless lock keeps prevNode and steps unchanged, so that loop pass
						// is spent without placing a node.
						continue;
					}

					prevNode = nodesList.FirstOrDefault(n =>
						n.BaseStmt is Process && string.Equals(((Process) n.BaseStmt).Id, keyLockOwnerId,
							StringComparison.OrdinalIgnoreCase));

					if (steps == length / 2 + 1)
					{
						x += 365;
						y = Y_OFFSET;
					}
					else
					{
						// For locks, the next process moves 365 px right on the upper row or 500
						// px left on the lower row. These steps mirror the process steps so the
						// ring closes.
						x += steps < (length / 2 + 1) ? 365 : -500;
						y = (steps < (length / 2 + 1) ? Y_OFFSET - 95 : Y_OFFSET + 95);
					}
				}

				if (prevNode == null)
				{
					break;
				}

				var cp = new System.Drawing.Point(x, y);
				prevNode.X = cp.X;
				prevNode.Y = cp.Y;
				steps++;
			}
		}

		/// <summary>
		/// Rotates nodes to certain rotation degree
		/// </summary>
		/// <param name="impObservableCollection">List of nodes that need to perform rotation swith</param>
		/// <param name="rotationDegree">Certain rotation degree</param>
		public static void RotateToAngle(ImpObservableCollection<NodeViewModel> impObservableCollection, int rotationDegree)
		{
			double minX = 0;
			double maxTempLeftRoot = 0;
			// For 0 and 180 degrees, the mirror line comes from the rightmost TempX plus the
			// minimum TempX plus that node's width, as in FlipHorizontal. For 90 and 270 degrees,
			// only the largest TempX is used.
			if (rotationDegree == 0 || rotationDegree == 180)
			{
				var leftRootNode = impObservableCollection.Aggregate((node, nextNode) => node.TempX > nextNode.TempX ? node : nextNode);
				minX = impObservableCollection.Min(n => n.TempX);
				maxTempLeftRoot = leftRootNode.TempX + minX + leftRootNode.Size.Width;
			}
			else
			{
				maxTempLeftRoot = impObservableCollection.Max(n => n.TempX);
			}

			foreach (var node in impObservableCollection)
			{
				if (rotationDegree == 0)
				{
					node.X = node.TempX;
					node.Y = node.TempY;
				}
				//it needs correction because of rotated width to height ratio (width/height corrected by factor of 1.5)
				else if (rotationDegree == 90)
				{
					// TempX and TempY swap roles. The new X is stretched by 1.5, so TempY=100
					// becomes X=150.
					node.X = node.TempY * CORRECTION_FACTOR_X;
					node.Y = node.TempX;
				}
				//add minX so all are in visible area;cant be in place because of expand operation .. we need to calculate cumulative translation of this nodes
				else if (rotationDegree == 180)
				{
					node.X = maxTempLeftRoot - node.TempX - node.Size.Width;
					node.Y = node.TempY;
				}
				//it needs correction because of rotated width to height ratio(width/height corrected by factor of 1.5)
				else if (rotationDegree == 270)
				{
					node.X = node.TempY * CORRECTION_FACTOR_X;
					// Subtracting from the largest TempX makes the largest TempX land at Y=0.
					node.Y = maxTempLeftRoot - node.TempX;
				}
			}
		}

		/// <summary>
		/// Flips calculated layout in horizontal or vertical direction
		/// Mirroring operations
		/// </summary>
		/// <param name="impObservableCollection">List of nodes that need to perform flip on them</param>
		public static void FlipHorizontal(ImpObservableCollection<NodeViewModel> impObservableCollection)
		{
			var rightMostNode = impObservableCollection.Aggregate((node, nextNode) => node.X > nextNode.X ? node : nextNode);
			var minX = impObservableCollection.Min(n => n.X);

			//add minX so all are in visible area;cant be in place because of expand operation .. we need to calculate cumulative translation of this nodes
			var maxTemp = (rightMostNode.X + minX + rightMostNode.Size.Width);

			//swap 
			foreach (var node in impObservableCollection)
			{
				//we are applying this equation with maxX and width of node to move nodes in such a way that they are inside and rightmost node is on start of canvas(to not overlap)
				//also we should make calculation in this way because of 
				//X - S - this.X <= 0 | X - minX 
				node.X = maxTemp - node.X - node.Size.Width;
			}
		}

		/// <summary>
		/// Vertical flip
		/// </summary>
		/// <param name="impObservableCollection">Nodes to perform vertical flip on them</param>
		public static void FlipVertical(ImpObservableCollection<NodeViewModel> impObservableCollection)
		{
			var lowerNode = impObservableCollection.Aggregate((node, nextNode) => node.Y > nextNode.Y ? node : nextNode);
			// The lowest node ends at Y equal to its own height, and every node above it is
			// mirrored below it.
			var maxTemp = lowerNode.Y + lowerNode.Size.Height;
			foreach (var node in impObservableCollection)
			{
				node.Y = maxTemp - node.Y;
			}
		}

		/// <summary>
		/// Stretches or flattens the nodes
		/// </summary>
		/// <param name="impObservableCollection">List of nodes to perform streatch flatten operation</param>
		/// <param name="sOld"></param>
		/// <param name="sNew"></param>
		/// <param name="fOld"></param>
		/// <param name="fNew"></param>
		public static void StretchFlattenNodes(ImpObservableCollection<NodeViewModel> impObservableCollection, double sOld, double sNew, double fOld, double fNew)
		{
			// maxX and maxY are divisors below. If they are zero, the proportional terms are not
			// finite.
			double maxX = double.MinValue;
			double maxY = double.MinValue;
			var minY = impObservableCollection.Min(n => n.Y);
			var minX = impObservableCollection.Min(n => n.X);
			foreach (var node in impObservableCollection)
			{
				if (node.X > maxX)
				{
					maxX = node.X;
				}
				if (node.Y > maxY)
				{
					maxY = node.Y;
				}
			}

			foreach (var node in impObservableCollection)
			{
				// This removes the previous stretch before applying the new one, so repeated calls
				// don't compound. For example, X=200, maxX=400, sOld=1, sNew=2 gives newX = 200-50
				// = 150, then X = 150+100 = 250. The result is clamped at 0.
				double newX = Math.Max(0, node.X - STREATCH_FLATTEN_SCALE * sOld * (node.X / maxX));
				double newY = Math.Max(0, node.Y - STREATCH_FLATTEN_SCALE * fOld * (node.Y / maxY));

				// Nodes on the minimum edge keep their position, so the diagram stays anchored at
				// its top-left.
				if (node.X > minX)
				{
					node.X = newX + STREATCH_FLATTEN_SCALE * sNew * (node.X / maxX);
				}

				if (node.Y > minY)
				{
					node.Y = newY + STREATCH_FLATTEN_SCALE * fNew * (node.Y / maxY);
				}
			}
		}

		/// <summary>
		/// Retrieves keylock label on based on process properties
		/// </summary>
		/// <param name="keylock">Keylock model</param>
		/// <returns>List of value to setup the diagram</returns>
		private static List<string> GetValuesOfKeylock(Keylock keylock)
		{
			var keyLockText = new List<string>();
			keyLockText.Add(keylock.DiagramName);
			if (keylock.hobtid.HasValue)
			{
				keyLockText.Add($"HoBt ID: {keylock.hobtid}");
			}

			if (keylock.dbid.HasValue)
			{
				keyLockText.Add($"DB ID: {keylock.dbid}");
			}

			if (keylock.FileId.HasValue)
			{
				keyLockText.Add($"File ID: {keylock.FileId}");
			}

			if (keylock.PageId.HasValue)
			{
				keyLockText.Add($"Page ID: {keylock.PageId}");
			}

			if (keylock.associatedObjectId.HasValue)
			{
				keyLockText.Add($"Associated objid: {keylock.associatedObjectId}");
			}

			if (!string.IsNullOrEmpty(keylock.objectname))
			{
				keyLockText.Add("Object name: " + keylock.objectname);
			}

			if (!string.IsNullOrEmpty(keylock.indexname))
			{
				keyLockText.Add("Index name: " + keylock.indexname);
			}

			if (!string.IsNullOrEmpty(keylock.classId))
			{
				keyLockText.Add("Class ID: " + keylock.classId);
			}

			return keyLockText;
		}

		/// <summary>
		/// Gets text width
		/// </summary>
		/// <param name="text">Text to calculate the width on it</param>
		/// <returns>Text width</returns>
		private static double GetTextWidth(string text)
		{
			// Without a WPF main window (the monitor's deadlock route has no WPF application) the
			// text is measured through GDI+ in the same font and size.
			var mainWindow = Application.Current?.MainWindow;
			return mainWindow == null ? GetTextWidthWithoutWindow(text) : GetTextWidth(text, mainWindow);
		}

		private static double GetTextWidthWithoutWindow(string text)
		{
			using (var font = new System.Drawing.Font("Segoe UI", 12.0f, System.Drawing.GraphicsUnit.Pixel))
			using (var bitmap = new System.Drawing.Bitmap(1, 1))
			using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
			{
				return graphics.MeasureString(text, font).Width;
			}
		}

		private static double GetTextWidth(string text, Visual mainWindow)
		{
			// The DPI scale makes the measured width match the rendered width.
			var dpiInfo = VisualTreeHelper.GetDpi(mainWindow);
			var formattedTextElement = new FormattedText(text, CultureInfo.InvariantCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("SegoeUI"), 12.0, Brushes.Black, dpiInfo.PixelsPerDip)
			{
				Trimming = TextTrimming.None
			};

			return formattedTextElement.Width;
		}
        #endregion
    }
}
