using System;
using System.Diagnostics.CodeAnalysis;
using yWorks.Annotations;
using yWorks.Geometry;
using yWorks.Graph;
using yWorks.Graph.Styles;


namespace DependencyExplorer.View.Styles
{
    /// <summary>
    /// Crops a line path at the intersection with the defined source and target node shape.
    /// </summary>
    /// <seealso cref="IEdgePathCropper"/>
    internal class EdgeIntersectionCalculator : IEdgePathCropper
    {
        /// <summary>
        /// Gets or sets whether the cropping should wrap a non-rectangular port geometry if available.
        /// </summary>
        public bool CropAtPort { get; set; }

        /// <summary>
        /// Gets or sets an additional fixed crop length that is added to all arrow heads.
        /// </summary>
        public double ExtraCropLength { get; set; }

        #region IEdgePathCropper Members

        /// <summary>
        /// Crops the edge path at the source or target node and returns the cropped path.
        /// </summary>
        /// <param name="edge">The edge, of which the edge path will be cropped.</param>
        /// <param name="arrow">The arrow that will be used for the source/target,
        /// may be <see langword="null"/>.</param>
        /// <param name="atSource"><see langword="true"/> if the path shall be cropped at the source.
        ///                        <see langword="false"/> if it shall be cropped at the target.</param>
        /// <param name="edgePath">The edge path to crop.</param>
        /// <returns>The cropped edge path, or <see langword="null"/> if the path could not be processed.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification = "Non-abstract public methods are sealed to ensure that invariants cannot be violated by overriding methods.")]
        public GeneralPath CropEdgePath([NotNull] IEdge edge,
                                        bool atSource, [CanBeNull] IArrow arrow,
                                        [NotNull] GeneralPath edgePath)
        {
            // When CropAtPort is set, the node shape is ignored and only the port geometry decides
            // where the path ends; without a port geometry this falls back to a plain arrow-length
            // crop.
            if (CropAtPort)
            {
                CropEdgePathAtPortGeometry(edge, ref edgePath, atSource, arrow);
            } else
            {
                // Both branches follow the same pattern: walk from the attached end until the
                // first point outside the node, replace the part inside with the boundary point,
                // then cut off room for the arrow.
                if (atSource)
                {
                    var sourceNode = edge.SourcePort.Owner as INode;
                    if (sourceNode != null)
                    {
                        // A null geometry is allowed; Inside and GetIntersection then fall back to
                        // the node's layout rectangle.
                        var sourceShapeGeometry = sourceNode.Lookup(typeof (IShapeGeometry)) as IShapeGeometry;
                        GeneralPath.PathCursor pathCursor = edgePath.CreateCursor();
                        // Six slots because a path cursor can report up to three coordinate pairs
                        // for curve segments; only the first pair is read here, so curves are
                        // treated by their first control point.
                        var flattenedPoints = new double[6];
                        // An empty path has nothing to crop and yields null, unlike the void
                        // overload, which leaves the path untouched.
                        if (!pathCursor.MoveNext())
                        {
                            return null;
                        }
                        PathType pathType = pathCursor.GetCurrentEndPoint(flattenedPoints);
                        if (pathType != PathType.MoveTo)
                        {
                            // should not happen for a GeneralPath
                            return null;
                        }
                        double prevx = flattenedPoints[0];
                        double prevy = flattenedPoints[1];
                        //Check, if the first point is inside the source node
                        if (!Inside(new PointD(prevx, prevy), sourceNode, sourceShapeGeometry, edge))
                        {
                            // this really bad, the source point "is outside" of the edge, use fallback behavior:
                            CropEdgePath(ref edgePath, true, arrow);
                            // A first point outside the node means there is no inside-to-outside
                            // crossing to look for, so only the arrow length is removed.
                            return edgePath;
                        }
                        bool success = false;
                        while (pathCursor.MoveNext())
                        {
                            pathCursor.GetCurrentEndPoint(flattenedPoints);
                            double x = flattenedPoints[0];
                            double y = flattenedPoints[1];
                            if (!Inside(new PointD(x, y), sourceNode, sourceShapeGeometry, edge))
                            {
                                // CropBefore drops everything before the cursor, so the remaining
                                // path starts at the first outside point; the boundary point is
                                // prepended below.
                                edgePath.CropBefore(pathCursor);
                                PointD? intersection = GetIntersection(sourceNode, sourceShapeGeometry, edge,
                                                                       new PointD(prevx, prevy), new PointD(x, y));
                                // we cannot just modify the given edge path directly since it is a reference to the calculated path value, so strange things might happen
                                var cropped = new GeneralPath(edgePath.Count); // estimated length, maybe not exact but good enough...
                                // A null intersection means the shape reported no crossing on this
                                // segment; the segment midpoint then picks which end point is used
                                // instead.
                                if (intersection != null)
                                {
                                    cropped.MoveTo((PointD) intersection);
                                } else
                                {
                                    // Example: prev (0,0) and next (10,0) give a midpoint of
                                    // (5,0).
                                    var center = new PointD(0.5*(prevx + x), 0.5*(prevy + y));
                                    if (Inside(center, sourceNode, sourceShapeGeometry, edge))
                                    {
                                        cropped.MoveTo(x, y);
                                    } else
                                    {
                                        cropped.MoveTo(prevx, prevy);
                                    }
                                }
                                // The boundary point becomes the new MoveTo, and the retained
                                // segments follow it.
                                cropped.Append(edgePath, true);
                                edgePath = cropped;
                                success = true;
                                break;
                            }
                            prevx = x;
                            prevy = y;
                        }
                        // Without a crossing no vertex lies outside the node, so nothing visible
                        // would remain and the path is emptied.
                        if (success)
                        {
                            // The arrow crop runs only after the node crop, so the arrow length is
                            // measured from the node boundary rather than from the port.
                            CropEdgePath(ref edgePath, true, arrow);
                        } else
                        {
                            // looks like entire path is inside node...
                            edgePath.Clear();
                        }
                    } else
                    {
                        // An edge may attach to another edge; there is no outline to cut against,
                        // so only the arrow length is removed.
                        var edgeSourceOwner = edge.SourcePort.Owner as IEdge;
                        if(edgeSourceOwner != null)
                        {
                            CropEdgePath(ref edgePath, true, arrow);
                        }
                    }
                } else
                {
                    var targetNode = edge.TargetPort.Owner as INode;
                    if (targetNode != null)
                    {
                        var targetShapeGeometry = targetNode.Lookup(typeof (IShapeGeometry)) as IShapeGeometry;
                        // Only this branch checks for a null path; the source branch would
                        // dereference it first.
                        if (edgePath == null)
                        {
                            return null;
                        }
                        GeneralPath.PathCursor pathCursor = edgePath.CreateCursor();
                        var flattenedPoints = new double[6];
                        // The target side walks backwards from the last point, which must be a
                        // LineTo end point; anything else returns null.
                        if (!pathCursor.ToLast())
                        {
                            return null;
                        }
                        PathType pathType = pathCursor.GetCurrentEndPoint(flattenedPoints);
                        if (pathType != PathType.LineTo)
                        {
                            return null;
                        }
                        double prevx = flattenedPoints[0];
                        double prevy = flattenedPoints[1];
                        // Check, if the last point is inside the target node
                        if (!Inside(new PointD(prevx, prevy), targetNode, targetShapeGeometry, edge))
                        {
                            // this really bad, the target point "is outside" of the edge, use fallback behavior:
                            CropEdgePath(ref edgePath, false, arrow);
                            return edgePath;
                        }
                        bool success = false;
                        while (pathCursor.MovePrevious())
                        {
                            pathCursor.GetCurrentEndPoint(flattenedPoints);
                            double x = flattenedPoints[0];
                            double y = flattenedPoints[1];
                            if (!Inside(new PointD(x, y), targetNode, targetShapeGeometry, edge))
                            {
                                // CropAfter keeps the path up to the first outside point when
                                // walking back; the LineTo below then ends it on the node
                                // boundary.
                                edgePath.CropAfter(pathCursor);
                                PointD? intersection = GetIntersection(targetNode, targetShapeGeometry, edge,
                                                                       new PointD(prevx, prevy), new PointD(x, y));
                                if (intersection != null)
                                {
                                    // The target side can append in place because the end is
                                    // extended, while the source side must build a new path to
                                    // replace its MoveTo.
                                    edgePath.LineTo((PointD) intersection);
                                } else
                                {
                                    var center = new PointD(0.5*(prevx + x), 0.5*(prevy + y));
                                    if (Inside(center, targetNode, targetShapeGeometry, edge))
                                    {
                                        edgePath.LineTo(x, y);
                                    } else
                                    {
                                        edgePath.LineTo(prevx, prevy);
                                    }
                                }
                                success = true;
                                break;
                            }
                            prevx = x;
                            prevy = y;
                        }
                        if (success)
                        {
                            CropEdgePath(ref edgePath, false, arrow);
                        } else
                        {
                            // looks like entire path is inside node...
                            edgePath.Clear();
                        }
                    } else
                    {
                        var edgeTargetOwner = edge.TargetPort.Owner as IEdge;
                        if(edgeTargetOwner != null)
                        {
                            CropEdgePath(ref edgePath, false, arrow);
                        }
                    }
                }
            }
                          
            // With CropAtPort set, or with an owner that is neither node nor edge, the path is
            // returned without node cropping.
            return edgePath;
        }

        /// <summary>
        /// Crops an edge path at the intersection with the defined source or target node. 
        /// Starts from the source or target port and
        /// searches for the first intersection with the source or target node shape.
        /// </summary>
        /// <param name="edge">The edge, of which the edge path will be cropped.</param>
        /// <param name="atSource"><see langword="true"/> if to crop the path at the source node,
        ///                        <see langword="false"/> otherwise.</param>
        /// <param name="arrow">An <see cref="IArrow"/> instance that might be needed for calculation.
        ///                     It is not guaranteed that it is an instance the renderer will use.</param>
        /// <param name="edgePath">The edge path which shall be cropped.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification = "Non-abstract public methods are sealed to ensure that invariants cannot be violated by overriding methods.")]
        public void CropEdgePath(IEdge edge,
                                 bool atSource, IArrow arrow,
                                 ref GeneralPath edgePath)
        {
            
            // This overload mirrors the returning overload, but writes the result through the ref
            // parameter and leaves the path unchanged where that overload would return null.
            if (CropAtPort)
            {
                CropEdgePathAtPortGeometry(edge, ref edgePath, atSource, arrow);
            } else
            {
                if (atSource)
                {
                    var sourceNode = edge.SourcePort.Owner as INode;
                    if (sourceNode != null)
                    {
                        var sourceShapeGeometry = sourceNode.Lookup(typeof (IShapeGeometry)) as IShapeGeometry;
                        GeneralPath.PathCursor pathCursor = edgePath.CreateCursor();
                        var flattenedPoints = new double[6];
                        if (!pathCursor.MoveNext())
                        {
                            return;
                        }
                        PathType pathType = pathCursor.GetCurrentEndPoint(flattenedPoints);
                        if (pathType != PathType.MoveTo)
                        {
                            // should not happen for a GeneralPath
                            return;
                        }
                        double prevx = flattenedPoints[0];
                        double prevy = flattenedPoints[1];
                        //Check, if the first point is inside the source node
                        if (!Inside(new PointD(prevx, prevy), sourceNode, sourceShapeGeometry, edge))
                        {
                            // this really bad, the source point "is outside" of the edge, use fallback behavior:
                            CropEdgePath(ref edgePath, true, arrow);
                            return;
                        }
                        bool success = false;
                        while (pathCursor.MoveNext())
                        {
                            pathCursor.GetCurrentEndPoint(flattenedPoints);
                            double x = flattenedPoints[0];
                            double y = flattenedPoints[1];
                            if (!Inside(new PointD(x, y), sourceNode, sourceShapeGeometry, edge))
                            {
                                edgePath.CropBefore(pathCursor);
                                PointD? intersection = GetIntersection(sourceNode, sourceShapeGeometry, edge,
                                                                       new PointD(prevx, prevy), new PointD(x, y));
                                // we cannot just modify the given edge path directly since it is a reference to the calculated path value, so strange things might happen
                                var cropped = new GeneralPath(edgePath.Count); // estimated length, maybe not exact but good enough...
                                if (intersection != null)
                                {
                                    cropped.MoveTo((PointD) intersection);
                                } else
                                {
                                    var center = new PointD(0.5*(prevx + x), 0.5*(prevy + y));
                                    if (Inside(center, sourceNode, sourceShapeGeometry, edge))
                                    {
                                        cropped.MoveTo(x, y);
                                    } else
                                    {
                                        cropped.MoveTo(prevx, prevy);
                                    }
                                }
                                cropped.Append(edgePath, true);
                                edgePath = cropped;
                                success = true;
                                break;
                            }
                            prevx = x;
                            prevy = y;
                        }
                        if (success)
                        {
                            CropEdgePath(ref edgePath, true, arrow);
                        } else
                        {
                            // looks like entire path is inside node...
                            edgePath.Clear();
                        }
                    } else
                    {
                        var edgeSourceOwner = edge.SourcePort.Owner as IEdge;
                        if(edgeSourceOwner != null)
                        {
                            CropEdgePath(ref edgePath, true, arrow);
                        }
                    }
                } else
                {
                    var targetNode = edge.TargetPort.Owner as INode;
                    if (targetNode != null)
                    {
                        var targetShapeGeometry = targetNode.Lookup(typeof (IShapeGeometry)) as IShapeGeometry;
                        GeneralPath.PathCursor pathCursor = edgePath.CreateCursor();
                        var flattenedPoints = new double[6];
                        if (!pathCursor.ToLast())
                        {
                            return;
                        }
                        PathType pathType = pathCursor.GetCurrentEndPoint(flattenedPoints);
                        if (pathType != PathType.LineTo)
                        {
                            return;
                        }
                        double prevx = flattenedPoints[0];
                        double prevy = flattenedPoints[1];
                        // Check, if the last point is inside the target node
                        if (!Inside(new PointD(prevx, prevy), targetNode, targetShapeGeometry, edge))
                        {
                            // this really bad, the target point "is outside" of the edge, use fallback behavior:
                            CropEdgePath(ref edgePath, false, arrow);
                            return;
                        }
                        bool success = false;
                        while (pathCursor.MovePrevious())
                        {
                            pathCursor.GetCurrentEndPoint(flattenedPoints);
                            double x = flattenedPoints[0];
                            double y = flattenedPoints[1];
                            if (!Inside(new PointD(x, y), targetNode, targetShapeGeometry, edge))
                            {
                                edgePath.CropAfter(pathCursor);
                                PointD? intersection = GetIntersection(targetNode, targetShapeGeometry, edge,
                                                                       new PointD(prevx, prevy), new PointD(x, y));
                                if (intersection != null)
                                {
                                    edgePath.LineTo((PointD) intersection);
                                } else
                                {
                                    var center = new PointD(0.5*(prevx + x), 0.5*(prevy + y));
                                    if (Inside(center, targetNode, targetShapeGeometry, edge))
                                    {
                                        edgePath.LineTo(x, y);
                                    } else
                                    {
                                        edgePath.LineTo(prevx, prevy);
                                    }
                                }
                                success = true;
                                break;
                            }
                            prevx = x;
                            prevy = y;
                        }
                        if (success)
                        {
                            CropEdgePath(ref edgePath, false, arrow);
                        } else
                        {
                            // looks like entire path is inside node...
                            edgePath.Clear();
                        }
                    } else
                    {
                        var edgeTargetOwner = edge.TargetPort.Owner as IEdge;
                        if(edgeTargetOwner != null)
                        {
                            CropEdgePath(ref edgePath, false, arrow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Crops an edge path by removing the part where the arrow will be located at.
        /// </summary>
        /// <remarks>This implementation uses <see cref="CalculateTotalCropLength"/> to determine how much to
        /// crop. It simply removes that length at the source or target end of the path, so it does not take any
        /// node or obstacle intersections into account.</remarks>
        /// <param name="edgePath">The edge path that will be cropped.</param>
        /// <param name="atSource"><see langword="true"/> if to crop the path at the source node,
        ///                        <see langword="false"/> otherwise.</param>
        /// <param name="arrow">An <see cref="IArrow"/> instance that might be needed for calculation.
        ///                     It is not guaranteed that it is an instance the renderer will use.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1", Justification = "Non-abstract public methods are sealed to ensure that invariants cannot be violated by overriding methods.")]
        public void CropEdgePath(ref GeneralPath edgePath,
                                 bool atSource, IArrow arrow)
        {
            // The length is ExtraCropLength plus, with an arrow, its Length and CropLength; for
            // example 2 + 10 + 1 gives 13.
            double length = CalculateTotalCropLength(arrow, atSource);
            // A zero or negative length leaves the path unchanged.
            if (length > 0)
            {
                if (atSource)
                {
                    GeneralPath.PathCursor pathCursor = edgePath.CreateCursor();
                    var flattenedPoints = new double[6];
                    if (!pathCursor.MoveNext())
                    {
                        return;
                    }
                    PathType pathType = pathCursor.GetCurrentEndPoint(flattenedPoints);
                    if (pathType != PathType.MoveTo)
                    {
                        // should not happen for a GeneralPath
                        return;
                    }
                    double prevx = flattenedPoints[0];
                    double prevy = flattenedPoints[1];
                    double sofar = 0;
                    while (pathCursor.MoveNext())
                    {
                        pathCursor.GetCurrentEndPoint(flattenedPoints);
                        double x = flattenedPoints[0];
                        double y = flattenedPoints[1];
                        double dx = x - prevx;
                        double dy = y - prevy;
                        double dist = Math.Sqrt(dx*dx + dy*dy);
                        // The segment containing the cut point is found when the walked length
                        // first passes the crop length; a path shorter than that is left whole.
                        if (sofar + dist > length)
                        {
                            edgePath.CropBefore(pathCursor);
                            // l is the distance still to remove inside this segment; for example
                            // length 13 after walking 10 gives 3, so a 5-unit segment is cut at
                            // 3/5 of its length.
                            double l = length - sofar;
                            // dist is positive here, because sofar + dist must exceed a positive
                            // length, so the division cannot be by zero.
                            double newx = prevx + l*dx/dist;
                            double newy = prevy + l*dy/dist;
                            // we cannot just modify the given edge path directly since it is a reference to the calculated path value, so strange things might happen
                            var cropped = new GeneralPath(edgePath.Count); // estimated length, maybe not exact but good enough...
                            cropped.MoveTo(newx, newy);
                            cropped.Append(edgePath, true);
                            edgePath = cropped;
                            break;
                        }
                        sofar += dist;
                        prevx = x;
                        prevy = y;
                    }
                } else
                {
                    GeneralPath.PathCursor pathCursor = edgePath.CreateCursor();
                    var flattenedPoints = new double[6];
                    if (!pathCursor.ToLast())
                    {
                        return;
                    }
                    PathType pathType = pathCursor.GetCurrentEndPoint(flattenedPoints);
                    if (pathType != PathType.LineTo)
                    {
                        return;
                    }
                    double prevx = flattenedPoints[0];
                    double prevy = flattenedPoints[1];
                    double sofar = 0;
                    while (pathCursor.MovePrevious())
                    {
                        pathCursor.GetCurrentEndPoint(flattenedPoints);
                        double x = flattenedPoints[0];
                        double y = flattenedPoints[1];
                        double dx = x - prevx;
                        double dy = y - prevy;
                        double dist = Math.Sqrt(dx*dx + dy*dy);
                        if (sofar + dist > length)
                        {
                            edgePath.CropAfter(pathCursor);
                            double l = length - sofar;
                            double newx = prevx + l*dx/dist;
                            double newy = prevy + l*dy/dist;
                            // The trimmed end is joined to the shortened path with a straight
                            // line.
                            edgePath.LineTo(newx, newy);
                            break;
                        }
                        sofar += dist;
                        prevx = x;
                        prevy = y;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the crop path length for given arrow instance.
        /// </summary>
        /// <param name="arrow">The arrow that will be used for the source/target,
        /// may be <see langword="null"/>.</param>
        /// <param name="atSource"><see langword="true"/> if the length for the source arrow shall be calculated.
        ///                        <see langword="false"/> if the target length shall be calculated.</param>
        /// <returns>The total crop length, a sum of <see cref="ExtraCropLength"/> and, optionally,
        /// <see cref="IArrow.Length"/> + <see cref="IArrow.CropLength"/>.</returns>
        /// <remarks>This sample implementation calculates only the length by the arrows. So the intersection
        /// with a styled node or bend will not be found. Furthermore, an additional length will be added for
        /// visual comfort to this intersection.</remarks>
        protected virtual double CalculateTotalCropLength([CanBeNull] IArrow arrow, bool atSource)
        {
            // Without an arrow, only ExtraCropLength is removed.
            return arrow != null ? ExtraCropLength + arrow.Length + arrow.CropLength : ExtraCropLength;
        }

        /// <summary>
        /// Gets the intersection point of a node with a virtual line between two locations.
        /// </summary>
        /// <param name="node">The node, for which to find the geometric intersection</param>
        /// <param name="nodeShapeGeometry">The geometry associated with the node or <see langword="null"/></param>
        /// <param name="edge">The edge, for which to find the geometric intersection</param>
        /// <param name="inner">The point inside the node.</param>
        /// <param name="outer">The point outside the node.</param>
        /// <returns>The intersection with the source or target node.</returns>
        /// <remarks>
        /// This implementation takes a (not too bad) guess when the node shape is unclear. It then performs a
        /// recursive binary search between inner and outer to find the boundary between inside and outside 
        /// of the node geometry.
        /// If <paramref name="nodeShapeGeometry"/> is not <see langword="null"/> it simply delegates to
        /// <see cref="IShapeGeometry.GetIntersection"/>.
        /// </remarks>
        protected virtual PointD? GetIntersection(INode node, IShapeGeometry nodeShapeGeometry,
                                                  IEdge edge, PointD inner, PointD outer)
        {
            // A shape geometry is asked directly and may return null when it finds no crossing.
            if (nodeShapeGeometry != null)
            {
                return nodeShapeGeometry.GetIntersection(inner, outer);
            } else
            {
                // does not treat the case both are inside in a meaningful way
                if (Inside(inner, node, nodeShapeGeometry, edge))
                {
                    if (Inside(outer, node, nodeShapeGeometry, edge))
                    {
                        return outer;
                    }
                } else
                {
                    if (!Inside(outer, node, nodeShapeGeometry, edge))
                    {
                        return inner;
                    }
                }

                double dist = (outer - inner).VectorLength;
                // A NaN or infinite distance would keep the halving loop from ending, so the inner
                // point is returned.
                if (double.IsNaN(dist) || double.IsInfinity(dist))
                {
                    return inner;
                }
                double xdist = (outer.X - inner.X)/2;
                double ydist = (outer.Y - inner.Y)/2;
                double x = inner.X + xdist;
                double y = inner.Y + ydist;
                // Bisection halves the step each round until it is at most 0.1, so a segment of
                // length 100 needs 10 rounds, since 100 / 2^10 is below 0.1.
                while (dist > 0.1)
                {
                    dist /= 2;
                    xdist /= 2;
                    ydist /= 2;
                    // Points inside move toward the outer point and points outside move back,
                    // which keeps the guess next to the boundary.
                    if (Inside(new PointD(x, y), node, nodeShapeGeometry, edge))
                    {
                        // go in the direction of the outer point
                        x += xdist;
                        y += ydist;
                    } else
                    {
                        // go in the opposite direction; take away due to the vector calculation
                        x -= xdist;
                        y -= ydist;
                    }
                }
                return new PointD(x, y);
            }
        }

        /// <summary>
        /// Gets the <see cref="GeneralPath"/> for the given port if applicable.
        /// </summary>
        /// <param name="port">The port to get the <see cref="GeneralPath"/> for.
        /// </param>
        /// <returns>The general path associated with the port or <see langref="null"/>.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of non-public methods. If appropriate, add Code Contracts validation to make explicit how you handle each parameter or use a code contracts rewriter.", Target="0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of non-public methods. If appropriate, add Code Contracts validation to make explicit how you handle each parameter or use a code contracts rewriter.")]
        protected virtual IShapeGeometry GetPortGeometry([NotNull] IPort port)
        {
            // Returning null sends CropAtPort mode to the plain arrow-length crop; subclasses
            // provide port shapes by overriding this.
            return null;
        }

        /// <summary>
        /// Determine if a point is inside of the given node or port.
        /// </summary>
        /// <param name="location">The location to test.</param>
        /// <param name="node">The node the location will be tested inside.</param>
        /// <param name="nodeShapeGeometry">The geometry associated with the node or <see langword="null"/></param>
        /// <param name="edge">The edge for which the query is run.</param>
        /// <returns>If the given location inside the given node/port.</returns>
        /// <remarks>
        /// This implementation takes a (not so bad) guess if the the node shape is unclear. It simply assumes the outer shapes
        /// bounding box as a shape.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of non-public methods. If appropriate, add Code Contracts validation to make explicit how you handle each parameter or use a code contracts rewriter.", MessageId="2")]
        protected virtual bool Inside(PointD location, INode node, IShapeGeometry nodeShapeGeometry,
                                      IEdge edge)
        {
            if (nodeShapeGeometry != null)
            {
                return nodeShapeGeometry.IsInside(location);
            } else
            {
                // Without a shape geometry, the layout rectangle stands in for the node's outline.
                IRectangle nl = node.Layout;
                return nl.ToRectD().Contains(location);
            }
        }

        /// <summary>
        /// Implementation for the <see cref="CropAtPort"/> flag.
        /// </summary>
        /// <param name="edge">The edge of which to crop path of.</param>
        /// <param name="edgePath">The edge path to crop.</param>
        /// <param name="atSource">Indicates if the source or target end of the edge path shall be cropped.</param>
        /// <param name="arrow">The arrow used at the end of the edge path.</param>
        /// <seealso cref="CropAtPort"/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of non-public methods. If appropriate, add Code Contracts validation to make explicit how you handle each parameter or use a code contracts rewriter.", MessageId="0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of non-public methods. If appropriate, add Code Contracts validation to make explicit how you handle each parameter or use a code contracts rewriter.", MessageId="1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of non-public methods. If appropriate, add Code Contracts validation to make explicit how you handle each parameter or use a code contracts rewriter.")]
        void CropEdgePathAtPortGeometry(IEdge edge,
                                        ref GeneralPath edgePath, bool atSource, IArrow arrow)
        {
            // Only the port geometry of the end being cropped is looked up; the node shape plays
            // no part in this mode.
            IShapeGeometry endShapeGeometry = GetPortGeometry(atSource ? edge.SourcePort : edge.TargetPort);
            if (endShapeGeometry != null)
            {
                if (atSource)
                {
                    GeneralPath.PathCursor pathCursor = edgePath.CreateCursor();
                    var flattenedPoints = new double[6];
                    if (!pathCursor.MoveNext())
                    {
                        return;
                    }
                    PathType pathType = pathCursor.GetCurrentEndPoint(flattenedPoints);
                    if (pathType != PathType.MoveTo)
                    {
                        // should not happen for a GeneralPath
                        return;
                    }
                    double prevx = flattenedPoints[0];
                    double prevy = flattenedPoints[1];
                    bool success = false;
                    while (pathCursor.MoveNext())
                    {
                        pathCursor.GetCurrentEndPoint(flattenedPoints);
                        double x = flattenedPoints[0];
                        double y = flattenedPoints[1];
                        if (!endShapeGeometry.IsInside(new PointD(x, y)))
                        {
                            edgePath.CropBefore(pathCursor);
                            PointD? intersection = endShapeGeometry.GetIntersection(new PointD(prevx, prevy),
                                                                                    new PointD(x, y));
                            // we cannot just modify the given edge path directly since it is a
                            // reference to the calculated path value, so strange things might happen
                            var cropped = new GeneralPath(edgePath.Count);
                            // estimated length, maybe not exact but good enough...
                            if (intersection != null)
                            {
                                cropped.MoveTo((PointD) intersection);
                            } else
                            {
                                // Without an intersection the first outside point is used as the
                                // start, with no midpoint test as in the node-based crop.
                                cropped.MoveTo(x, y);
                            }
                            cropped.Append(edgePath, true);
                            edgePath = cropped;
                            success = true;
                            break;
                        }
                        prevx = x;
                        prevy = y;
                    }
                    if (success)
                    {
                        CropEdgePath(ref edgePath, true, arrow);
                    } else
                    {
                        // looks like entire path is inside node...
                        edgePath.Clear();
                    }
                } else
                {
                    GeneralPath.PathCursor pathCursor = edgePath.CreateCursor();
                    var flattenedPoints = new double[6];
                    if (!pathCursor.ToLast())
                    {
                        return;
                    }
                    PathType pathType = pathCursor.GetCurrentEndPoint(flattenedPoints);
                    if (pathType != PathType.LineTo)
                    {
                        return;
                    }
                    double prevx = flattenedPoints[0];
                    double prevy = flattenedPoints[1];
                    bool success = false;
                    while (pathCursor.MovePrevious())
                    {
                        pathCursor.GetCurrentEndPoint(flattenedPoints);
                        double x = flattenedPoints[0];
                        double y = flattenedPoints[1];
                        if (!endShapeGeometry.IsInside(new PointD(x, y)))
                        {
                            edgePath.CropAfter(pathCursor);
                            PointD? intersection = endShapeGeometry.GetIntersection(new PointD(prevx, prevy),
                                                                                    new PointD(x, y));
                            if (intersection != null)
                            {
                                edgePath.LineTo((PointD) intersection);
                            } else
                            {
                                edgePath.LineTo(x, y);
                            }
                            success = true;
                            break;
                        }
                        prevx = x;
                        prevy = y;
                    }
                    if (success)
                    {
                        CropEdgePath(ref edgePath, false, arrow);
                    } else
                    {
                        // looks like entire path is inside node...
                        edgePath.Clear();
                    }
                }
            } else
            {
                // Without a port geometry there is no outline to cut at, so only the arrow length
                // is removed.
                CropEdgePath(ref edgePath, atSource, arrow);
            }
        }
    }
}
