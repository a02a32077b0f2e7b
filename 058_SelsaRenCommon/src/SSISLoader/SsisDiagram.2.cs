/*
 * Renders a package's control-flow or data-flow layout as a PNG file. The constructor keeps the
 * whole package XML for lookups and parses the designer layout stored as CDATA into a second
 * document. DrawDiagram then runs a fixed pipeline over shared instance state. First it selects
 * the layout node. CreateElements reads the ContainerLayout, NodeLayout, EdgeLayout and
 * AnnotationLayout children into lists with positions relative to their parent.
 * UpdateElementProperties makes those positions absolute, passes visibility and disabled state
 * down the hierarchy and grows the image bounds. DrawImage sizes a white bitmap to those bounds,
 * DrawElements paints onto it and SaveImage writes it out. Each step reads fields the one before
 * it set, so the order of these calls matters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Draws a package's control-flow or data-flow diagram as a PNG. Layout comes from the designer
    /// XML stored in the package's DTS:DesignTimeProperties, and element types and flags come from
    /// the package XML. Each call to DrawDiagram starts from empty element lists and bounds.
    /// </summary>
    public class SsisDiagram
    {
        #region Private Members

        /// <summary>
        /// Created by DrawImage and painted by every Create method through its own Graphics; a
        /// successful DrawImage replaces it, and a failed one leaves the previous bitmap in place.
        /// </summary>
        private Bitmap m_bmp;

        /// <summary>
        /// Designer layout parsed from the CDATA after DTS:DesignTimeProperties; stays null when
        /// that CDATA is not found, and DrawDiagram then returns an empty name.
        /// </summary>
        private XmlDocument m_xmlDoc;

        /// <summary>
        /// The complete package XML, searched by DTS:Executable, DTS:PrecedenceConstraint, path and
        /// output tags to find types, disabled flags and line kinds by refId.
        /// </summary>
        private XmlDocument m_xmlDocSource;

        /// <summary>
        /// Parent node whose children are the layout entries walked by CreateElements; DrawDiagram
        /// sets it before each diagram.
        /// </summary>
        private XmlNode m_graphLayout;

        //Define the bounds of the image.
        private int m_boundX;
        /// <summary>
        /// Right and bottom extents found so far by UpdateBounds, truncated to whole pixels;
        /// DrawDiagram resets both to zero and DrawImage adds the margin.
        /// </summary>
        private int m_boundY;
        /// <summary>
        /// Written by GetLineType and copied into LogicalAnd straight after in CreateElements; when
        /// GetLineType finds no matching node it keeps the value from the previous edge.
        /// </summary>
        private bool m_dashed;
        /// <summary>
        /// Set by DrawDiagram before any lookup; it switches how ElementType and GetLineType search
        /// and whether tasks and lines are offset by a parent container.
        /// </summary>
        private DiagramType m_diagramType;

        private ElementCollection m_executables;

        /// <summary>
        /// Keyed by collection name; ElementType reads its "Executables" entry to walk down to
        /// data-flow components.
        /// </summary>
        private ElementCollectionHashTable m_elementCollection;

        #endregion

        #region Public Members

        public ElementCollection constraintElements { get; set; }
        public ElementCollection executableCollection { get; set; }

        /// <summary>
        /// The four element lists are cleared at the start of each DrawDiagram; after
        /// CreateElements the first three are ordered by DisplayLevel.
        /// </summary>
        private List<ContainerElement> m_containers = new List<ContainerElement>();
        private List<TaskElement> m_tasks = new List<TaskElement>();
        private List<PrecedenceConstraintElement> m_pConstraints = new List<PrecedenceConstraintElement>();
        private List<AnnotationElement> m_annotations = new List<AnnotationElement>();
        /// <summary>
        /// Pixels added to both bounds in DrawImage, so the bitmap extends beyond the furthest
        /// element edge.
        /// </summary>
        private int m_margin = 50;
        #endregion

        #region Enums

        /// <summary>
        /// Chooses which layout node DrawDiagram reads and which XML elements describe the lines.
        /// </summary>
        public enum DiagramType
        {
            ControlFlow,
            DataFlow
        }

        /// <summary>
        /// Carried as its name string in LineColor and compared by name in DiagramFormat.LineFormat
        /// and CreateCurve; Output is produced only for data-flow paths.
        /// </summary>
        private enum LineType
        {
            Success,
            Failure,
            Completion,
            Output
        }

        private enum LineStyle
        {
            Solid,
            Dashed
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Both parses take the same XML text, once into an XmlDocument and once through a
        /// forward-only reader; malformed XML throws from LoadXml before the design-time read
        /// happens.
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

        #endregion

        #region Setup Graphic properties

        /// <summary>
        /// Moves to the first DTS:DesignTimeProperties element below the root and then reads
        /// exactly one node. Only when that node is CDATA is its text loaded as the layout
        /// document. If the element is missing, or its first content is anything else such as
        /// whitespace, m_xmlDoc keeps its earlier value, which is null on a new instance.
        /// </summary>
        private void GetDesignTimeProperties(string packageXmlSource)
        {
            Logger.Info("Get design time properties of the package");

            using (XmlReader reader = XmlReader.Create(new StringReader(packageXmlSource)))
            {
                reader.MoveToContent();

                // -- we can read directly below the root node
                reader.ReadToDescendant("DTS:DesignTimeProperties");
                // Steps from the element's start tag onto its first child node, which is the one
                // tested for CDATA.
                reader.Read();

                if (reader.NodeType == XmlNodeType.CDATA)
                {
                    m_xmlDoc = new XmlDocument();
                    m_xmlDoc.LoadXml(reader.Value);
                }
            }
        }

        /// <summary>
        /// Returns the type text used to choose an icon, or an empty string when nothing matches.
        /// For control flow it scans every DTS:Executable and keeps the DTS:ExecutableType of the
        /// last one whose DTS:refId equals refId. For data flow, refId is read as a
        /// backslash-separated path whose last part is the component name and whose earlier parts
        /// name containers and the pipeline holding it.
        /// </summary>
        private string ElementType(string refId)
        {
            Logger.Info("Get type of the element");

            string type = string.Empty;

            if (m_diagramType == DiagramType.ControlFlow)
            {
                Logger.Info("Get control flow type");

                foreach (XmlNode node in m_xmlDocSource.GetElementsByTagName("DTS:Executable"))
                {
                    // Reads DTS:refId without a null check, so an Executable lacking that
                    // attribute throws a NullReferenceException here.
                    if (node.Attributes["DTS:refId"].Value == refId)
                    {
                        if (node.Attributes["DTS:ExecutableType"] != null)
                        {
                            type = node.Attributes["DTS:ExecutableType"].Value;
                        }
                    }
                }
            }
            else
            {
                Logger.Info("Get data flow type");

                // For an id such as "Package\Load\Source", the parts are "Package", "Load" and
                // "Source", so elementName is "Source" and pathLevel is 3.
                var pathStructure = refId.Split('\\');
                var elementName = pathStructure[pathStructure.Length - 1];
                int pathLevel = pathStructure.Length;

                // With three parts or fewer the pipeline is taken to be a top-level executable
                // named by the second part; in the example above, the MainPipe named "Load" is
                // searched for a component named "Source".
                if (pathLevel <= 3)
                {
                    foreach (Element e1 in m_elementCollection["Executables"])
                    {
                        if (e1.ElementTypeName == "MainPipe")
                        {
                            if (e1.Properties["Name"].Value.ToString() == pathStructure[1])
                            {
                                var collection = e1.Elements["ComponentMetaDataCollection"];
                                type = DataFlowType(collection, elementName);
                            }
                        }
                    }
                }
                else
                {
                    // Deeper paths descend one level per part. For "Package\Seq\Load\Source", i=1
                    // matches "Seq", which is not a pipeline, so toSearch becomes its Executables.
                    // At i=2 the MainPipe named "Load" equals the second-to-last part and yields
                    // the type. The foreach keeps enumerating the collection it started with; a
                    // reassigned toSearch is used from the next level on.
                    var toSearch = m_elementCollection["Executables"];

                    for (int i = 1; i < pathLevel; i++)
                    {
                        foreach (Element e1 in toSearch)
                        {
                            if (e1.Properties["Name"].Value.ToString() == pathStructure[i])
                            {
                                if (e1.ElementTypeName != "MainPipe")
                                {
                                    toSearch = e1.Elements["Executables"];
                                }
                                else if (e1.ElementTypeName == "MainPipe" &&
                                         e1.Properties["Name"].Value.ToString() == pathStructure[pathStructure.Length - 2])
                                {
                                    var collection = e1.Elements["ComponentMetaDataCollection"];
                                    type = DataFlowType(collection, elementName);
                                }
                            }
                        }
                    }
                }
            }
            return type;
        }

        /// <summary>
        /// Scans the pipeline's component metadata for elements whose Name equals elementName. A
        /// later match overwrites an earlier one. A matching element with an empty type name or
        /// "DTS.ManagedComponentWrapper" returns at once the first semicolon-separated field of its
        /// ContactInfo; for ContactInfo "A;B;C" that is "A".
        /// </summary>
        private string DataFlowType(ElementCollection dfElements, string elementName)
        {
            string type = string.Empty;
            foreach (Element element in dfElements)
            {
                if (element.Properties["Name"].Value.ToString() == elementName)
                {
                    type = element.ElementTypeName;

                    if (type == string.Empty || type == "DTS.ManagedComponentWrapper")
                    {
                        return element.Properties["ContactInfo"].Value.ToString().Split(';')[0];
                    }
                }
            }
            return type;
        }

        /// <summary>
        /// The first DTS:Executable whose DTS:refId matches and which carries DTS:Disabled decides
        /// the result. Convert.ToBoolean accepts "True" or "False" in any case and throws
        /// FormatException on other text. Executables without attributes or without a refId are
        /// logged and skipped, and no match yields false.
        /// </summary>
        private bool IsDisabled(string refId)
        {
            foreach (XmlNode node in m_xmlDocSource.GetElementsByTagName("DTS:Executable"))
            {
                if (node.Attributes == null)
                {
                    Logger.Error(node.Name + "has null attributes.");
                    continue;
                }
                else
                {
                    if (node.Attributes["DTS:refId"] == null)
                    {
                        Logger.Error(node.Name + "has null DTS:refId attribute.");
                        continue;
                    }
                    else
                    {
                        if (node.Attributes["DTS:refId"].Value == refId)
                        {
                            if (node.Attributes["DTS:Disabled"] != null)
                            {
                                return Convert.ToBoolean(node.Attributes["DTS:Disabled"].Value);
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Translates a DTS:DTSID into its DTS:refId by scanning every DTS:Executable; the last
        /// match wins and no match gives an empty string. A matching node that lacks DTS:refId
        /// throws a NullReferenceException. DrawDiagram uses the result to pick the data-flow
        /// TaskHost.
        /// </summary>
        private string ReferenceId(string elementId)
        {
            Logger.Info("Get reference id of the package element");

            string refId = string.Empty;

            //Find element ID
            foreach (XmlNode node in m_xmlDocSource.GetElementsByTagName("DTS:Executable"))
            {
                if (node.Attributes == null)
                {
                    Logger.Error(node.Name + "has null attributes.");
                    continue;
                }
                else
                {
                    XmlAttribute att = node.Attributes["DTS:DTSID"];
                    if (att != null)
                    {
                        if (att.Value == elementId)
                        {
                            refId = node.Attributes["DTS:refId"].Value;
                        }
                    }
                }
            }
            return refId;
        }

        #endregion

        #region Create Elements to be Documented

        /// <summary>
        /// Makes four separate passes over the layout children, one per node name, so every
        /// container exists before the edge pass looks containers up to decide line visibility.
        /// Positions stored here are still relative to the parent container;
        /// UpdateElementProperties turns them into absolute ones. Numbers are parsed with the "en"
        /// culture, so "120.5,40" reads as 120.5 and 40 whatever the machine culture is.
        /// </summary>
        private void CreateElements()
        {
            Logger.Info("Start creating elements");

            //Find element Layout
            foreach (XmlNode node in m_graphLayout)
            {

                if (node.Name == "ContainerLayout")
                {
                    Logger.Info("Start creating containers");

                    // Removing the backslash of an escaped "\}" keeps that brace from being taken
                    // as a path separator by the split.
                    string[] idFullName = SanitizeObjectName(node.Attributes["Id"].Value).Split('\\');
                    string title = idFullName[idFullName.Length - 1];
                    // The raw, unsanitized id is kept because IsDisabled and ElementType compare
                    // it with refId values from the package XML.
                    string id = node.Attributes["Id"].Value;
                    string parentId = GetParentId(idFullName, false);

                    string[] positionX_Y = node.Attributes["TopLeft"].Value.Split(',');
                    float posX = float.Parse(positionX_Y[0], CultureInfo.CreateSpecificCulture("en"));
                    float posY = float.Parse(positionX_Y[1], CultureInfo.CreateSpecificCulture("en"));

                    string[] widthHeight = node.Attributes["PanelSize"].Value.Split(',');

                    float width = float.Parse(widthHeight[0], CultureInfo.CreateSpecificCulture("en"));
                    float height = float.Parse(widthHeight[1], CultureInfo.CreateSpecificCulture("en"));
                    // HeaderHeight is kept separately because children are positioned below the
                    // header, not below the container's top edge.
                    float headerHeight = float.Parse(node.Attributes["HeaderHeight"].Value, CultureInfo.CreateSpecificCulture("en"));
                    bool isExpanded = Convert.ToBoolean(node.Attributes["IsExpanded"].Value);
                    bool isVisible = true;
                    bool isDisabled = IsDisabled(id);
                    // One part per path level, so "Package\Seq" gives 2 and "Package\Seq\Task"
                    // gives 3; UpdateElementProperties finds a parent by title at one level less.
                    int displayLevel = idFullName.Length;
                    string executableType = ElementType(id);

                    m_containers.Add(new ContainerElement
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
                        ElementType = executableType,
                    });
                }
            }

            // OrderBy is a stable sort, so shallower containers come first and keep their layout
            // order among equals. UpdateElementProperties needs this, because a child adds its
            // parent's already-absolute position.
            m_containers = m_containers.OrderBy(o => o.DisplayLevel).ToList();
            Logger.Info("End creating containers");

            foreach (XmlNode node in m_graphLayout)
            {
                if (node.Name == "NodeLayout")
                {
                    Logger.Info("Start creating tasks");
                    // Tasks are read the same way as containers but use Size instead of PanelSize
                    // and have no header; TaskElement receives no Id.
                    string[] idFullName = SanitizeObjectName(node.Attributes["Id"].Value).Split('\\');
                    string title = idFullName[idFullName.Length - 1];
                    string id = node.Attributes["Id"].Value;
                    string parentId = GetParentId(idFullName, false);

                    string[] positionX_Y = node.Attributes["TopLeft"].Value.Split(',');
                    float posX = float.Parse(positionX_Y[0], CultureInfo.CreateSpecificCulture("en"));
                    float posY = float.Parse(positionX_Y[1], CultureInfo.CreateSpecificCulture("en"));

                    string[] widthHeight = node.Attributes["Size"].Value.Split(',');

                    float width = float.Parse(widthHeight[0], CultureInfo.CreateSpecificCulture("en"));
                    float height = float.Parse(widthHeight[1], CultureInfo.CreateSpecificCulture("en"));
                    bool isVisible = true;
                    bool isDisabled = IsDisabled(id);
                    int displayLevel = idFullName.Length;
                    string executableType = ElementType(id);

                    m_tasks.Add(new TaskElement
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
                        ElementType = executableType,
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

                    // Edges take their parent from the text before the first dot of the last part
                    // rather than from the part before it; see GetParentId.
                    string[] idFullName = SanitizeObjectName(node.Attributes["Id"].Value).Split('\\');
                    string title = idFullName[idFullName.Length - 1];
                    string parentId = GetParentId(idFullName, true);

                    string[] positionX_Y = node.Attributes["TopLeft"].Value.Split(',');
                    float posX = float.Parse(positionX_Y[0], CultureInfo.CreateSpecificCulture("en"));
                    float posY = float.Parse(positionX_Y[1], CultureInfo.CreateSpecificCulture("en"));

                    // One more than the part count, so an edge whose id has two parts gets 3 and
                    // is matched to a parent container at level 2, the level of "Package\Seq".
                    int displayLevel = idFullName.Length + 1;
                    LineType lineType = LineType.Success;
                    bool isVisible = true;

                    XmlNodeList childNodes = node.ChildNodes;

                    List<float[]> segmentPoints = new List<float[]>();

                    // Geometry is read through fixed child positions. The first grandchild holds
                    // the EndConnector and End attributes that decide the arrow direction.
                    XmlNode tmpNode = childNodes[0].ChildNodes[0];
                    string endConnectorPoints = tmpNode.Attributes["EndConnector"].Value;
                    string endPoints = tmpNode.Attributes["End"].Value;
                    string lineDirection = GetLineDirection(endConnectorPoints, endPoints);

                    // The node whose children are the segments; a child count of exactly 3 selects
                    // the branch that can add curve entries.
                    XmlNode childToSearch = childNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes[0];

                    // Counts entries added in the three-child branch. It returns to zero on an End
                    // segment once it has reached 2, and it also gates the CubicBezierSegment
                    // branch below.
                    int isSegmentLengthTrue = 0;

                    // Builds segmentPoints with two shapes of entry: 2-float end points and
                    // 6-float curve control points. CreatePrecedenceConstraint tells them apart by
                    // list position and by array length, and it reads indexes 4 and 5 of the entry
                    // before each even position.
                    foreach (XmlNode segment in childNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes)
                    {
                        float xStartPosition = 0, yStartPosition = 0, x1StartPosition = 0, y1StartPosition = 0, x2StartPosition = 0, y2StartPosition = 0, x3StartPosition = 0, y3StartPosition = 0;


                        // Gives the same result for every segment of one edge; the call is also
                        // what sets m_dashed for this edge.
                        lineType = GetLineType(node.Attributes["Id"].Value);

                        if (childToSearch.ChildNodes.Count == 3)
                        {
                            // For ids containing "Package\" the line is shown only if the
                            // container whose title is the text before the first dot of the edge
                            // title is expanded. For title "Seq.PrecedenceConstraints[X]" that is
                            // "Seq". GetSubstring throws when the title has no dot.
                            if (node.Attributes["Id"].Value.Contains(@"Package\"))
                            {
                                string packageTitle = GetSubstring(node.Attributes["Id"].Value);
                                var containerName = m_containers.Find(z => z.Title == GetSubstring(title));

                                if (containerName != null)
                                {
                                    if (containerName.IsExpanded == true)
                                    {
                                        isVisible = true;
                                    }
                                    else
                                    {
                                        isVisible = false;
                                    }
                                }
                            }

                            // A segment whose first attribute name contains "End" is a straight
                            // end point. Its point is added as a 2-float entry. While the counter
                            // is below 2, a 6-float entry repeating the same point three times
                            // follows, which keeps the list alternating between the two shapes.
                            if (segment.Attributes[0].Name.Contains("End"))
                            {
                                string[] endSplit = segment.Attributes["End"].Value.Split(',');
                                xStartPosition = float.Parse(endSplit[0], CultureInfo.CreateSpecificCulture("en"));
                                yStartPosition = float.Parse(endSplit[1], CultureInfo.CreateSpecificCulture("en"));

                                float[] segmentStartPoints = { xStartPosition, yStartPosition };
                                segmentPoints.Add(segmentStartPoints);


                                if (isSegmentLengthTrue < 2)
                                {
                                    x1StartPosition = float.Parse(endSplit[0], CultureInfo.CreateSpecificCulture("en"));
                                    y1StartPosition = float.Parse(endSplit[1], CultureInfo.CreateSpecificCulture("en"));

                                    x2StartPosition = float.Parse(endSplit[0], CultureInfo.CreateSpecificCulture("en"));
                                    y2StartPosition = float.Parse(endSplit[1], CultureInfo.CreateSpecificCulture("en"));

                                    x3StartPosition = float.Parse(endSplit[0], CultureInfo.CreateSpecificCulture("en"));
                                    y3StartPosition = float.Parse(endSplit[1], CultureInfo.CreateSpecificCulture("en"));

                                    float[] segmentStartPoints1 = { x1StartPosition, y1StartPosition, x2StartPosition, y2StartPosition, x3StartPosition, y3StartPosition };
                                    segmentPoints.Add(segmentStartPoints1);
                                    isSegmentLengthTrue++;

                                }
                                else
                                {
                                    // After two entries the counter restarts, and this End point
                                    // gets no 6-float companion.
                                    isSegmentLengthTrue = 0;
                                }
                            }
                            else if (segment.Attributes[0].Name.Contains("Point"))
                            {
                                string[] point1Split = segment.Attributes["Point1"].Value.Split(',');
                                string[] point2Split = segment.Attributes["Point2"].Value.Split(',');
                                string[] point3Split = segment.Attributes["Point3"].Value.Split(',');


                                x1StartPosition = float.Parse(point1Split[0], CultureInfo.CreateSpecificCulture("en"));
                                y1StartPosition = float.Parse(point1Split[1], CultureInfo.CreateSpecificCulture("en"));

                                x2StartPosition = float.Parse(point2Split[0], CultureInfo.CreateSpecificCulture("en"));
                                y2StartPosition = float.Parse(point2Split[1], CultureInfo.CreateSpecificCulture("en"));

                                x3StartPosition = float.Parse(point3Split[0], CultureInfo.CreateSpecificCulture("en"));
                                y3StartPosition = float.Parse(point3Split[1], CultureInfo.CreateSpecificCulture("en"));

                                float[] segmentStartPoints1 = { x1StartPosition, y1StartPosition, x2StartPosition, y2StartPosition, x3StartPosition, y3StartPosition };
                                float[] segmentStartPoints2 = { x3StartPosition, y3StartPosition };

                                segmentPoints.Add(segmentStartPoints2);
                                segmentPoints.Add(segmentStartPoints1);
                                isSegmentLengthTrue++;

                            }

                        }

                        // Runs for any layout shape and after the branch above, so a
                        // CubicBezierSegment in a three-child layout can be appended here as well
                        // when the counter is still below 2.
                        if (segment.Name == "mssgle:CubicBezierSegment" && isSegmentLengthTrue < 2)
                        {
                            string[] point1Split = segment.Attributes["Point1"].Value.Split(',');
                            string[] point2Split = segment.Attributes["Point2"].Value.Split(',');
                            string[] point3Split = segment.Attributes["Point3"].Value.Split(',');


                            x1StartPosition = float.Parse(point1Split[0], CultureInfo.CreateSpecificCulture("en"));
                            y1StartPosition = float.Parse(point1Split[1], CultureInfo.CreateSpecificCulture("en"));

                            x2StartPosition = float.Parse(point2Split[0], CultureInfo.CreateSpecificCulture("en"));
                            y2StartPosition = float.Parse(point2Split[1], CultureInfo.CreateSpecificCulture("en"));

                            x3StartPosition = float.Parse(point3Split[0], CultureInfo.CreateSpecificCulture("en"));
                            y3StartPosition = float.Parse(point3Split[1], CultureInfo.CreateSpecificCulture("en"));


                            float[] segmentStartPoints1 = { x1StartPosition, y1StartPosition, x2StartPosition, y2StartPosition, x3StartPosition, y3StartPosition };

                            segmentPoints.Add(segmentStartPoints1);
                        }

                        // Layouts without exactly three children are treated as polylines: only
                        // End points are collected, and the same container-expanded rule sets
                        // visibility.
                        if (segment.Name == "mssgle:LineSegment" && childToSearch.ChildNodes.Count != 3)
                        {

                            if (node.Attributes["Id"].Value.Contains(@"Package\"))
                            {
                                string packageTitle = GetSubstring(node.Attributes["Id"].Value);
                                var containerName = m_containers.Find(z => z.Title == GetSubstring(title));
                                if (containerName != null)
                                {
                                    if (containerName.IsExpanded == true)
                                    {
                                        isVisible = true;
                                    }
                                    else
                                    {
                                        isVisible = false;
                                    }
                                }
                            }

                            string[] endPointsSplit = segment.Attributes["End"].Value.Split(',');

                            xStartPosition = float.Parse(endPointsSplit[0], CultureInfo.CreateSpecificCulture("en"));
                            yStartPosition = float.Parse(endPointsSplit[1], CultureInfo.CreateSpecificCulture("en"));

                            float[] segmentPosition = { xStartPosition, yStartPosition };

                            segmentPoints.Add(segmentPosition);
                        }
                    }

                    // StartX and StartY start as the edge's TopLeft, the origin its segment points
                    // are relative to. LineColor stores the LineType name, and LogicalAnd takes
                    // m_dashed as the last GetLineType call left it.
                    m_pConstraints.Add(new PrecedenceConstraintElement
                    {
                        Title = title,
                        ParentId = parentId,
                        PosX = posX,
                        PosY = posY,
                        StartX = posX,
                        StartY = posY,
                        Segment = segmentPoints,
                        DisplayLevel = displayLevel,
                        IsVisible = isVisible,
                        LogicalAnd = m_dashed,
                        LineColor = lineType.ToString(),
                        LineDirection = lineDirection,
                    });
                }
            }

            m_pConstraints = m_pConstraints.OrderBy(o => o.DisplayLevel).ToList();

            Logger.Info("End creating paths and constraints");

            Logger.Info("End creating elements");

            // Annotations are read last and never sorted. Id must parse as a GUID, or Guid.Parse
            // throws FormatException. The parent comes from a separate ParentId attribute, and
            // positions are later used as stored, without a parent offset.
            foreach (XmlNode node in m_graphLayout)
            {
                if (node.Name == "AnnotationLayout")
                {
                    Logger.Info("Start creating annotation");

                    Guid id = Guid.Parse(node.Attributes["Id"].Value);
                    string[] idFullName = node.Attributes["ParentId"].Value.Split('\\');
                    string parentId = GetParentId(idFullName, false);

                    string[] positionX_Y = node.Attributes["TopLeft"].Value.Split(',');
                    float posX = float.Parse(positionX_Y[0], CultureInfo.CreateSpecificCulture("en"));
                    float posY = float.Parse(positionX_Y[1], CultureInfo.CreateSpecificCulture("en"));

                    string[] widthHeight = node.Attributes["Size"].Value.Split(',');

                    float width = float.Parse(widthHeight[0], CultureInfo.CreateSpecificCulture("en"));
                    float height = float.Parse(widthHeight[1], CultureInfo.CreateSpecificCulture("en"));
                    string text = node.Attributes["Text"].Value;
                    string fontInfo = node.Attributes["FontInfo"].Value;

                    m_annotations.Add(new AnnotationElement
                    {
                        Id = id,
                        ParentId = parentId,
                        PosX = posX,
                        PosY = posY,
                        Width = width,
                        Height = height,
                        Text = text,
                        FontInfo = fontInfo,
                    });
                }
            }
        }

        /// <summary>
        /// Compares the end connector point with the end point to name the arrow direction. The
        /// null markers yield an empty string, which CreateLine handles like "Down". With equal X,
        /// a larger connector Y gives "Down" and anything else, including equal Y, gives "Up". With
        /// equal Y, a larger connector X gives "Right", otherwise "Left". Points sharing neither
        /// coordinate fall back to "Right".
        /// </summary>
        private string GetLineDirection(string endConnectorPoints, string endPoints)
        {
            Logger.Info("Get line direction");

            if (endConnectorPoints == "{assembly:Null}" || endPoints == "{assembly:Null}" ||
                endConnectorPoints == "{x:Null}" || endPoints == "{x:Null}")
            {
                return string.Empty;
            }

            string lineDirection = "Right";

            string[] endConnectorsSplit = endConnectorPoints.Split(',');
            string[] endPointSplit = endPoints.Split(',');

            float endConnectorX = float.Parse(endConnectorsSplit[0], CultureInfo.CreateSpecificCulture("en"));
            float endConnectorY = float.Parse(endConnectorsSplit[1], CultureInfo.CreateSpecificCulture("en"));

            float endX = float.Parse(endPointSplit[0], CultureInfo.CreateSpecificCulture("en"));
            float endY = float.Parse(endPointSplit[1], CultureInfo.CreateSpecificCulture("en"));

            // Coordinates are compared exactly as floats. EndConnector "0,25" and End "0,20.5"
            // share X, and 25 > 20.5 gives "Down".
            if (endConnectorX == endX)
            {
                if (endConnectorY > endY)
                {
                    return "Down";
                }
                else
                {
                    return "Up";
                }
            }
            else if (endConnectorY == endY)
            {
                if (endConnectorX > endX)
                {
                    return "Right";
                }
                else
                {
                    return "Left";
                }

            }
            return lineDirection;
        }

        /// <summary>
        /// Control flow searches DTS:PrecedenceConstraint elements by DTS:refId, and data flow
        /// searches path elements by refId. A node lacking that attribute throws a
        /// NullReferenceException when its Value is read. As a side effect the method sets m_dashed
        /// for the matching constraint.
        /// </summary>
        private LineType GetLineType(string refId)
        {
            Logger.Info("Get line type");

            string executable = string.Empty;
            string refElement = string.Empty;
            string startId = string.Empty;

            if (m_diagramType == DiagramType.ControlFlow)
            {
                executable = "DTS:PrecedenceConstraint";
                refElement = "DTS:refId";
            }
            else
            {
                executable = "path";
                refElement = "refId";
            }

            foreach (XmlNode node in m_xmlDocSource.GetElementsByTagName(executable))
            {
                if (node.Attributes[refElement].Value == refId)
                {
                    if (m_diagramType == DiagramType.ControlFlow)
                    {
                        // Only the exact text "True" gives a solid line; a missing attribute or
                        // any other value sets dashed.
                        if (node.Attributes["DTS:LogicalAnd"] != null && node.Attributes["DTS:LogicalAnd"].Value == "True")
                        {
                            m_dashed = false;
                        }
                        else
                        {
                            m_dashed = true;
                        }
                        // The code maps "2" to Completion and "1" to Failure, and a missing
                        // DTS:Value to Success. Any other value does not return, so the scan goes
                        // on and normally ends at the final Success.
                        if (node.Attributes["DTS:Value"] != null)
                        {
                            if (node.Attributes["DTS:Value"].Value == "2")
                            {
                                return LineType.Completion;
                            }
                            else if (node.Attributes["DTS:Value"].Value == "1")
                            {
                                return LineType.Failure;
                            }
                        }
                        else
                        {
                            return LineType.Success;
                        }
                    }
                    else if (m_diagramType == DiagramType.DataFlow)
                    {
                        // Data-flow paths are never dashed. The refId test repeats the outer one,
                        // and startId names the output element the path leaves from.
                        m_dashed = false;
                        if (node.Attributes[refElement] != null)
                        {
                            if (node.Attributes[refElement].Value == refId)
                            {
                                startId = node.Attributes["startId"].Value;

                                foreach (XmlNode node1 in m_xmlDocSource.GetElementsByTagName("output"))
                                {
                                    if (node1.Attributes["refId"].Value == startId)
                                    {
                                        // Only the presence of isErrorOut is checked, not its
                                        // value; a path from such an output is Failure, and every
                                        // other matched path is Output.
                                        if (node1.Attributes["isErrorOut"] != null)
                                        {
                                            return LineType.Failure;
                                        }
                                    }
                                }
                                return LineType.Output;
                            }
                        }
                    }
                }
            }
            // Reached when no element matches refId, so an unknown edge draws as Success.
            return LineType.Success;
        }

        #endregion

        #region Draw specific diagram

        /// <summary>
        /// Turns parent-relative positions into absolute ones and widens the bounds. It relies on
        /// the DisplayLevel sort, so each parent is already absolute when its children read it. A
        /// parent is found by Title and DisplayLevel minus one. When no container matches, Find
        /// returns null and the next line throws a NullReferenceException.
        /// </summary>
        private void UpdateElementProperties()
        {
            Logger.Info("Start element update");

            Logger.Info("Start container update");

            foreach (ContainerElement container in m_containers)
            {
                float parentPosX;
                float parentPosY;
                bool isExpanded;

                if ((container.ParentId != null))
                {
                    int parentDisplayLevel = container.DisplayLevel - 1;
                    var parentContainer = m_containers.Find(x => x.Title == container.ParentId && x.DisplayLevel == parentDisplayLevel);

                    parentPosX = parentContainer.PosX;
                    // Children sit below the parent's header. A parent at (100,50) with header 30
                    // moves a child stored at (10,5) to (110,85).
                    parentPosY = parentContainer.PosY + parentContainer.HeaderHeight;
                    isExpanded = parentContainer.IsExpanded;
                    // A container counts as shown only if its parent is both expanded and itself
                    // visible, so collapsing any ancestor hides the whole subtree.
                    if (parentContainer.IsVisible == false)
                    {
                        isExpanded = false;
                    }
                    // Disabled state only spreads downward, from a parent to its children.
                    if (parentContainer.IsDisabled)
                    {
                        container.IsDisabled = true;
                    }
                }
                else
                {
                    parentPosX = 0;
                    parentPosY = 0;
                    isExpanded = true;
                }

                container.IsVisible = isExpanded;
                container.PosX = container.PosX + parentPosX;
                container.PosY = container.PosY + parentPosY;

                //Update containter boundaries
                float containerHeigth = container.Height + container.HeaderHeight;
                // A collapsed container contributes just its header to the bounds, and a hidden
                // one contributes nothing.
                if (!container.IsExpanded)
                {
                    containerHeigth = container.HeaderHeight;
                }

                if (container.IsVisible)
                {
                    UpdateBounds(container.PosX, container.PosY, container.Width, containerHeigth);
                }
            }
            Logger.Info("End container update");
            Logger.Info("Start task update");

            foreach (TaskElement task in m_tasks)
            {
                float parentPosX;
                float parentPosY;
                bool isVisible;

                // Only control-flow tasks are offset by a parent container; data-flow task
                // positions are used as stored.
                if ((task.ParentId != null) && (m_diagramType == DiagramType.ControlFlow))
                {
                    int parentDisplayLevel = task.DisplayLevel - 1;
                    var parentContainer = m_containers.Find(x => x.Title == task.ParentId && x.DisplayLevel == parentDisplayLevel);

                    parentPosX = parentContainer.PosX;
                    parentPosY = parentContainer.PosY + parentContainer.HeaderHeight;
                    isVisible = parentContainer.IsExpanded;
                    if (parentContainer.IsVisible == false)
                    {
                        isVisible = false;
                    }
                    if (parentContainer.IsDisabled)
                    {
                        task.IsDisabled = true;
                    }
                }
                else
                {
                    parentPosX = 0;
                    parentPosY = 0;
                    isVisible = true;
                }
                task.IsVisible = isVisible;
                task.PosX = task.PosX + parentPosX;
                task.PosY = task.PosY + parentPosY;

                // Data-flow tasks always count toward the bounds, whatever their visibility.
                if (task.IsVisible || m_diagramType == DiagramType.DataFlow)
                {
                    UpdateBounds(task.PosX, task.PosY, task.Width, task.Height);
                }
            }
            Logger.Info("End task update");
            Logger.Info("Start line update");

            foreach (PrecedenceConstraintElement pConstraint in m_pConstraints)
            {
                float parentPosX;
                float parentPosY;
                bool isVisible;

                // Lines follow the same parent rule as tasks but do not inherit the disabled flag.
                if ((pConstraint.ParentId != null) && (m_diagramType == DiagramType.ControlFlow))
                {
                    int parentDisplayLevel = pConstraint.DisplayLevel - 1;
                    var parentContainer = m_containers.Find(x => x.Title == pConstraint.ParentId && x.DisplayLevel == parentDisplayLevel);

                    parentPosX = parentContainer.PosX;
                    parentPosY = parentContainer.PosY + parentContainer.HeaderHeight;
                    isVisible = parentContainer.IsExpanded;
                    if (parentContainer.IsVisible == false)
                    {
                        isVisible = false;
                    }
                }
                else
                {
                    parentPosX = 0;
                    parentPosY = 0;
                    isVisible = true;
                }

                // Segment points are relative to the edge's TopLeft, so each one is shifted by the
                // parent origin plus that TopLeft. With parent origin (110,85), TopLeft (20,40)
                // and point (0,30), the result is (130,155). The arrays are changed in place, so
                // running this twice over one set of elements would shift them twice.
                float diffX = parentPosX + pConstraint.StartX;
                float diffY = parentPosY + pConstraint.StartY;
                foreach (var point in pConstraint.Segment)
                {
                    if (point.Length == 2)
                    {
                        point[0] = point[0] + diffX;
                        point[1] = point[1] + diffY;
                    }
                    else if (point.Length == 6)
                    {
                        point[0] = point[0] + diffX;
                        point[1] = point[1] + diffY;
                        point[2] = point[2] + diffX;
                        point[3] = point[3] + diffY;
                        point[4] = point[4] + diffX;
                        point[5] = point[5] + diffY;
                    }
                }
                // Lines do not call UpdateBounds; only containers, tasks and annotations size the
                // bitmap.
                pConstraint.IsVisible = isVisible;
                pConstraint.PosX = pConstraint.PosX + parentPosX;
                pConstraint.PosY = pConstraint.PosY + parentPosY;
                pConstraint.StartX = pConstraint.StartX + parentPosX;
                pConstraint.StartY = pConstraint.StartY + parentPosY;
            }

            // Annotation boxes widen the bounds at their stored positions.
            foreach (AnnotationElement element in m_annotations)
            {
                UpdateBounds(element.PosX, element.PosY, element.Width, element.Height);
            }
            Logger.Info("End line update");

            Logger.Info("End element update");
        }

        /// <summary>
        /// For boxes, the parent is the second-to-last part: "Package\Seq\Task" gives "Seq", while
        /// "Package\Seq" gives null. For edges it is the text before the first dot of the last
        /// part: "Package\Seq.PrecedenceConstraints[X]" gives "Seq", and a one-part id gives null.
        /// </summary>
        private string GetParentId(string[] idFullName, bool isConstraint)
        {
            Logger.Info("Get parent id");

            string parentId;

            if (isConstraint)
            {
                if (idFullName.Length > 1)
                {
                    parentId = idFullName[idFullName.Length - 1].Split('.')[0];
                }
                else
                {
                    parentId = null;
                }
            }
            else
            {
                if (idFullName.Length > 2)
                {
                    parentId = idFullName[idFullName.Length - 2];
                }
                else
                {
                    parentId = null;
                }
            }

            return parentId;
        }

        /// <summary>
        /// Bounds only ever grow. The right edge is x + width truncated toward zero, so x 110.7
        /// with width 100 gives 210; the bottom edge is worked out the same way.
        /// </summary>
        private void UpdateBounds(float x, float y, float width, float height)
        {
            Logger.Info("Update bounds");

            int boundX = (int)(x + width);
            int boundY = (int)(y + height);

            if (boundX > m_boundX)
            {
                m_boundX = boundX;
            }

            if (boundY > m_boundY)
            {
                m_boundY = boundY;
            }
        }


        /// <summary>
        /// The margin is added to the bounds on every call; DrawDiagram resets the bounds before
        /// each diagram. If the bitmap cannot be created, the error is only logged and m_bmp
        /// keeps its earlier value, which stays null on a first call.
        /// </summary>
        private void DrawImage()
        {
            Logger.Info("Start drawing image");
            // The margin is added once per call, on top of the furthest edge found by
            // UpdateBounds.
            m_boundX += m_margin;
            m_boundY += m_margin;

            try
            {
                // A new Bitmap starts with transparent pixels, so the white fill that follows
                // gives the image an opaque background.
                m_bmp = new Bitmap(m_boundX, m_boundY);
                Logger.Info("Created new bitmap");

                Graphics myG = Graphics.FromImage(m_bmp);

                RectangleF rec = new RectangleF(0, 0, m_boundX, m_boundY);
                SolidBrush wbBrush = new SolidBrush(Color.White);

                myG.FillRectangle(wbBrush, rec);

                Logger.Info("End drawing image");

            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }

        }

        /// <summary>
        /// Painting order sets the layering: containers first, outer levels before inner ones
        /// thanks to the sort, then tasks, lines and annotations on top. Exceptions from a
        /// container are not caught here and end the whole call. A failing task, line or annotation
        /// is logged, and drawing goes on.
        /// </summary>
        private void DrawElements()
        {
            Logger.Info("Start drawing elements");

            //Draw containers
            foreach (var container in m_containers)
            {
                CreateContainer(container.HeaderHeight, container.Width, container.Height, container.PosX, container.PosY, container.Title,
                    container.ElementType, container.IsExpanded, container.IsVisible, container.IsDisabled);

                Logger.Info("Draw container for " + container.ElementType);

            }

            //Draw tasks
            foreach (var task in m_tasks)
            {
                try
                {
                    CreateTask(task.Width, task.Height, task.PosX, task.PosY, task.Title, task.ElementType, task.IsVisible, task.IsDisabled);

                    Logger.Info("Draw task for " + task.ElementType);

                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            //Draw precedence constraints
            foreach (var pConstraint in m_pConstraints)
            {
                // Hidden lines are skipped here, while containers and tasks check their own
                // visibility inside their Create methods.
                if (pConstraint.IsVisible)
                {
                    try
                    {
                        CreatePrecedenceConstraint(pConstraint.StartX, pConstraint.StartY, pConstraint.PosX,
                            pConstraint.PosY, pConstraint.Segment, pConstraint.LineColor, pConstraint.LogicalAnd, pConstraint.LineDirection);

                        Logger.Info("Draw " + pConstraint.LineDirection + " line");
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }
            }

            foreach (var element in m_annotations)
            {
                try
                {
                    Logger.Info("Draw annotation");
                    CreateAnnotation(element);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }

            Logger.Info("End drawing elements");
        }

        /// <summary>
        /// Failures, including a null bitmap left by a failed DrawImage, are logged and written to
        /// the console instead of being thrown to the caller.
        /// </summary>
        private void SaveImage(string imgPath)
        {
            Logger.Info("Try save diagram image");

            //save image
            try
            {
                m_bmp.Save(imgPath);
                Logger.Info("Diagram image saved");
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// DiagramFormat supplies pens, fonts, brushes and rectangles for the given geometry and
        /// disabled state. The header box is drawn from y with headerHeight, and the panel starts
        /// at headerY with the container's own height only when expanded. The icon sits 3 and 4
        /// pixels in from the header rectangle's corner.
        /// </summary>
        private void CreateContainer(float headerHeight, float width, float height, float x, float y, string title, string elementType, bool isExpanded, bool isVisible, bool isDisabled)
        {
            float headerY = y + headerHeight;

            DiagramFormat format = new DiagramFormat();

            format.ContainerFormat(isDisabled, x, y, width, height, headerHeight, headerY);

            Graphics g = Graphics.FromImage(m_bmp);

            Pen containerBorder = format.ContainerBorder;
            Font containerFont = format.ContainerFont;
            Brush containerFontColor = format.ContainerFontColor;

            RectangleF containerHeader = format.ContainerHeader;
            RectangleF containerPanel = format.ContainerPanel;
            RectangleF containerTextWrap = format.ContainerTextWrap;
            StringFormat containerStringFormat = format.ContainerStringFormat;

            SolidBrush headerBackground = format.ContainerHeaderBackground;
            SolidBrush panelBackground = format.ContainerPanelBackground;

            int iconPosX = Convert.ToInt32(containerHeader.X);
            int iconPosY = Convert.ToInt32(containerHeader.Y);

            if (isVisible)
            {
                g.FillRectangle(headerBackground, containerHeader);
                g.DrawRectangle(containerBorder, x, y, width, headerHeight);
                g.DrawString(title, containerFont, containerFontColor, containerTextWrap, containerStringFormat);

                g.DrawImage(GetIcon(elementType), iconPosX + 3, iconPosY + 4);

                if (isExpanded)
                {
                    g.FillRectangle(panelBackground, containerPanel);
                    g.DrawRectangle(containerBorder, x, headerY, width, height);
                }
            }
        }

        /// <summary>
        /// The NaN check formats each float with the current culture and compares the text with
        /// "NaN"; only then are the box, title and icon drawn.
        /// </summary>
        private void CreateTask(float width, float height, float x, float y, string title, string elementType,
            bool isVisible, bool isDisabled)
        {
            DiagramFormat format = new DiagramFormat();

            format.TaskFormat(isDisabled, x, y, width, height);

            Graphics g = Graphics.FromImage(m_bmp);

            Pen containerBorder = format.TaskBorder;
            Font containerFont = format.TaskFont;
            Brush containerFontColor = format.TaskFontColor;

            RectangleF containerHeader = format.TaskRectangle;
            RectangleF containerTextWrap = format.TaskTextWrap;

            SolidBrush background = format.TaskBackground;
            StringFormat containerStringFormat = format.TaskStringFormat;

            bool isValidInput = IsInputValid(x.ToString(), y.ToString(), width.ToString(), height.ToString());

            if (isVisible && isValidInput)
            {
                int iconPosX = Convert.ToInt32(containerHeader.X);
                int iconPosY = Convert.ToInt32(containerHeader.Y);

                g.FillRectangle(background, containerHeader);

                g.DrawRectangle(containerBorder, x, y, width, height);

                g.DrawString(title, containerFont, containerFontColor, containerTextWrap, containerStringFormat);

                g.DrawImage(GetIcon(elementType), iconPosX + 3, iconPosY + 4);
            }

        }

        /// <summary>
        /// The font and colour come from the annotation's FontInfo through AnnotationFormat. The
        /// text is drawn from its top-left corner without a layout rectangle, so Width and Height
        /// only affect the bounds.
        /// </summary>
        private void CreateAnnotation(AnnotationElement element)
        {
            DiagramFormat format = new DiagramFormat();
            format.AnnotationFormat(element.FontInfo);

            Graphics g = Graphics.FromImage(m_bmp);

            Font font = format.TaskFont;

            Brush fontColor = format.TaskFontColor;

            g.DrawString(element.Text, font, fontColor, element.PosX, element.PosY);
        }

        /// <summary>
        /// Picks an icon by substring test against the type text, and the first test that matches
        /// wins. Order matters where one key contains another: "DTSTransform.MergeJoin" must be
        /// tested before "DTSTransform.Merge", or merge joins would get the merge icon. An empty
        /// type, which ElementType returns when nothing matched, passes every test and gets the
        /// empty icon.
        /// </summary>
        private Image GetIcon(string elementType)
        {
            if (elementType.Contains("STOCK:FORLOOP"))
            {
                return Images.Instance[Png32.ForLoopContainer];
            }

            if (elementType.Contains("STOCK:FOREACHLOOP"))
            {
                return Images.Instance[Png32.ForeachLoopContainer];
            }

            if (elementType.Contains("STOCK:SEQUENCE"))
            {
                return Images.Instance[Png32.SequenceContainer];
            }

            if (elementType.Contains("ASExecuteDDLTask"))
            {
                return Images.Instance[Png32.AnalysisServicesExecuteDdlTask];
            }

            if (elementType.Contains("DTSProcessingTask"))
            {
                return Images.Instance[Png32.AnalysisServicesProcessingTask];
            }

            if (elementType.Contains("DbMaintenanceBackupTask"))
            {
                return Images.Instance[Png32.BackUpDatabaseTask];
            }

            if (elementType.Contains("BulkInsertTask"))
            {
                return Images.Instance[Png32.BulkInsertTask];
            }

            if (elementType.Contains("CdcControlTask"))
            {
                return Images.Instance[Png32.CdcControlTask];
            }

            if (elementType.Contains("DbMaintenanceCheckIntegrityTask"))
            {
                return Images.Instance[Png32.CheckDatabaseIntegrityTask];
            }

            // Two spellings of the pipeline type both map to the data flow icon.
            if (elementType.Contains("SSIS.Pipeline.3") || elementType.Contains("Microsoft.Pipeline"))
            {
                return Images.Instance[Png32.DataFlowTask];
            }

            if (elementType.Contains("DMQueryTask"))
            {
                return Images.Instance[Png32.DataMiningQueryTask];
            }

            if (elementType.Contains("DataProfilingTask"))
            {
                return Images.Instance[Png32.DataProfilingTask];
            }

            if (elementType.Contains("SSIS.ExecutePackageTask.3") || elementType.Contains("Microsoft.ExecutePackageTask"))
            {
                return Images.Instance[Png32.ExecutePackageTask];
            }

            if (elementType.Contains("ExecuteProcess"))
            {
                return Images.Instance[Png32.ExecuteProcessTask];
            }

            if (elementType.Contains("DbMaintenanceExecuteAgentJobTask"))
            {
                return Images.Instance[Png32.ExecuteSqlServerAgentJobTask];
            }

            if (elementType.Contains("ExecuteSQLTask"))
            {
                return Images.Instance[Png32.ExecuteSqlTask];
            }

            if (elementType.Contains("DbMaintenanceTSQLExecuteTask"))
            {
                return Images.Instance[Png32.ExecuteTsqlStatementTask];
            }

            if (elementType.Contains("ExpressionTask"))
            {
                return Images.Instance[Png32.ExpressionTask];
            }

            if (elementType.Contains("FileSystemTask"))
            {
                return Images.Instance[Png32.FileSystemTask];
            }

            if (elementType.Contains("FtpTask"))
            {
                return Images.Instance[Png32.FtpTask];
            }

            if (elementType.Contains("DbMaintenanceHistoryCleanupTask"))
            {
                return Images.Instance[Png32.HistoryCleanupTask];
            }

            if (elementType.Contains("DbMaintenanceFileCleanupTask"))
            {
                return Images.Instance[Png32.MaintenanceCleanupTask];
            }

            if (elementType.Contains("MessageQueueTask"))
            {
                return Images.Instance[Png32.MessageQueueTask];
            }

            if (elementType.Contains("DbMaintenanceNotifyOperatorTask"))
            {
                return Images.Instance[Png32.NotifyOperatorTask];
            }

            if (elementType.Contains("DbMaintenanceReindexTask"))
            {
                return Images.Instance[Png32.RebuildIndexTask];
            }

            if (elementType.Contains("DbMaintenanceDefragmentIndexTask"))
            {
                return Images.Instance[Png32.ReorganizeIndexTask];
            }

            if (elementType.Contains("ScriptTask"))
            {
                return Images.Instance[Png32.ScriptTask];
            }

            if (elementType.Contains("SendMailTask"))
            {
                return Images.Instance[Png32.SendMailTask];
            }

            if (elementType.Contains("DbMaintenanceShrinkTask"))
            {
                return Images.Instance[Png32.ShrinkDatabaseTask];
            }

            if (elementType.Contains("TransferDatabaseTask"))
            {
                return Images.Instance[Png32.TransferDatabaseTask];
            }

            if (elementType.Contains("TransferErrorMessagesTask"))
            {
                return Images.Instance[Png32.TransferErrorMessageTask];
            }

            if (elementType.Contains("TransferJobsTask"))
            {
                return Images.Instance[Png32.TransferJobsTask];
            }

            if (elementType.Contains("TransferLoginsTask"))
            {
                return Images.Instance[Png32.TransferLoginsTask];
            }

            if (elementType.Contains("TransferStoredProceduresTask"))
            {
                return Images.Instance[Png32.TransferMasterStoredProceduresTask];
            }

            if (elementType.Contains("TransferSqlServerObjectsTask"))
            {
                return Images.Instance[Png32.TransferSqlServerObjectsTask];
            }

            if (elementType.Contains("DbMaintenanceUpdateStatisticsTask"))
            {
                return Images.Instance[Png32.UpdateStatisticsTask];
            }

            if (elementType.Contains("WebServiceTask"))
            {
                return Images.Instance[Png32.WebServiceTask];
            }

            if (elementType.Contains("WmiDataReaderTask"))
            {
                return Images.Instance[Png32.WmiDataReaderTask];
            }

            if (elementType.Contains("WmiEventWatcherTask"))
            {
                return Images.Instance[Png32.WmiEventWatcherTask];
            }

            if (elementType.Contains("XMLTask"))
            {
                return Images.Instance[Png32.XmlTask];
            }

            if (elementType.Contains("DTSAdapter.OLEDBDestination"))
            {
                return Images.Instance[Png32.OleDbDestination];
            }

            if (elementType.Contains("DTSAdapter.ExcelDestination"))
            {
                return Images.Instance[Png32.ExcelDestination];
            }

            if (elementType.Contains("DTSAdapter.OLEDBSource"))
            {
                return Images.Instance[Png32.OleDbSource];
            }

            if (elementType.Contains("DTSAdapter.ExcelSource"))
            {
                return Images.Instance[Png32.ExcelSource];
            }

            if (elementType.Contains("DTSAdapter.FlatFileSource"))
            {
                return Images.Instance[Png32.FlatFileSource];
            }

            if (elementType.Contains("DTSAdapter.FlatFileDestination"))
            {
                return Images.Instance[Png32.FlatFileDestination];
            }

            if (elementType.Contains("DTSTransform.Aggregate"))
            {
                return Images.Instance[Png32.Aggregate];
            }

            if (elementType.Contains("DTSTransform.ConditionalSplit"))
            {
                return Images.Instance[Png32.ConditionalSplit];
            }

            if (elementType.Contains("DTSTransform.DataConvert"))
            {
                return Images.Instance[Png32.DataConversion];
            }

            if (elementType.Contains("DTSTransform.DerivedColumn"))
            {
                return Images.Instance[Png32.DerivedColumn];
            }

            if (elementType.Contains("DTSTransform.Lookup"))
            {
                return Images.Instance[Png32.Lookup];
            }

            if (elementType.Contains("DTSTransform.MergeJoin"))
            {
                return Images.Instance[Png32.MergeJoin];
            }

            if (elementType.Contains("DTSTransform.Merge"))
            {
                return Images.Instance[Png32.Merge];
            }

            if (elementType.Contains("DTSTransform.Multicast"))
            {
                return Images.Instance[Png32.Multicast];
            }

            if (elementType.Contains("DTSTransform.OLEDBCommand"))
            {
                return Images.Instance[Png32.OleDbCommand];
            }

            if (elementType.Contains("DTSTransform.RowCount"))
            {
                return Images.Instance[Png32.RowCount];
            }

            if (elementType.Contains("ScriptComponentHost"))
            {
                return Images.Instance[Png32.ScriptComponent];
            }

            if (elementType.Contains("DTSTransform.SCD"))
            {
                return Images.Instance[Png32.SlowlyChangingDimension];
            }

            if (elementType.Contains("DTSTransform.Sort"))
            {
                return Images.Instance[Png32.Sort];
            }

            if (elementType.Contains("DTSTransform.UnionAll"))
            {
                return Images.Instance[Png32.UnionAll];
            }

            if (elementType.Contains("DTSTransform.Lineage"))
            {
                return Images.Instance[Png32.Audit];
            }

            if (elementType.Contains("DTSTransform.Cache"))
            {
                return Images.Instance[Png32.CacheTransform];
            }

            if (elementType.Contains("CdcSplitterComponent"))
            {
                return Images.Instance[Png32.CdcSplitter];
            }

            if (elementType.Contains("DTSTransform.CharacterMap"))
            {
                return Images.Instance[Png32.CharacterMap];
            }

            if (elementType.Contains("DTSTransform.CopyMap"))
            {
                return Images.Instance[Png32.CopyColumn];
            }

            if (elementType.Contains("MSMDPP.PXPipelineDMQuery"))
            {
                return Images.Instance[Png32.DataMiningQuery];
            }

            if (elementType.Contains("DataCorrectionComponent"))
            {
                return Images.Instance[Png32.DqsCleansing];
            }

            if (elementType.Contains("TxFileExtractor.Extractor"))
            {
                return Images.Instance[Png32.ExportColumn];
            }

            if (elementType.Contains("DTSTransform.GroupDups"))
            {
                return Images.Instance[Png32.FuzzyGrouping];
            }

            if (elementType.Contains("DTSTransform.BestMatch"))
            {
                return Images.Instance[Png32.FuzzLookup];
            }

            if (elementType.Contains("TxFileInserter.Inserter"))
            {
                return Images.Instance[Png32.ImportColumn];
            }

            if (elementType.Contains("DTSTransform.PctSampling"))
            {
                return Images.Instance[Png32.PercentageSampling];
            }

            if (elementType.Contains("DTSTransform.Pivot"))
            {
                return Images.Instance[Png32.Pivot];
            }

            if (elementType.Contains("DTSTransform.RowSampling"))
            {
                return Images.Instance[Png32.RowSampling];
            }

            if (elementType.Contains("DTSTransform.TermExtraction"))
            {
                return Images.Instance[Png32.TeamExtraction];
            }

            if (elementType.Contains("DTSTransform.TermLookup"))
            {
                return Images.Instance[Png32.TeamLookup];
            }

            if (elementType.Contains("DTSTransform.UnPivot"))
            {
                return Images.Instance[Png32.Unpivot];
            }

            if (elementType.Contains("DataReaderSourceAdapter"))
            {
                return Images.Instance[Png32.AdoNetSource];
            }

            if (elementType.Contains("CdcSourceComponent"))
            {
                return Images.Instance[Png32.CdcSource];
            }

            if (elementType.Contains("ODBC Source"))
            {
                return Images.Instance[Png32.OdbcSource];
            }

            if (elementType.Contains("DTSAdapter.RawSource"))
            {
                return Images.Instance[Png32.RawFileSource];
            }

            if (elementType.Contains("XmlSourceAdapter"))
            {
                return Images.Instance[Png32.XmlSource];
            }

            if (elementType.Contains("ADONETDestination"))
            {
                return Images.Instance[Png32.AdoNetDestination];
            }

            if (elementType.Contains("MSMDPP.PXPipelineProcessDM"))
            {
                return Images.Instance[Png32.DataMiningModelTraining];
            }

            if (elementType.Contains("DataReaderDestinationAdapter"))
            {
                return Images.Instance[Png32.Datareorderdest];
            }

            if (elementType.Contains("MSMDPP.PXPipelineProcessDimension"))
            {
                return Images.Instance[Png32.DimensionProcessing];
            }

            if (elementType.Contains("ODBC Destination"))
            {
                return Images.Instance[Png32.OdbcDestination];
            }

            if (elementType.Contains("MSMDPP.PXPipelineProcessPartition"))
            {
                return Images.Instance[Png32.PartitionProcessing];
            }

            if (elementType.Contains("DTSAdapter.RawDestination"))
            {
                return Images.Instance[Png32.RawFileDestination];
            }

            if (elementType.Contains("DTSAdapter.RecordsetDestination"))
            {
                return Images.Instance[Png32.RecordsetDestination];
            }

            if (elementType.Contains("SqlCEDestinationAdapter"))
            {
                return Images.Instance[Png32.SqlServerCompactDestination];
            }

            if (elementType.Contains("DTSAdapter.SQLServerDestination"))
            {
                return Images.Instance[Png32.SqlServerDestination];
            }

            if (elementType.Contains("Oracle Source"))
            {
                return Images.Instance[Png32.OracleSource];
            }

            if (elementType.Contains("Oracle Destination"))
            {
                return Images.Instance[Png32.OracleDestination];
            }

            return Images.Instance[Png32.Empty];
        }

        /// <summary>
        /// Rejects only text equal to "NaN"; infinite values and negative sizes pass.
        /// </summary>
        private bool IsInputValid(string x, string y, string width, string height)
        {
            if (x == "NaN" || y == "NaN" || width == "NaN" || height == "NaN")
            {
                return false;
            }
            return true;
        }

        #region Draw Precedence Constraint

        /// <summary>
        /// diffX and diffY carry the absolute line start, and the startX and startY parameters are
        /// overwritten before use. A list of one entry, or of exactly six, draws each entry's first
        /// point from the start with an arrowhead. Otherwise, entry 0 is a line from the start
        /// without an arrowhead. Each even entry after it is a line from the previous entry's
        /// indexes 4 and 5, with an arrowhead only if it is the last entry. Odd entries with more
        /// than two floats are drawn as curves.
        /// </summary>
        private void CreatePrecedenceConstraint(float diffX, float diffY, float startX, float startY, List<float[]> segment, string lineColor,
            bool dashed, string direction)
        {
            bool isNotLastSegment = false;

            int lastSegmentPaintPos = segment.Count;
            float endX = 0;
            float endY = 0;

            for (int i = 0; i < lastSegmentPaintPos; i++)
            {
                // With a single entry the whole constraint is one straight line from the start to
                // that point, ending in an arrowhead.
                if (lastSegmentPaintPos == 1)
                {
                    startX = diffX;
                    startY = diffY;
                    endX = segment[i][0];
                    endY = segment[i][1];
                    CreateLine(startX, startY, endX, endY, true, lineColor, dashed, direction);
                }
                else if (lastSegmentPaintPos == 6)
                {
                    startX = diffX;
                    startY = diffY;
                    endX = segment[i][0];
                    endY = segment[i][1];
                    CreateLine(startX, startY, endX, endY, true, lineColor, dashed, direction);
                }
                else if (i == 0)
                {
                    startX = diffX;
                    startY = diffY;
                    endX = segment[i][0];
                    endY = segment[i][1];
                    CreateLine(startX, startY, endX, endY, isNotLastSegment, lineColor, dashed, direction);
                }
                else if (((i % 2) == 0) && (lastSegmentPaintPos == (i + 1)))
                {
                    float last6SegmentX = segment[i - 1][4];
                    float last6SegmentY = segment[i - 1][5];
                    endX = segment[i][0];
                    endY = segment[i][1];
                    CreateLine(last6SegmentX, last6SegmentY, endX, endY, true, lineColor, dashed, direction);
                }
                else if ((i % 2) == 0)
                {
                    float last6SegmentX = segment[i - 1][4];
                    float last6SegmentY = segment[i - 1][5];
                    endX = segment[i][0];
                    endY = segment[i][1];
                    CreateLine(last6SegmentX, last6SegmentY, endX, endY, isNotLastSegment, lineColor, dashed, direction);
                }
                else if (segment[i].Length > 2)
                {
                    CreateCurve(0, 0, segment[i], lineColor);
                }
            }
        }

        /// <summary>
        /// Draws the segment, and on the last segment adds two short strokes from the end point
        /// toward the direction: one with the line pen and one with the arrow pen, of the lengths
        /// DiagramFormat gives. Any direction other than "Left", "Right" or "Up", including an
        /// empty one, takes the downward branch. With a cap length of 10 and endY 155, the stroke
        /// ends at y 165.
        /// </summary>
        private void CreateLine(float startX, float startY, float endX, float endY, bool lastSegment, string lineType, bool dashed, string direction)
        {
            DiagramFormat format = new DiagramFormat();
            format.LineFormat(lineType, dashed);

            Pen linePen = format.LinePen;
            Pen arrowPen = format.ArrowPen;
            PointF linePoint;
            PointF arrowPoint;
            int lineCap = format.LineEndSegmentLength;
            int arrowCap = format.ArrowEndSegmentLength;

            if (direction == "Left")
            {
                linePoint = new PointF(endX - lineCap, endY);
                arrowPoint = new PointF(endX - arrowCap, endY);
            }
            else if (direction == "Right")
            {
                linePoint = new PointF(endX + lineCap, endY);
                arrowPoint = new PointF(endX + arrowCap, endY);
            }
            else if (direction == "Up")
            {
                linePoint = new PointF(endX, endY - lineCap);
                arrowPoint = new PointF(endX, endY - arrowCap);
            }
            else
            {
                linePoint = new PointF(endX, endY + lineCap);
                arrowPoint = new PointF(endX, endY + arrowCap);
            }


            PointF startPoint = new PointF(startX, startY);
            PointF endPoint = new PointF(endX, endY);

            Graphics g = Graphics.FromImage(m_bmp);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawLine(linePen, startPoint, endPoint);

            if (lastSegment)
            {
                g.DrawLine(linePen, endPoint, linePoint);
                g.DrawLine(arrowPen, endPoint, arrowPoint);
            }
        }

        /// <summary>
        /// Colour is picked from the line type name: Success green, Failure red, Output dark slate
        /// blue, and anything else, such as Completion, black, all 2 pixels wide and never dashed.
        /// DrawCurve with tension 0.2 draws a cardinal spline through all three points. The caller
        /// passes 0,0 as the offset because the points are already absolute.
        /// </summary>
        private void CreateCurve(float startX, float startY, float[] segment, string lineType)
        {
            float tightness = 0.2f;
            Pen curvePen;

            if (lineType == LineType.Success.ToString())
            {
                curvePen = new Pen(Color.Green, 2f);
            }
            else if (lineType == LineType.Failure.ToString())
            {
                curvePen = new Pen(Color.Red, 2f);
            }
            else if (lineType == LineType.Output.ToString())
            {
                curvePen = new Pen(Color.DarkSlateBlue, 2f);
            }
            else
            {
                curvePen = new Pen(Color.Black, 2f);
            }

            PointF sCurvePointF = new PointF(startX + segment[0], startY + segment[1]);
            PointF mCurvePointF = new PointF(startX + segment[2], startY + segment[3]);
            PointF eCurvePointF = new PointF(startX + segment[4], startY + segment[5]);

            PointF[] drawPoints = { sCurvePointF, mCurvePointF, eCurvePointF };

            Graphics g = Graphics.FromImage(m_bmp);

            g.SmoothingMode = SmoothingMode.AntiAlias;

            g.DrawCurve(curvePen, drawPoints, tightness);
        }

        #endregion
        #endregion

        #region Public

        /// <summary>
        /// Returns the text between the first "[" and the first "]";
        /// "Package.PrecedenceConstraints[Constraint 1]" gives "Constraint 1". A missing "]" makes
        /// the length negative and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetPrecedenceName(string package)
        {
            int start = package.IndexOf("[");
            int end = package.IndexOf("]");
            return package.Substring(start + 1, end - start - 1);
        }

        /// <summary>
        /// Returns the text before the first dot, so "Seq.PrecedenceConstraints[X]" gives "Seq".
        /// Text without a dot makes IndexOf return -1, and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string GetSubstring(string package)
        {
            int start = package.IndexOf(".");
            return package.Substring(0, start);
        }

        /// <summary>
        /// Draws one diagram and returns the file name, not the full path. It returns an empty
        /// string when there is no designer layout or, for data flow, no matching TaskHost. The
        /// lists and bounds are reset on each call.
        /// </summary>
        public string DrawDiagram(string imgDir, string elementName, string elementId, DiagramType diagramType,
            ElementCollection executables, ElementCollectionHashTable elementCollection)
        {
            Logger.Info("Start drawing diagram image");

            // Resolved first because the data-flow branch matches TaskHost design-time names
            // against this refId.
            string refId = ReferenceId(elementId);
            m_diagramType = diagramType;
            string imgPath = String.Empty;
            string imgNamePrefix = String.Empty;
            XmlNodeList nodesList = null;

            m_executables = executables;
            m_elementCollection = elementCollection;

            // Without a layout document nothing is drawn or saved, and the element lists keep
            // whatever the previous call left in them.
            if (m_xmlDoc == null)
            {
                return String.Empty;
            }

            if (diagramType == DiagramType.ControlFlow)
            {
                imgNamePrefix = "control";
                // Takes the first child of the first Package element in the layout and then that
                // child's first child as the parent of all layout entries; this fixed nesting is
                // read without checks.
                XmlNode childNode = m_xmlDoc.GetElementsByTagName("Package")[0].FirstChild;
                m_graphLayout = childNode.FirstChild;
            }
            else if (diagramType == DiagramType.DataFlow)
            {
                Logger.Info("Collecting Data flow data started");

                imgNamePrefix = "data";
                nodesList = m_xmlDoc.GetElementsByTagName("TaskHost");

                XmlNode childNode = null;

                if (nodesList.Count > 0)
                {
                    Logger.Info("Started analyzing nodes");

                    // Every TaskHost is visited, and the last one whose design-time-name equals
                    // refId supplies the layout; an empty refId from ReferenceId matches only a
                    // TaskHost with an empty name.
                    foreach (XmlNode node in nodesList)
                    {
                        var pathStructure = node.Attributes["design-time-name"].Value.Split('\\');
                        var elementNameDf = pathStructure[pathStructure.Length - 1];
                        if (node.Attributes["design-time-name"].Value == refId)
                        {
                            childNode = node.FirstChild;
                        }
                    }

                    if (childNode == null)
                    {
                        Logger.Info("Layout info is empty");
                        return String.Empty;
                    }

                    m_graphLayout = childNode.FirstChild;
                }
                else
                {
                    Logger.Info("Nodes list is empty");
                    return string.Empty;
                }
            }

            // The name depends only on the prefix and the current time.
            string imgName = GenerateImageName(elementName, imgNamePrefix);
            Logger.Info("Image name:" + imgName);

            imgPath = Path.Combine(imgDir, imgName);
            Logger.Info("Diagram path:" + imgPath);

            // Reset here so elements and bounds from a previous diagram on the same instance do
            // not carry over.
            m_containers.Clear();
            m_tasks.Clear();
            m_pConstraints.Clear();
            m_annotations.Clear();
            m_boundX = 0;
            m_boundY = 0;
            // These steps must keep this order: absolute positions are needed for the bounds, the
            // bounds size the bitmap, and the bitmap must exist before any drawing.
            CreateElements();

            UpdateElementProperties();

            DrawImage();

            DrawElements();

            // Directory.CreateDirectory also creates missing parent folders; it runs before the
            // save so that writing into a new folder does not fail.
            if (!Directory.Exists(imgDir))
            {
                Directory.CreateDirectory(imgDir);
            }

            SaveImage(imgPath);

            Logger.Info("End drawing diagram image");

            Logger.Info("End documenting diagrams");

            return imgName;
        }

        #endregion
        #region Helper methods

        /// <summary>
        /// Builds the prefix, "_flow_" and the local time's year, month, day, hour, minute, second
        /// and millisecond joined without separators or zero padding, so the digit count varies;
        /// any spaces become underscores. A "control" prefix gives "control_flow_" followed by
        /// those digits and ".png".
        /// </summary>
        private static string GenerateImageName(string elementName, string imgNamePrefix)
        {
            return string.Format("{0}_flow_{1}.png", imgNamePrefix, string.Format("{0}{1}{2}{3}{4}{5}{6}",
                DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond)).Replace(" ", "_");
        }

        /// <summary>
        /// Turns each "\}" into "}", so "a\}b" splits as the single part "a}b" instead of two.
        /// </summary>
        private static string SanitizeObjectName(string objectName)
        {
            return objectName.Replace(@"\}", "}");
        }

        #endregion

    }
}
