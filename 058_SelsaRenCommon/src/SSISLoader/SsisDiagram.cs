/*
 * Renders one diagram of a package as a PNG image built from the design-time layout embedded in
 * the package XML. The constructor parses the package text twice: once into m_xmlDocSource, which
 * is used for lookups of executables, constraints, paths and outputs, and once with a reader that
 * pulls the design-time CDATA into m_xmlDoc. DrawDiagram picks the layout node for the requested
 * diagram, then runs CreateElements, UpdateElementProperties, DrawImage, DrawElements and
 * SaveImage in that order. Element lists, bounds, the bitmap and the dashed flag are held in
 * instance fields and passed from step to step, so the order of those calls cannot change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Each DrawDiagram call clears and refills the per-drawing fields, so one instance draws one
    /// diagram at a time and reuses the parsed documents between calls.
    /// </summary>
    public class SsisDiagram
    {
        /// <summary>
        /// Chooses which layout node DrawDiagram reads and how element types and line types are
        /// looked up: DTS-prefixed executables and constraints for ControlFlow, pipeline components
        /// and paths for DataFlow.
        /// </summary>
        public enum DiagramType { ControlFlow, DataFlow };

        /// <summary>
        /// The names of these values are used as strings: CreateCurve compares against ToString(),
        /// and the element's LineColor carries the name on to DiagramFormat.LineFormat.
        /// </summary>
        enum LineType { Success, Failure, Completion, Output }

        private enum LineStyle { Solid, Dashed }

        /// <summary>
        /// Filled from AnnotationLayout nodes and cleared at the start of each DrawDiagram call,
        /// like the other three element lists.
        /// </summary>
        private readonly List<AnnotationElement> m_annotations = new List<AnnotationElement>();
        private List<ContainerElement> m_containers = new List<ContainerElement>();
        /// <summary>
        /// Added once to both bounds in DrawImage, giving empty space on the right and bottom edges
        /// only, because layout coordinates start at zero.
        /// </summary>
        private readonly int m_margin = 50;
        private List<PrecedenceConstraintElement> m_pConstraints = new List<PrecedenceConstraintElement>();
        private List<TaskElement> m_tasks = new List<TaskElement>();
        /// <summary>
        /// Created by DrawImage and drawn on by every Create* method through Graphics.FromImage. It
        /// must exist before DrawElements runs.
        /// </summary>
        private Bitmap m_bmp;
        private int m_boundX;
        private int m_boundY;
        /// <summary>
        /// Side output of GetLineType. CreateElements reads it right after that call when it builds
        /// each constraint, so its value belongs to the last edge looked up.
        /// </summary>
        private bool m_dashed;
        private DiagramType m_diagramType;
        /// <summary>
        /// Set by DrawDiagram and read by ElementType for data flow lookups under the "Executables"
        /// key.
        /// </summary>
        private ElementCollectionHashTable m_elementCollection;
        private ElementCollection m_executables;
        /// <summary>
        /// The node whose children are the ContainerLayout, NodeLayout, EdgeLayout and
        /// AnnotationLayout entries of the chosen diagram.
        /// </summary>
        private XmlNode m_graphLayout;
        /// <summary>
        /// The design-time layout parsed from the CDATA section. It stays null when the package has
        /// none, and DrawDiagram then returns an empty string.
        /// </summary>
        private XmlDocument m_xmlDoc;

        /// <summary>
        /// The whole package document, searched by tag name for DTS:Executable,
        /// DTS:PrecedenceConstraint, path and output nodes.
        /// </summary>
        private XmlDocument m_xmlDocSource;

        /// <summary>
        /// LoadXml throws on text that is not well-formed XML, so a bad package fails here, before
        /// any drawing starts. The layout CDATA is pulled out at once, so every later DrawDiagram
        /// call reuses the same parsed layout.
        /// </summary>
        public SsisDiagram(string packageSource, ElementCollection collection, ElementCollection executables)
        {
            Logger.Info("Start documenting diagrams");

            constraintElements = collection;
            executableCollection = executables;

            m_xmlDocSource = new XmlDocument();
            m_xmlDocSource.LoadXml(packageSource);
            GetDesignTimeProperties(packageSource);
        }

        public ElementCollection constraintElements { get; set; }
        public ElementCollection executableCollection { get; set; }

        /// <summary>
        /// Returns only the file name of the written PNG, not the full path, or an empty string
        /// when no layout is available. The diagram is written under imgDir. elementId is a DTSID;
        /// it is turned into a refId and used to find a data flow's TaskHost.
        /// </summary>
        public string DrawDiagram(
            string imgDir,
            string elementName,
            string elementId,
            DiagramType diagramType,
            ElementCollection executables,
            ElementCollectionHashTable elementCollection)
        {
            Logger.Info("Start drawing diagram image");

            // ReferenceId maps the DTSID to the DTS:refId path of the executable. It returns empty
            // when no executable matches, which leaves a data flow with no TaskHost to match.
            var refId = ReferenceId(elementId);
            m_diagramType = diagramType;
            var diagramPath = string.Empty;
            var imgName = string.Empty;
            XmlNodeList nodeList = null;
            m_executables = executables;
            m_elementCollection = elementCollection;

            // Without a design-time CDATA section there is nothing to lay out, so no image is
            // made.
            if (m_xmlDoc == null)
                return string.Empty;

            switch (diagramType)
            {
                // For control flow, the graph is taken as the first child of the first child of
                // the first Package element. If the layout has no Package element, indexing the
                // empty list fails.
                case DiagramType.ControlFlow:
                    imgName = "control";
                    var package = m_xmlDoc.GetElementsByTagName("Package");
                    var node = package[0].FirstChild;
                    m_graphLayout = node.FirstChild;
                    break;
                case DiagramType.DataFlow:
                    Logger.Info("Collecting Data flow data started");

                    imgName = "data";
                    nodeList = m_xmlDoc.GetElementsByTagName("TaskHost");
                    XmlNode layoutNode = null;

                    if (nodeList.Count > 0)
                    {
                        Logger.Info("Started analyzing nodes");

                        // Every TaskHost is checked, so when several match the refId the last one
                        // wins. Its first child holds the layout, and that child's first child
                        // becomes the graph.
                        foreach (XmlNode node2 in nodeList)
                        {
                            var nodeNameArr = node2.Attributes["design-time-name"].Value.Split('\\');
                            var nodeName = nodeNameArr[nodeNameArr.Length - 1];
                            if (node2.Attributes["design-time-name"].Value == refId)
                                layoutNode = node2.FirstChild;
                        }

                        // No TaskHost matched the executable's refId, so the data flow has no
                        // layout and no image is written.
                        if (layoutNode == null)
                        {
                            Logger.Info("Layout info is empty");
                            return string.Empty;
                        }

                        m_graphLayout = layoutNode.FirstChild;
                    }
                    else
                    {
                        Logger.Info("Nodes list is empty");
                        return string.Empty;
                    }
                    break;
                default:
                    break;
            }

            // The file name comes from the diagram kind and the current time, as in
            // "data_flow_<digits>.png".
            var imgPrefix = GenerateImageName(elementName, imgName);
            Logger.Info("Image name:" + imgPrefix);

            diagramPath = Path.Combine(imgDir, imgPrefix);
            Logger.Info("Diagram path:" + diagramPath);

            // The lists and bounds are reset so that a second call on the same instance does not
            // reuse elements or sizes from the first. The next four calls depend on each other:
            // the bitmap size comes from bounds that UpdateElementProperties computes, and drawing
            // needs that bitmap.
            m_containers.Clear();
            m_tasks.Clear();
            m_pConstraints.Clear();
            m_annotations.Clear();
            m_boundX = 0;
            m_boundY = 0;
            CreateElements();
            UpdateElementProperties();
            DrawImage();
            DrawElements();

            // The directory is created only after drawing. SaveImage logs a failed save and does
            // not rethrow, so the name is still returned in that case.
            if (!Directory.Exists(imgDir))
                Directory.CreateDirectory(imgDir);

            SaveImage(diagramPath);

            Logger.Info("End drawing diagram image");
            Logger.Info("End documenting diagrams");
            return imgPrefix;
        }

        /// <summary>
        /// Returns the text between the first '[' and the first ']'. For example,
        /// "X.Constraints[Load]" gives "Load". If either bracket is missing, or ']' comes first,
        /// Substring gets a negative length and throws.
        /// </summary>
        public string GetPrecedenceName(string package)
        {
            var indexOpenBracket = package.IndexOf("[");
            var indexClosingBracket = package.IndexOf("]");
            return package.Substring(indexOpenBracket + 1, indexClosingBracket - indexOpenBracket - 1);
        }

        /// <summary>
        /// Returns the text before the first '.'. For example, "Seq.PrecedenceConstraints[C]" gives
        /// "Seq". A string without '.' makes IndexOf return -1, and Substring then throws.
        /// </summary>
        public string GetSubstring(string package)
        {
            var index = package.IndexOf(".");
            return package.Substring(0, index);
        }

        /// <summary>
        /// Draws the text with its top-left corner at the annotation's position, using the font and
        /// colour that DiagramFormat derives from the FontInfo string. This DrawString overload
        /// does not wrap to Width or Height; those two values only widen the image bounds.
        /// </summary>
        private void CreateAnnotation(AnnotationElement element)
        {
            var df = new DiagramFormat();
            df.AnnotationFormat(element.FontInfo);
            var g = Graphics.FromImage(m_bmp);
            var taskFont = df.TaskFont;
            var taskFontColor = df.TaskFontColor;
            g.DrawString(element.Text, taskFont, taskFontColor, element.PosX, element.PosY);
        }

        /// <summary>
        /// The header strip is drawn with a fill, a border, the wrapped title and a type icon
        /// offset 3 and 4 pixels into the header rectangle. The body panel starts at y +
        /// headerHeight and has the full panel height, and it is drawn only when the container is
        /// expanded. Containers marked not visible draw nothing at all.
        /// </summary>
        private void CreateContainer(float headerHeight, float width, float height, float x, float y, string title, string elementType, bool isExpanded, bool isVisible, bool isDisabled)
        {
            var firstRecPosY = y + headerHeight;

            var df = new DiagramFormat();
            df.ContainerFormat(isDisabled, x, y, width, height, headerHeight, firstRecPosY);

            var g = Graphics.FromImage(m_bmp);
            var pen = df.ContainerBorder;
            var font = df.ContainerFont;
            var brush = df.ContainerFontColor;
            var rect = df.ContainerHeader;
            var panel = df.ContainerPanel;
            var textWrap = df.ContainerTextWrap;
            var stringFormat = df.ContainerStringFormat;
            var headerBackground = df.ContainerHeaderBackground;
            var panelBackground = df.ContainerPanelBackground;

            var rectX = Convert.ToInt32(rect.X);
            var rectY = Convert.ToInt32(rect.Y);

            if (isVisible)
            {
                g.FillRectangle(headerBackground, rect);
                g.DrawRectangle(pen, x, y, width, headerHeight);
                g.DrawString(title, font, brush, textWrap, stringFormat);
                g.DrawImage(GetIcon(elementType), rectX + 3, rectY + 4);

                if (isExpanded)
                {
                    g.FillRectangle(panelBackground, panel);
                    g.DrawRectangle(pen, x, firstRecPosY, width, height);
                }
            }
        }

        /// <summary>
        /// segment holds six floats read as three points, each offset by startX and startY. The
        /// caller passes zero for both because UpdateElementProperties has already made the points
        /// absolute. DrawCurve draws a cardinal spline through the points, and the low tension of
        /// 0.2 keeps it close to straight lines between them.
        /// </summary>
        private void CreateCurve(float startX, float startY, float[] segment, string lineType)
        {
            var tension = 0.2f;

            Pen p;
            // Colour follows the line type name: green for Success, red for Failure, dark slate
            // blue for Output, and black for Completion or any other value.
            if (lineType == LineType.Success.ToString())
                p = new Pen(Color.Green, 2);
            else if (lineType == LineType.Failure.ToString())
                p = new Pen(Color.Red, 2);
            else if (lineType == LineType.Output.ToString())
                p = new Pen(Color.DarkSlateBlue, 2);
            else
                p = new Pen(Color.Black, 2);

            var point1 = new PointF(startX + segment[0], startY + segment[1]);
            var point2 = new PointF(startX + segment[2], startY + segment[3]);
            var point3 = new PointF(startX + segment[4], startY + segment[5]);
            var curvePoints = new[] { point1, point2, point3 };

            var g = Graphics.FromImage(m_bmp);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawCurve(p, curvePoints, tension);
        }

        /// <summary>
        /// Makes four passes over the graph's children, one per element kind, and converts each
        /// layout entry into an element whose coordinates are still relative to its parent.
        /// Containers are sorted by nesting depth before tasks and lines are read.
        /// UpdateElementProperties relies on that sort to find each parent already made absolute.
        /// OrderBy is stable, so elements at the same depth keep their document order.
        /// </summary>
        private void CreateElements()
        {
            Logger.Info("Start creating elements");

            foreach (XmlNode node in m_graphLayout)
            {
                if (node.Name == "ContainerLayout")
                {
                    Logger.Info("Start creating containers");

                    // The Id is split on backslashes. The last part becomes the title and the
                    // number of parts becomes the nesting depth. For example, "Package\Seq\Loop"
                    // gives title "Loop", DisplayLevel 3 and parent "Seq".
                    var idFullName = SanitizeObjectName(node.Attributes["Id"].Value).Split('\\');
                    var title = idFullName[idFullName.Length - 1];
                    var id = node.Attributes["Id"].Value;
                    var parentId = GetParentId(idFullName, false);

                    var topLeft = node.Attributes["TopLeft"].Value.Split(',');
                    // All layout numbers are parsed with the "en" culture, so a '.' decimal point
                    // works whatever the machine's culture is. Coordinate pairs are stored as
                    // "x,y" and split on the comma.
                    float posX = float.Parse(topLeft[0], CultureInfo.CreateSpecificCulture("en"));
                    float posY = float.Parse(topLeft[1], CultureInfo.CreateSpecificCulture("en"));

                    var panelSize = node.Attributes["PanelSize"].Value.Split(',');
                    float width = float.Parse(panelSize[0], CultureInfo.CreateSpecificCulture("en"));
                    float height = float.Parse(panelSize[1], CultureInfo.CreateSpecificCulture("en"));

                    float headerHeight = float.Parse(node.Attributes["HeaderHeight"].Value, CultureInfo.CreateSpecificCulture("en"));
                    // Convert.ToBoolean accepts "True" or "False" in any letter case and throws on
                    // other text.
                    bool isExpanded = Convert.ToBoolean(node.Attributes["IsExpanded"].Value);
                    // This starting value is replaced in UpdateElementProperties by the state of
                    // the parent container.
                    bool isVisible = true;
                    bool isDisabled = IsDisabled(id);
                    int displayLevel = idFullName.Length;
                    string elementType = ElementType(id);

                    m_containers.Add(new ContainerElement()
                    {
                        Title = title,
                        Id = id,
                        ParentId = parentId,
                        Width = width,
                        Height = height,
                        HeaderHeight = headerHeight,
                        PosX = posX,
                        PosY = posY,
                        DisplayLevel = displayLevel,
                        IsExpanded = isExpanded,
                        IsVisible = isVisible,
                        IsDisabled = isDisabled,
                        ElementType = elementType
                    });
                }
            }

            m_containers = m_containers.OrderBy(o => o.DisplayLevel).ToList();

            Logger.Info("End creating containers");

            foreach (XmlNode node in m_graphLayout)
            {
                if (node.Name == "NodeLayout")
                {
                    Logger.Info("Start creating tasks");

                    var idFullName = SanitizeObjectName(node.Attributes["Id"].Value).Split('\\');
                    var title = idFullName[idFullName.Length - 1];
                    var id = node.Attributes["Id"].Value;
                    var parentId = GetParentId(idFullName, false);

                    var topLeft = node.Attributes["TopLeft"].Value.Split(',');
                    float posX = float.Parse(topLeft[0], CultureInfo.CreateSpecificCulture("en"));
                    float posY = float.Parse(topLeft[1], CultureInfo.CreateSpecificCulture("en"));

                    var size = node.Attributes["Size"].Value.Split(',');
                    float width = float.Parse(size[0], CultureInfo.CreateSpecificCulture("en"));
                    float height = float.Parse(size[1], CultureInfo.CreateSpecificCulture("en"));
                    bool isVisible = true;
                    bool isDisabled = IsDisabled(id);
                    int displayLevel = idFullName.Length;
                    string elementType = ElementType(id);

                    // Tasks carry no Id. They are matched to their parent only through ParentId
                    // and DisplayLevel.
                    m_tasks.Add(new TaskElement()
                    {
                        Title = title,
                        ParentId = parentId,
                        PosX = posX,
                        PosY = posY,
                        Width = width,
                        Height = height,
                        IsVisible = isVisible,
                        IsDisabled = isDisabled,
                        DisplayLevel = displayLevel,
                        ElementType = elementType
                    });
                }
            }

            m_tasks = m_tasks.OrderBy(o => o.DisplayLevel).ToList();

            Logger.Info("End creating tasks");

            foreach (XmlNode node in m_graphLayout)
            {
                if (node.Name == "EdgeLayout")
                {
                    Logger.Info("Start creating paths and constraints");

                    // For edges, GetParentId with isConstraint takes the last Id part up to its
                    // first '.'. DisplayLevel is the part count plus one, so the parent lookup at
                    // level minus one hits the container with the same part count. For example,
                    // "Package\Seq.PrecedenceConstraints[C]" has two parts, gets level 3, and
                    // finds the container "Seq" at level 2.
                    var idFullName = SanitizeObjectName(node.Attributes["Id"].Value).Split('\\');
                    var title = idFullName[idFullName.Length - 1];
                    var parentId = GetParentId(idFullName, true);

                    var topLeft = node.Attributes["TopLeft"].Value.Split(',');
                    float posX = float.Parse(topLeft[0], CultureInfo.CreateSpecificCulture("en"));
                    float posY = float.Parse(topLeft[1], CultureInfo.CreateSpecificCulture("en"));
                    int displayLevel = idFullName.Length + 1;
                    // This stays Success when the geometry has no children. Otherwise GetLineType
                    // replaces it for every child.
                    var lineColor = LineType.Success;
                    var isVisible = true;
                    var childNodes = node.ChildNodes;

                    // The list mixes two-float points and six-float triples.
                    // CreatePrecedenceConstraint later tells them apart by position and array
                    // length.
                    var segment = new List<float[]>();
                    // The first child's first child carries the EndConnector and End attributes.
                    // Three levels further down, under the edge's first child, is the geometry
                    // whose children are the path segments walked below.
                    var direction = childNodes[0].ChildNodes[0];
                    var endConnectorPoints = direction.Attributes["EndConnector"].Value;
                    var endPoints = direction.Attributes["End"].Value;
                    // The arrow direction comes from comparing the end connector with the end
                    // point. It is empty when either value is a null markup.
                    var dir = GetLineDirection(endConnectorPoints, endPoints);
                    var geometry = childNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes[0];
                    var lastSegment = 0;

                    foreach (XmlNode points in childNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes)
                    {
                        var endPosX = 0f;
                        var endPosY = 0f;
                        var pointOnePosX = 0f;
                        var pointOnePosY = 0f;
                        var pointTwoPosX = 0f;
                        var pointTwoPosY = 0f;
                        var pointThreePosX = 0f;
                        var pointThreePosY = 0f;

                        // Besides returning the line type, this call sets m_dashed, which is
                        // copied into LogicalAnd when the element is created after the loop.
                        lineColor = GetLineType(node.Attributes["Id"].Value);

                        // A geometry with exactly three children is read differently. A child
                        // whose first attribute is named like End adds its end point, and on the
                        // first two such children it also adds a triple holding that point three
                        // times. A child with Point attributes adds its third point and then its
                        // full triple. lastSegment counts the triples added.
                        if (geometry.ChildNodes.Count == 3)
                        {
                            if (node.Attributes["Id"].Value.Contains(@"Package\"))
                            {
                                GetSubstring(node.Attributes["Id"].Value);
                                var container = m_containers.Find(z => z.Title == GetSubstring(title));
                                if (container != null)
                                {
                                    if (container.IsExpanded) isVisible = true;
                                    else isVisible = false;
                                }
                            }

                            if (points.Attributes[0].Name.Contains("End"))
                            {
                                var pos = points.Attributes["End"].Value.Split(',');
                                endPosX = float.Parse(pos[0], CultureInfo.CreateSpecificCulture("en"));
                                endPosY = float.Parse(pos[1], CultureInfo.CreateSpecificCulture("en"));
                                var geometryStartPoint = new[] { endPosX, endPosY };
                                segment.Add(geometryStartPoint);
                                if (lastSegment < 2)
                                {
                                    pointOnePosX = float.Parse(pos[0], CultureInfo.CreateSpecificCulture("en"));
                                    pointOnePosY = float.Parse(pos[1], CultureInfo.CreateSpecificCulture("en"));
                                    pointTwoPosX = float.Parse(pos[0], CultureInfo.CreateSpecificCulture("en"));
                                    pointTwoPosY = float.Parse(pos[1], CultureInfo.CreateSpecificCulture("en"));
                                    pointThreePosX = float.Parse(pos[0], CultureInfo.CreateSpecificCulture("en"));
                                    pointThreePosY = float.Parse(pos[1], CultureInfo.CreateSpecificCulture("en"));
                                    var geometryEndPoints = new[] { pointOnePosX, pointOnePosY, pointTwoPosX, pointTwoPosY, pointThreePosX, pointThreePosY };
                                    segment.Add(geometryEndPoints);
                                    lastSegment++;
                                }
                                else
                                    lastSegment = 0;
                            }
                            else if (points.Attributes[0].Name.Contains("Point"))
                            {
                                var points1 = points.Attributes["Point1"].Value.Split(',');
                                var points2 = points.Attributes["Point2"].Value.Split(',');
                                var points3 = points.Attributes["Point3"].Value.Split(',');
                                pointOnePosX = float.Parse(points1[0], CultureInfo.CreateSpecificCulture("en"));
                                pointOnePosY = float.Parse(points1[1], CultureInfo.CreateSpecificCulture("en"));
                                pointTwoPosX = float.Parse(points2[0], CultureInfo.CreateSpecificCulture("en"));
                                pointTwoPosY = float.Parse(points2[1], CultureInfo.CreateSpecificCulture("en"));
                                pointThreePosX = float.Parse(points3[0], CultureInfo.CreateSpecificCulture("en"));
                                pointThreePosY = float.Parse(points3[1], CultureInfo.CreateSpecificCulture("en"));
                                var geometryEndPoints = new[] { pointOnePosX, pointOnePosY, pointTwoPosX, pointTwoPosY, pointThreePosX, pointThreePosY };
                                var geometryStartPoint = new[] { pointThreePosX, pointThreePosY };
                                segment.Add(geometryStartPoint);
                                segment.Add(geometryEndPoints);
                                lastSegment++;
                            }
                        }

                        // Cubic Bézier children add their three control points as one six-float
                        // triple, but only while fewer than two triples have been counted.
                        if (points.Name == "mssgle:CubicBezierSegment")
                        {
                            if (lastSegment < 2)
                            {
                                var fig = points.Attributes["Point1"].Value.Split(',');
                                var fig1 = points.Attributes["Point2"].Value.Split(',');
                                var fig2 = points.Attributes["Point3"].Value.Split(',');
                                pointOnePosX = float.Parse(fig[0], CultureInfo.CreateSpecificCulture("en"));
                                pointOnePosY = float.Parse(fig[1], CultureInfo.CreateSpecificCulture("en"));
                                pointTwoPosX = float.Parse(fig1[0], CultureInfo.CreateSpecificCulture("en"));
                                pointTwoPosY = float.Parse(fig1[1], CultureInfo.CreateSpecificCulture("en"));
                                pointThreePosX = float.Parse(fig2[0], CultureInfo.CreateSpecificCulture("en"));
                                pointThreePosY = float.Parse(fig2[1], CultureInfo.CreateSpecificCulture("en"));
                                var geometryCubic = new[] { pointOnePosX, pointOnePosY, pointTwoPosX, pointTwoPosY, pointThreePosX, pointThreePosY };

                                segment.Add(geometryCubic);
                            }
                        }

                        // In geometries without exactly three children, each straight segment
                        // contributes only its End point as a two-float entry.
                        if (points.Name == "mssgle:LineSegment")
                        {
                            if (geometry.ChildNodes.Count != 3)
                            {
                                // An edge whose Id contains "Package\" is hidden when the
                                // container named by its title's prefix before '.' is collapsed.
                                if (node.Attributes["Id"].Value.Contains(@"Package\"))
                                {
                                    GetSubstring(node.Attributes["Id"].Value);
                                    var container = m_containers.Find(z => z.Title == GetSubstring(title));
                                    if (container != null)
                                    {
                                        if (container.IsExpanded)
                                            isVisible = true;
                                        else
                                            isVisible = false;
                                    }
                                }

                                var end = points.Attributes["End"].Value.Split(',');
                                endPosX = float.Parse(end[0], CultureInfo.CreateSpecificCulture("en"));
                                endPosY = float.Parse(end[1], CultureInfo.CreateSpecificCulture("en"));
                                float[] geometryEndPoints;
                                geometryEndPoints = new[] { endPosX, endPosY };
                                segment.Add(geometryEndPoints);
                            }
                        }
                    }

                    // StartX/StartY and PosX/PosY both begin at the edge's TopLeft. The segment
                    // values are relative to that corner until UpdateElementProperties adds it.
                    // LogicalAnd receives the dashed flag, which later reaches CreateLine as its
                    // dashed argument.
                    m_pConstraints.Add(new PrecedenceConstraintElement()
                    {
                        Title = title,
                        ParentId = parentId,
                        PosX = posX,
                        PosY = posY,
                        StartX = posX,
                        StartY = posY,
                        Segment = segment,
                        DisplayLevel = displayLevel,
                        IsVisible = isVisible,
                        LogicalAnd = m_dashed,
                        LineColor = lineColor.ToString(),
                        LineDirection = dir
                    });
                }
            }

            m_pConstraints = m_pConstraints.OrderBy(o => o.DisplayLevel).ToList();
            Logger.Info("End creating paths and constraints");

            Logger.Info("End creating elements");

            // Annotations are read last. Their Id must parse as a GUID, or Guid.Parse throws.
            // Their parent comes from the separate ParentId attribute rather than from the Id.
            foreach (XmlNode node in m_graphLayout)
            {
                if (node.Name == "AnnotationLayout")
                {
                    Logger.Info("Start creating annotation");

                    var id = Guid.Parse(node.Attributes["Id"].Value);
                    var idFullName = node.Attributes["ParentId"].Value.Split('\\');
                    var parentId = GetParentId(idFullName, false);
                    var topLeft = node.Attributes["TopLeft"].Value.Split(',');
                    var posX = float.Parse(topLeft[0], CultureInfo.CreateSpecificCulture("en"));
                    var posY = float.Parse(topLeft[1], CultureInfo.CreateSpecificCulture("en"));
                    var size = node.Attributes["Size"].Value.Split(',');
                    var width = float.Parse(size[0], CultureInfo.CreateSpecificCulture("en"));
                    var height = float.Parse(size[1], CultureInfo.CreateSpecificCulture("en"));
                    var text = node.Attributes["Text"].Value;
                    var fontInfo = node.Attributes["FontInfo"].Value;

                    m_annotations.Add(new AnnotationElement()
                    {
                        Id = id,
                        ParentId = parentId,
                        PosX = posX,
                        PosY = posY,
                        Width = width,
                        Height = height,
                        Text = text,
                        FontInfo = fontInfo
                    });
                }
            }
        }

        /// <summary>
        /// Draws a straight line from start to end. On the last segment it also draws a short stub
        /// and an arrow stroke from the end point along the direction. For example, "Left" with end
        /// (100,50) and a stub length L runs the stub to (100-L,50). An empty or "Down" direction
        /// takes the final branch and extends downward in Y.
        /// </summary>
        private void CreateLine(float startX, float startY, float endX, float endY, bool lastSegment, string lineType, bool dashed, string direction)
        {
            var df = new DiagramFormat();

            df.LineFormat(lineType, dashed);

            var p = df.LinePen;
            var p1 = df.ArrowPen;
            var lineEndSegmentLength = df.LineEndSegmentLength;
            var arrowEndSegmentLength = df.ArrowEndSegmentLength;

            PointF shortSegmentEnd;
            PointF arrowSegmentEnd;
            if (direction == "Left")
            {
                shortSegmentEnd = new PointF(endX - lineEndSegmentLength, endY);
                arrowSegmentEnd = new PointF(endX - arrowEndSegmentLength, endY);
            }
            else if (direction == "Right")
            {
                shortSegmentEnd = new PointF(endX + lineEndSegmentLength, endY);
                arrowSegmentEnd = new PointF(endX + arrowEndSegmentLength, endY);
            }
            else if (direction == "Up")
            {
                shortSegmentEnd = new PointF(endX, endY - lineEndSegmentLength);
                arrowSegmentEnd = new PointF(endX, endY - arrowEndSegmentLength);
            }
            else
            {
                shortSegmentEnd = new PointF(endX, endY + lineEndSegmentLength);
                arrowSegmentEnd = new PointF(endX, endY + arrowEndSegmentLength);
            }

            var startPoint1 = new PointF(startX, startY);
            var endPoint2 = new PointF(endX, endY);

            var g = Graphics.FromImage(m_bmp);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawLine(p, startPoint1, endPoint2);
            if (lastSegment)
            {
                g.DrawLine(p, endPoint2, shortSegmentEnd);
                g.DrawLine(p1, endPoint2, arrowSegmentEnd);
            }
        }

        /// <summary>
        /// Reads the segment list by its count and by each entry's index. With one entry, or with
        /// exactly six, each entry becomes its own line from the start point with an arrow.
        /// Otherwise entry 0 is a line from the start point, odd entries with six floats become
        /// curves, and even entries are lines from the previous triple's last point. For example,
        /// [p0, t1, p2] draws start to p0, a curve through t1, then t1's third point to p2 with an
        /// arrow.
        /// </summary>
        private void CreatePrecedenceConstraint(float diffX, float diffY, float startX, float startY, List<float[]> segment, string lineColor, bool dashed, string direction)
        {
            var lastSegment = false;
            var geometryCounts = segment.Count;
            var posX = 0f;
            var posY = 0f;

            // Every line that starts at the constraint's origin uses diffX and diffY, which hold
            // StartX and StartY.
            for (var i = 0;i < geometryCounts; i++)
            {
                if (geometryCounts == 1)
                {
                    startX = diffX;
                    startY = diffY;
                    posX = segment[i][0];
                    posY = segment[i][1];
                    CreateLine(startX, startY, posX, posY, true, lineColor, dashed, direction);
                }
                else if (geometryCounts == 6)
                {
                    startX = diffX;
                    startY = diffY;
                    posX = segment[i][0];
                    posY = segment[i][1];
                    CreateLine(startX, startY, posX, posY, true, lineColor, dashed, direction);
                }
                else if (i == 0)
                {
                    startX = diffX;
                    startY = diffY;
                    posX = segment[i][0];
                    posY = segment[i][1];
                    CreateLine(startX, startY, posX, posY, lastSegment, lineColor, dashed, direction);
                }
                else if (i % 2 == 0 && (geometryCounts == i + 1))
                {
                    var prePointX = segment[i - 1][4];
                    var prePointY = segment[i - 1][5];
                    posX = segment[i][0];
                    posY = segment[i][1];
                    CreateLine(prePointX, prePointY, posX, posY, true, lineColor, dashed, direction);
                }
                else if (i % 2 == 0)
                {
                    var prePointX = segment[i - 1][4];
                    var prePointY = segment[i - 1][5];
                    posX = segment[i][0];
                    posY = segment[i][1];
                    CreateLine(prePointX, prePointY, posX, posY, lastSegment, lineColor, dashed, direction);
                }
                else if (segment[i].Length > 2)
                {
                    CreateCurve(0f, 0f, segment[i], lineColor);
                }
            }
        }

        /// <summary>
        /// Fills the task rectangle, draws its border, writes the wrapped title and places the type
        /// icon 3 and 4 pixels inside the rectangle. It skips drawing when the element is not
        /// visible or when any coordinate or size prints as "NaN".
        /// </summary>
        private void CreateTask(float width, float height, float x, float y, string title, string elementType, bool isVisible, bool isDisabled)
        {
            var df = new DiagramFormat();
            df.TaskFormat(isDisabled, x, y, width, height);

            var g = Graphics.FromImage(m_bmp);
            var pen = df.TaskBorder;
            var font = df.TaskFont;
            var brush = df.TaskFontColor;
            var rect = df.TaskRectangle;
            var textWrap = df.TaskTextWrap;
            var radio = df.TaskBackground;
            var stringFormat = df.TaskStringFormat;

            if (isVisible && IsInputValid(x.ToString(), y.ToString(), width.ToString(), height.ToString()))
            {
                var rectX = Convert.ToInt32(rect.X);
                var rectY = Convert.ToInt32(rect.Y);

                g.FillRectangle(radio, rect);
                g.DrawRectangle(pen, x, y, width, height);
                g.DrawString(title, font, brush, textWrap, stringFormat);
                g.DrawImage(GetIcon(elementType), rectX + 3, rectY + 4);
            }
        }

        /// <summary>
        /// Finds the component whose Name equals elementName and returns its ElementTypeName. For
        /// an empty type name or "DTS.ManagedComponentWrapper", it returns the first ';'-separated
        /// part of ContactInfo instead, so GetIcon can match the component's own identifier. When
        /// no component matches, the result is empty and GetIcon falls back to the empty image.
        /// </summary>
        private string DataFlowType(ElementCollection dfElements, string elementName)
        {
            var dfType = string.Empty;

            foreach (Element element in dfElements)
            {
                if (element.Properties["Name"].Value.ToString() == elementName)
                {
                    dfType = element.ElementTypeName;
                    if (dfType == string.Empty || dfType == "DTS.ManagedComponentWrapper")
                    {
                        return element.Properties["ContactInfo"].Value.ToString().Split(';')[0];
                    }
                }
            }

            return dfType;
        }

        /// <summary>
        /// Painting order sets the stacking: containers, then tasks, then lines, then annotations,
        /// each painted over the ones before. Containers are sorted by depth, so nested ones cover
        /// their parents. A failing task, line or annotation is logged and skipped, but a failing
        /// container stops the whole drawing.
        /// </summary>
        private void DrawElements()
        {
            Logger.Info("Start drawing elements");
            foreach (var container in m_containers)
            {
                CreateContainer(
                    container.HeaderHeight,
                    container.Width,
                    container.Height,
                    container.PosX,
                    container.PosY,
                    container.Title,
                    container.ElementType,
                    container.IsExpanded,
                    container.IsVisible,
                    container.IsDisabled
                );
                Logger.Info("Draw container for " + container.ElementType);
            }

            foreach (var task in m_tasks)
            {
                try
                {
                    CreateTask(
                    task.Width,
                    task.Height,
                    task.PosX,
                    task.PosY,
                    task.Title,
                    task.ElementType,
                    task.IsVisible,
                    task.IsDisabled
                    );
                    Logger.Info("Draw task for " + task.ElementType);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            foreach (var pConstraint in m_pConstraints)
            {
                // Lines inside collapsed or hidden containers are left out entirely.
                if (pConstraint.IsVisible)
                {
                    try
                    {
                        CreatePrecedenceConstraint(
                            pConstraint.StartX,
                            pConstraint.StartY,
                            pConstraint.PosX,
                            pConstraint.PosY,
                            pConstraint.Segment,
                            pConstraint.LineColor,
                            pConstraint.LogicalAnd,
                            pConstraint.LineDirection
                        );
                        Logger.Info($"Draw {pConstraint.LineDirection} line");
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }
            }

            foreach (var annotation in m_annotations)
            {
                try
                {
                    Logger.Info("Draw annotation");
                    CreateAnnotation(annotation);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            Logger.Info("End drawing elements");
        }

        /// <summary>
        /// Sizes the bitmap from the bounds UpdateElementProperties collected, plus the margin. For
        /// example, bounds of 800 by 600 give an 850 by 650 image with a white background. If the
        /// Bitmap constructor throws, for instance for a size that is too large, the error is
        /// logged and m_bmp keeps its earlier value.
        /// </summary>
        private void DrawImage()
        {
            Logger.Info("Start drawing image");

            // Bounds grow by the margin here; m_boundX and m_boundY are reset at the start of each DrawDiagram call.
            m_boundX += m_margin;
            m_boundY += m_margin;

            try
            {
                m_bmp = new Bitmap(m_boundX, m_boundY);
                Logger.Info("Created new bitmap");

                var g = Graphics.FromImage(m_bmp);
                var rect = new RectangleF(0, 0, m_boundX, m_boundY);
                var brush = new SolidBrush(Color.White);

                g.FillRectangle(brush, rect);

                Logger.Info("End drawing image");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Returns the type string that GetIcon matches against, or an empty string when nothing
        /// matches. For control flow, it takes DTS:ExecutableType from the last executable whose
        /// DTS:refId equals refId.
        /// </summary>
        private string ElementType(string refId)
        {
            Logger.Info("Get type of the element");

            var elementType = string.Empty;

            if (m_diagramType == DiagramType.ControlFlow)
            {
                Logger.Info("Get control flow type");

                var xmlNodeDataFlow = m_xmlDocSource.GetElementsByTagName("DTS:Executable");
                foreach (XmlNode item in xmlNodeDataFlow)
                {
                    if (item.Attributes["DTS:refId"].Value == refId)
                        if (item.Attributes["DTS:ExecutableType"] != null)
                            elementType = item.Attributes["DTS:ExecutableType"].Value;
                }
            }
            else
            {
                Logger.Info("Get data flow type");

                // For data flow, the Id path is walked through the executables collection, with
                // the last part naming the pipeline component.
                var refIdArr = refId.Split('\\');
                var nodeName = refIdArr[refIdArr.Length - 1];
                var nodeFullNameLength = refIdArr.Length;

                ElementCollection collection;

                // With three parts or fewer, such as "Package\DFT\Src", the pipeline is searched
                // among the top-level executables by the name "DFT", and its component collection
                // is searched for "Src".
                if (nodeFullNameLength <= 3)
                {
                    foreach (Element item in m_elementCollection["Executables"])
                    {

                        if (item.ElementTypeName == "MainPipe" && item.Properties["Name"].Value.ToString() == refIdArr[1])
                        {
                            collection = item.Elements["ComponentMetaDataCollection"];
                            elementType = DataFlowType(collection, nodeName);
                        }
                    }
                }
                else
                {
                    var elements = m_elementCollection["Executables"];

                    // With deeper paths, such as "Package\Loop\DFT\Src", each part is matched in
                    // turn. A non-pipeline match like "Loop" moves the search into its child
                    // Executables. A pipeline named by the second-to-last part, here "DFT", then
                    // yields the component type.
                    for (var i = 1; i < nodeFullNameLength; i++)
                    {
                        foreach (Element item in elements)
                        {
                            if (item.Properties["Name"].Value.ToString() == refIdArr[i])
                            {
                                if (item.ElementTypeName != "MainPipe")
                                {
                                    elements = item.Elements["Executables"];
                                }
                                else if (item.ElementTypeName == "MainPipe" && item.Properties["Name"].Value.ToString() == refIdArr[refIdArr.Length - 2])
                                {
                                    collection = item.Elements["ComponentMetaDataCollection"];
                                    elementType = DataFlowType(collection, nodeName);
                                }
                            }
                        }
                    }
                }
            }
            return elementType;
        }

        /// <summary>
        /// The digits are the local year, month, day, hour, minute, second and millisecond written
        /// one after another.
        /// </summary>
        private static string GenerateImageName(string elementName, string imgNamePrefix)
        {
            return string.Format("{0}_flow_{1}.png", imgNamePrefix,
                    string.Format("{0}{1}{2}{3}{4}{5}{6}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                        DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond))
                        .Replace(" ", "_");
        }

        /// <summary>
        /// Moves to the first DTS:DesignTimeProperties element and then reads one node further.
        /// Only if that very next node is a CDATA section is its text loaded as its own XML
        /// document. Any other node type leaves m_xmlDoc null.
        /// </summary>
        private void GetDesignTimeProperties(string packageXmlSource)
        {
            Logger.Info("Get design time properties of the package");

            using (var reader = XmlReader.Create(new StringReader(packageXmlSource)))
            {
                reader.MoveToContent();
                reader.ReadToDescendant("DTS:DesignTimeProperties");
                reader.Read();

                if (reader.NodeType == XmlNodeType.CDATA)
                {
                    m_xmlDoc = new XmlDocument();
                    m_xmlDoc.LoadXml(reader.Value);
                }
            }
        }

        /// <summary>
        /// Checks substrings in a fixed order and returns the first match. Longer names must come
        /// before names they contain, for example "DTSTransform.MergeJoin" before
        /// "DTSTransform.Merge". An empty or unmatched type gets the empty image.
        /// </summary>
        private Image GetIcon(string elementType)
        {
            if (elementType.Contains("STOCK:FORLOOP")) return Images.Instance[Png32.ForLoopContainer];
            if (elementType.Contains("STOCK:FOREACHLOOP")) return Images.Instance[Png32.ForeachLoopContainer];
            if (elementType.Contains("STOCK:SEQUENCE")) return Images.Instance[Png32.SequenceContainer];
            if (elementType.Contains("ASExecuteDDLTask")) return Images.Instance[Png32.AnalysisServicesExecuteDdlTask];
            if (elementType.Contains("DTSProcessingTask")) return Images.Instance[Png32.AnalysisServicesProcessingTask];
            if (elementType.Contains("DbMaintenanceBackupTask")) return Images.Instance[Png32.BackUpDatabaseTask];
            if (elementType.Contains("BulkInsertTask")) return Images.Instance[Png32.BulkInsertTask];
            if (elementType.Contains("CdcControlTask")) return Images.Instance[Png32.CdcControlTask];
            if (elementType.Contains("DbMaintenanceCheckIntegrityTask")) return Images.Instance[Png32.CheckDatabaseIntegrityTask];
            // Two different type strings both map to the data flow icon.
            if (elementType.Contains("SSIS.Pipeline.3") || elementType.Contains("Microsoft.Pipeline")) return Images.Instance[Png32.DataFlowTask];
            if (elementType.Contains("DMQueryTask")) return Images.Instance[Png32.DataMiningQueryTask];
            if (elementType.Contains("DataProfilingTask")) return Images.Instance[Png32.DataProfilingTask];
            if (elementType.Contains("SSIS.ExecutePackageTask.3") || elementType.Contains("Microsoft.ExecutePackageTask")) return Images.Instance[Png32.ExecutePackageTask];
            if (elementType.Contains("ExecuteProcess")) return Images.Instance[Png32.ExecuteProcessTask];
            if (elementType.Contains("DbMaintenanceExecuteAgentJobTask")) return Images.Instance[Png32.ExecuteSqlServerAgentJobTask];
            if (elementType.Contains("ExecuteSQLTask")) return Images.Instance[Png32.ExecuteSqlTask];
            if (elementType.Contains("DbMaintenanceTSQLExecuteTask")) return Images.Instance[Png32.ExecuteTsqlStatementTask];
            if (elementType.Contains("ExpressionTask")) return Images.Instance[Png32.ExpressionTask];
            if (elementType.Contains("FileSystemTask")) return Images.Instance[Png32.FileSystemTask];
            if (elementType.Contains("FtpTask")) return Images.Instance[Png32.FtpTask];
            if (elementType.Contains("DbMaintenanceHistoryCleanupTask")) return Images.Instance[Png32.HistoryCleanupTask];
            if (elementType.Contains("DbMaintenanceFileCleanupTask")) return Images.Instance[Png32.MaintenanceCleanupTask];
            if (elementType.Contains("MessageQueueTask")) return Images.Instance[Png32.MessageQueueTask];
            if (elementType.Contains("DbMaintenanceNotifyOperatorTask")) return Images.Instance[Png32.NotifyOperatorTask];
            if (elementType.Contains("DbMaintenanceReindexTask")) return Images.Instance[Png32.RebuildIndexTask];
            if (elementType.Contains("DbMaintenanceDefragmentIndexTask")) return Images.Instance[Png32.ReorganizeIndexTask];
            if (elementType.Contains("ScriptTask")) return Images.Instance[Png32.ScriptTask];
            if (elementType.Contains("SendMailTask")) return Images.Instance[Png32.SendMailTask];
            if (elementType.Contains("DbMaintenanceShrinkTask")) return Images.Instance[Png32.ShrinkDatabaseTask];
            if (elementType.Contains("TransferDatabaseTask")) return Images.Instance[Png32.TransferDatabaseTask];
            if (elementType.Contains("TransferErrorMessagesTask")) return Images.Instance[Png32.TransferErrorMessageTask];
            if (elementType.Contains("TransferJobsTask")) return Images.Instance[Png32.TransferJobsTask];
            if (elementType.Contains("TransferLoginsTask")) return Images.Instance[Png32.TransferLoginsTask];
            if (elementType.Contains("TransferStoredProceduresTask")) return Images.Instance[Png32.TransferMasterStoredProceduresTask];
            if (elementType.Contains("TransferSqlServerObjectsTask")) return Images.Instance[Png32.TransferSqlServerObjectsTask];
            if (elementType.Contains("DbMaintenanceUpdateStatisticsTask")) return Images.Instance[Png32.UpdateStatisticsTask];
            if (elementType.Contains("WebServiceTask")) return Images.Instance[Png32.WebServiceTask];
            if (elementType.Contains("WmiDataReaderTask")) return Images.Instance[Png32.WmiDataReaderTask];
            if (elementType.Contains("WmiEventWatcherTask")) return Images.Instance[Png32.WmiEventWatcherTask];
            if (elementType.Contains("XMLTask")) return Images.Instance[Png32.XmlTask];
            if (elementType.Contains("DTSAdapter.OLEDBDestination")) return Images.Instance[Png32.OleDbDestination];
            if (elementType.Contains("DTSAdapter.ExcelDestination")) return Images.Instance[Png32.ExcelDestination];
            if (elementType.Contains("DTSAdapter.OLEDBSource")) return Images.Instance[Png32.OleDbSource];
            if (elementType.Contains("DTSAdapter.ExcelSource")) return Images.Instance[Png32.ExcelSource];
            if (elementType.Contains("DTSAdapter.FlatFileSource")) return Images.Instance[Png32.FlatFileSource];
            if (elementType.Contains("DTSAdapter.FlatFileDestination")) return Images.Instance[Png32.FlatFileDestination];
            if (elementType.Contains("DTSTransform.Aggregate")) return Images.Instance[Png32.Aggregate];
            if (elementType.Contains("DTSTransform.ConditionalSplit")) return Images.Instance[Png32.ConditionalSplit];
            if (elementType.Contains("DTSTransform.DataConvert")) return Images.Instance[Png32.DataConversion];
            if (elementType.Contains("DTSTransform.DerivedColumn")) return Images.Instance[Png32.DerivedColumn];
            if (elementType.Contains("DTSTransform.Lookup")) return Images.Instance[Png32.Lookup];
            if (elementType.Contains("DTSTransform.MergeJoin")) return Images.Instance[Png32.MergeJoin];
            if (elementType.Contains("DTSTransform.Merge")) return Images.Instance[Png32.Merge];
            if (elementType.Contains("DTSTransform.Multicast")) return Images.Instance[Png32.Multicast];
            if (elementType.Contains("DTSTransform.OLEDBCommand")) return Images.Instance[Png32.OleDbCommand];
            if (elementType.Contains("DTSTransform.RowCount")) return Images.Instance[Png32.RowCount];
            if (elementType.Contains("ScriptComponentHost")) return Images.Instance[Png32.ScriptComponent];
            if (elementType.Contains("DTSTransform.SCD")) return Images.Instance[Png32.SlowlyChangingDimension];
            if (elementType.Contains("DTSTransform.Sort")) return Images.Instance[Png32.Sort];
            if (elementType.Contains("DTSTransform.UnionAll")) return Images.Instance[Png32.UnionAll];
            if (elementType.Contains("DTSTransform.Lineage")) return Images.Instance[Png32.Audit];
            if (elementType.Contains("DTSTransform.Cache")) return Images.Instance[Png32.CacheTransform];
            if (elementType.Contains("CdcSplitterComponent")) return Images.Instance[Png32.CdcSplitter];
            if (elementType.Contains("DTSTransform.CharacterMap")) return Images.Instance[Png32.CharacterMap];
            if (elementType.Contains("DTSTransform.CopyMap")) return Images.Instance[Png32.CopyColumn];
            if (elementType.Contains("MSMDPP.PXPipelineDMQuery")) return Images.Instance[Png32.DataMiningQuery];
            if (elementType.Contains("DataCorrectionComponent")) return Images.Instance[Png32.DqsCleansing];
            if (elementType.Contains("TxFileExtractor.Extractor")) return Images.Instance[Png32.ExportColumn];
            if (elementType.Contains("DTSTransform.GroupDups")) return Images.Instance[Png32.FuzzyGrouping];
            if (elementType.Contains("DTSTransform.BestMatch")) return Images.Instance[Png32.FuzzLookup];
            if (elementType.Contains("TxFileInserter.Inserter")) return Images.Instance[Png32.ImportColumn];
            if (elementType.Contains("DTSTransform.PctSampling")) return Images.Instance[Png32.PercentageSampling];
            if (elementType.Contains("DTSTransform.Pivot")) return Images.Instance[Png32.Pivot];
            if (elementType.Contains("DTSTransform.RowSampling")) return Images.Instance[Png32.RowSampling];
            if (elementType.Contains("DTSTransform.TermExtraction")) return Images.Instance[Png32.TeamExtraction];
            if (elementType.Contains("DTSTransform.TermLookup")) return Images.Instance[Png32.TeamLookup];
            if (elementType.Contains("DTSTransform.UnPivot")) return Images.Instance[Png32.Unpivot];
            if (elementType.Contains("DataReaderSourceAdapter")) return Images.Instance[Png32.AdoNetSource];
            if (elementType.Contains("CdcSourceComponent")) return Images.Instance[Png32.CdcSource];
            if (elementType.Contains("ODBC Source")) return Images.Instance[Png32.OdbcSource];
            if (elementType.Contains("DTSAdapter.RawSource")) return Images.Instance[Png32.RawFileSource];
            if (elementType.Contains("XmlSourceAdapter")) return Images.Instance[Png32.XmlSource];
            if (elementType.Contains("ADONETDestination")) return Images.Instance[Png32.AdoNetDestination];
            if (elementType.Contains("MSMDPP.PXPipelineProcessDM")) return Images.Instance[Png32.DataMiningModelTraining];
            if (elementType.Contains("DataReaderDestinationAdapter")) return Images.Instance[Png32.Datareorderdest];
            if (elementType.Contains("MSMDPP.PXPipelineProcessDimension")) return Images.Instance[Png32.DimensionProcessing];
            if (elementType.Contains("ODBC Destination")) return Images.Instance[Png32.OdbcDestination];
            if (elementType.Contains("MSMDPP.PXPipelineProcessPartition")) return Images.Instance[Png32.PartitionProcessing];
            if (elementType.Contains("DTSAdapter.RawDestination")) return Images.Instance[Png32.RawFileDestination];
            if (elementType.Contains("DTSAdapter.RecordsetDestination")) return Images.Instance[Png32.RecordsetDestination];
            if (elementType.Contains("SqlCEDestinationAdapter")) return Images.Instance[Png32.SqlServerCompactDestination];
            if (elementType.Contains("DTSAdapter.SQLServerDestination")) return Images.Instance[Png32.SqlServerDestination];
            if (elementType.Contains("Oracle Source")) return Images.Instance[Png32.OracleSource];
            if (elementType.Contains("Oracle Destination")) return Images.Instance[Png32.OracleDestination];

            return Images.Instance[Png32.Empty];
        }

        /// <summary>
        /// Compares the end connector with the end point. With equal X, a larger connector Y gives
        /// "Down" and anything else gives "Up". With equal Y, a larger connector X gives "Right"
        /// and anything else gives "Left". When both coordinates differ, the result is "Right". For
        /// example, a connector at (0,25) and an end at (0,10) give "Down".
        /// </summary>
        private string GetLineDirection(string endConnectorPoints, string endPoints)
        {
            Logger.Info("Get line direction");

            // Either null markup form means there is no end point, and the empty direction makes
            // CreateLine use its final, downward branch.
            if (endConnectorPoints == @"{assembly:Null}" || endPoints == @"{assembly:Null}" || endConnectorPoints == @"{x:Null}" || endPoints == @"{x:Null}")
            {
                return string.Empty;
            }

            var dir = "Right";

            var endConnectorPointsArr = endConnectorPoints.Split(',');
            var endPointsArr = endPoints.Split(',');

            var endConnectorPointX = float.Parse(endConnectorPointsArr[0], CultureInfo.CreateSpecificCulture("en"));
            var endConnectorPointY = float.Parse(endConnectorPointsArr[1], CultureInfo.CreateSpecificCulture("en"));
            var endPointsX = float.Parse(endPointsArr[0], CultureInfo.CreateSpecificCulture("en"));
            var endPointsY = float.Parse(endPointsArr[1], CultureInfo.CreateSpecificCulture("en"));

            if (endConnectorPointX == endPointsX)
            {
                if (endConnectorPointY > endPointsY)
                {
                    return "Down";
                }

                return "Up";
            }
            if (endConnectorPointY == endPointsY)
            {
                if (endConnectorPointX > endPointsX)
                {
                    return "Right";
                }

                return "Left";
            }
            return dir;
        }

        /// <summary>
        /// Finds the constraint or path whose reference attribute equals refId and turns it into a
        /// line type. It sets m_dashed only when a match is found, so without a match the flag
        /// keeps its previous value.
        /// </summary>
        private LineType GetLineType(string refId)
        {
            Logger.Info("Get line type");

            var nodeName = string.Empty;
            var childNodeName = string.Empty;
            var outputSourceId = string.Empty;

            if (m_diagramType == DiagramType.ControlFlow)
            {
                nodeName = "DTS:PrecedenceConstraint";
                childNodeName = "DTS:refId";
            }
            else
            {
                nodeName = "path";
                childNodeName = "refId";
            }

            var xmlNodeDataFlow = m_xmlDocSource.GetElementsByTagName(nodeName);
            foreach (XmlNode item in xmlNodeDataFlow)
            {
                if (item.Attributes[childNodeName].Value == refId)
                {
                    if (m_diagramType == DiagramType.ControlFlow)
                    {
                        // A dashed line is used unless DTS:LogicalAnd is exactly "True".
                        if (item.Attributes["DTS:LogicalAnd"] != null && item.Attributes["DTS:LogicalAnd"].Value == "True")
                            m_dashed = false;
                        else
                            m_dashed = true;
                        // DTS:Value "2" gives Completion, "1" gives Failure, and a missing
                        // attribute gives Success. Any other value keeps the search going, and it
                        // ends in Success.
                        if (item.Attributes["DTS:Value"] != null)
                        {
                            if (item.Attributes["DTS:Value"].Value == "2")
                                return LineType.Completion;

                            if (item.Attributes["DTS:Value"].Value == "1")
                                return LineType.Failure;
                        }
                        else
                            return LineType.Success;
                    }
                    else if (m_diagramType == DiagramType.DataFlow)
                    {
                        m_dashed = false;
                        if (item.Attributes[childNodeName] != null)
                        {
                            if (item.Attributes[childNodeName].Value == refId)
                            {
                                // A data flow path's startId names the output it comes from. An
                                // output carrying an isErrorOut attribute, whatever its value,
                                // makes the path a Failure line; every other matched path is drawn
                                // as Output.
                                outputSourceId = item.Attributes["startId"].Value;
                            }
                        }

                        var attrNodes = m_xmlDocSource.GetElementsByTagName("output");
                        foreach (XmlNode item1 in attrNodes)
                        {
                            if (item1.Attributes["refId"].Value == outputSourceId)
                            {
                                if (item1.Attributes["isErrorOut"] != null)
                                    return LineType.Failure;
                            }
                        }

                        return LineType.Output;
                    }
                }
            }

            return LineType.Success;
        }

        /// <summary>
        /// For elements, returns the second-to-last part when there are more than two parts, so
        /// "Package\Seq\Task" gives "Seq" and top-level items give null. For constraints, returns
        /// the last part up to its first '.' whenever there is more than one part.
        /// </summary>
        private string GetParentId(string[] idFullName, bool isConstraint)
        {
            Logger.Info("Get parent id");

            if (isConstraint)
            {
                if (idFullName.Length > 1)
                    return idFullName[idFullName.Length - 1].Split('.')[0];
                return null;
            }

            if (idFullName.Length > 2)
                return idFullName[idFullName.Length - 2];
            return null;
        }

        /// <summary>
        /// Returns the DTS:Disabled value of the first executable whose DTS:refId matches and has
        /// that attribute, otherwise false. Nodes with no attributes or no refId are logged and
        /// passed over.
        /// </summary>
        private bool IsDisabled(string refId)
        {
            var xmlNodesDimensionProcessing = m_xmlDocSource.GetElementsByTagName("DTS:Executable");

            foreach (XmlNode item in xmlNodesDimensionProcessing)
            {
                if (item.Attributes == null)
                {
                    Logger.Error(item.Name + "has null attributes.");
                }
                else if (item.Attributes["DTS:refId"] == null)
                {
                    Logger.Error(item.Name + "has null DTS:refId attribute.");
                }
                else if (item.Attributes["DTS:refId"].Value == refId)
                {
                    if (item.Attributes["DTS:Disabled"] != null)
                        return Convert.ToBoolean(item.Attributes["DTS:Disabled"].Value);
                }
            }

            return false;
        }

        /// <summary>
        /// Floats are passed as their string forms, and any one printing as "NaN" makes the input
        /// invalid.
        /// </summary>
        private bool IsInputValid(string x, string y, string width, string height)
        {
            if ((x == "NaN" || y == "NaN") || (width == "NaN" || height == "NaN"))
                return false;
            return true;
        }

        /// <summary>
        /// Returns the DTS:refId of the last executable whose DTS:DTSID equals elementId, or an
        /// empty string when none matches.
        /// </summary>
        private string ReferenceId(string elementId)
        {
            Logger.Info("Get reference id of the package element");

            var selectedElementId = string.Empty;

            var xmlNodesElementId = m_xmlDocSource.GetElementsByTagName("DTS:Executable");
            foreach (XmlNode item in xmlNodesElementId)
            {
                if (item.Attributes == null)
                {
                    Logger.Error($"{item.Name}has null attributes.");
                    continue;
                }
                var idAttr = item.Attributes["DTS:DTSID"];
                if (idAttr != null && idAttr.Value == elementId)
                    selectedElementId = item.Attributes["DTS:refId"].Value;
            }

            return selectedElementId;
        }

        /// <summary>
        /// Removes the backslash in "\}" so the later split on '\' does not cut a name there. For
        /// example, "A\B\}C" becomes "A\B}C" and splits into "A" and "B}C".
        /// </summary>
        private static string SanitizeObjectName(string objectName)
        {
            return objectName.Replace("\\}", "}");
        }

        /// <summary>
        /// A save failure, including a missing bitmap, is logged and printed to the console and is
        /// not passed on to the caller.
        /// </summary>
        private void SaveImage(string imgPath)
        {
            Logger.Info("Try save diagram image");

            try
            {
                m_bmp.Save(imgPath);
                Logger.Info("Diagram image saved");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Bounds only grow. Each one is the largest right or bottom edge seen, truncated to an
        /// int. For example, x=10.7 and width=100 give 110.
        /// </summary>
        private void UpdateBounds(float x, float y, float width, float height)
        {
            Logger.Info("Update bounds");

            var maxX = (int)(x + width);
            var maxY = (int)(y + height);
            if (maxX > m_boundX)
                m_boundX = maxX;
            if (maxY > m_boundY)
                m_boundY = maxY;
        }

        /// <summary>
        /// Converts every element from parent-relative to absolute coordinates and collects the
        /// image bounds. A nested element is offset by its parent's absolute left edge and by the
        /// parent's top plus header height. Because containers are sorted by depth, each parent is
        /// already absolute when its children are reached. For example, a parent at (20,30) with
        /// header 40 moves a child at (10,5) to (30,75).
        /// </summary>
        private void UpdateElementProperties()
        {
            Logger.Info("Start element update");

            Logger.Info("Start container update");

            foreach (var container in m_containers)
            {
                int parentDisplayLevel;
                float preformatPosX;
                float preformatPosY;
                bool isParentExpanded;
                if (container.ParentId != null)
                {
                    parentDisplayLevel = container.DisplayLevel - 1;
                    // The parent is the container whose title matches ParentId at one level
                    // shallower. One must exist, because its fields are read without a null check.
                    var parentContainer = m_containers.Find(
                        x => x.Title == container.ParentId && x.DisplayLevel == parentDisplayLevel);
                    preformatPosX = parentContainer.PosX;
                    preformatPosY = parentContainer.PosY + parentContainer.HeaderHeight;
                    isParentExpanded = parentContainer.IsExpanded;
                    // A child inside a hidden parent is hidden too, even if the parent is marked
                    // expanded, and disabling is also passed down from parent to child.
                    if (!parentContainer.IsVisible)
                        isParentExpanded = false;
                    if (parentContainer.IsDisabled)
                        container.IsDisabled = true;
                }
                else
                {
                    preformatPosX = 0f;
                    preformatPosY = 0f;
                    isParentExpanded = true;
                }

                container.IsVisible = isParentExpanded;
                container.PosX += preformatPosX;
                container.PosY += preformatPosY;

                // A collapsed container adds only its header height to the bounds.
                var bottomHeight = container.Height + container.HeaderHeight;
                if (!container.IsExpanded)
                    bottomHeight = container.HeaderHeight;

                if (container.IsVisible)
                    UpdateBounds(container.PosX, container.PosY, container.Width, bottomHeight);
            }

            Logger.Info("End container update");

            Logger.Info("Start task update");

            foreach (var task in m_tasks)
            {
                int parentDisplayLevel;
                float preformatPosX;
                float preformatPosY;
                bool isParentExpanded;
                // Data flow tasks are never offset by a container, and they always count toward
                // the bounds even when not visible.
                if (task.ParentId != null && m_diagramType == DiagramType.ControlFlow)
                {
                    parentDisplayLevel = task.DisplayLevel - 1;
                    var parentContainer = m_containers.Find(
                        x => x.Title == task.ParentId && x.DisplayLevel == parentDisplayLevel);
                    preformatPosX = parentContainer.PosX;
                    preformatPosY = parentContainer.PosY + parentContainer.HeaderHeight;
                    isParentExpanded = parentContainer.IsExpanded;
                    if (!parentContainer.IsVisible)
                        isParentExpanded = false;
                    if (parentContainer.IsDisabled)
                        task.IsDisabled = true;
                }
                else
                {
                    preformatPosX = 0f;
                    preformatPosY = 0f;
                    isParentExpanded = true;
                }

                task.IsVisible = isParentExpanded;
                task.PosX += preformatPosX;
                task.PosY += preformatPosY;

                if (task.IsVisible || m_diagramType == DiagramType.DataFlow)
                    UpdateBounds(task.PosX, task.PosY, task.Width, task.Height);
            }

            Logger.Info("End task update");

            Logger.Info("Start line update");

            // Lines move with their parent but do not extend the bounds. Only containers, tasks
            // and annotations size the image.
            foreach (var pConstraint in m_pConstraints)
            {
                int parentDisplayLevel;
                float preformatPosX;
                float preformatPosY;
                bool isParentExpanded;
                if (pConstraint.ParentId != null && m_diagramType == DiagramType.ControlFlow)
                {
                    parentDisplayLevel = pConstraint.DisplayLevel - 1;
                    var parentContainer = m_containers.Find(
                        x => x.Title == pConstraint.ParentId && x.DisplayLevel == parentDisplayLevel);
                    preformatPosX = parentContainer.PosX;
                    preformatPosY = parentContainer.PosY + parentContainer.HeaderHeight;
                    isParentExpanded = parentContainer.IsExpanded;
                    if (!parentContainer.IsVisible)
                        isParentExpanded = false;
                }
                else
                {
                    preformatPosX = 0f;
                    preformatPosY = 0f;
                    isParentExpanded = true;
                }

                // Segment points are relative to the edge's own TopLeft. Both that corner and the
                // parent offset are added, so with parent offset (30,75), TopLeft (100,200) and
                // point (0,50), the point becomes (130,325).
                var preformatStartX = preformatPosX + pConstraint.StartX;
                var preformatStartY = preformatPosY + pConstraint.StartY;

                // The arrays are changed in place, which is why CreateElements builds new ones for
                // each DrawDiagram call.
                foreach (var segment in pConstraint.Segment)
                {
                    if (segment.Length == 2)
                    {
                        segment[0] += preformatStartX;
                        segment[1] += preformatStartY;
                    }
                    else if (segment.Length == 6)
                    {
                        segment[0] += preformatStartX;
                        segment[1] += preformatStartY;
                        segment[2] += preformatStartX;
                        segment[3] += preformatStartY;
                        segment[4] += preformatStartX;
                        segment[5] += preformatStartY;
                    }
                }

                // After this step a line is shown only when its parent container is expanded and
                // visible, or when it has no parent.
                pConstraint.IsVisible = isParentExpanded;
                pConstraint.PosX += preformatPosX;
                pConstraint.PosY += preformatPosY;
                pConstraint.StartX += preformatPosX;
                pConstraint.StartY += preformatPosY;
            }
            // Annotations are not offset by their parent. They only extend the bounds, using their
            // stored position and size.
            foreach (var annotation in m_annotations)
            {
                UpdateBounds(annotation.PosX, annotation.PosY, annotation.Width, annotation.Height);
            }

            Logger.Info("End line update");

            Logger.Info("End element update");
        }
    }
}
