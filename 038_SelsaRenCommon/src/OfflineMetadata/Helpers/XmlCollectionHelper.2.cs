/*
 * Rebuilds the XML Schema text of each XML schema collection from offline copies of catalog views:
 * components, placements, facets, wildcard namespaces and single-object references. The
 * constructor sorts each view once and builds comparers that use the same keys. It also builds an
 * id-to-row map and a list of cross-namespace imports, and every later lookup depends on those
 * sort orders for its binary searches. GetXmlSchemaCollectionDefinition walks the sorted
 * components. For each collection, GetXmlSchemaDefinition opens one xsd:schema per namespace and
 * then recurses through WriteXmlComponent over the global components and their placed children.
 * Referenced type names get a prefix: t: for the same namespace, xsd: for the built-in collection,
 * and nsN: for an imported namespace.
 */
using SelsaRen.Common.Scripting.Types;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using SelsaRen.Engine;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    /// <summary>
    /// All fields are filled in the constructor and only read afterwards; the XmlWriter that
    /// receives the output is passed from method to method rather than stored.
    /// </summary>
    internal class XmlCollectionHelper<DataSource> where DataSource : IOfflineDataSource
    {
        #region Constants

        #region Component structure types

        /// <summary>
        /// Kind codes compared against the "kind" column of component rows; WriteXmlComponent maps
        /// most of them to an XSD element name, but opens no element for N, Z and P.
        /// </summary>
        private const string ANY_TYPE = "N";
        private const string ANY_SIMPLE_TYPE = "Z";
        private const string PRIMITIVE_TYPE = "P";
        private const string SIMPLE_TYPE = "S";
        private const string LIST_TYPE = "L";
        private const string UNION_TYPE = "U";
        private const string COMPLEX_SIMPLE_TYPE = "C";
        private const string COMPLEX_TYPE = "K";
        private const string ELEMENT = "E";
        private const string MODEL_GROUP = "M";
        private const string ELEMENT_WILDCARD = "W";
        private const string ATTRIBUTE = "A";
        private const string ATTRIBUTE_GROUP = "G";
        private const string ATTRIBUTE_WILDCARD = "V";

        #endregion

        #region Model group enumeration values

        /// <summary>
        /// Values of the "enum" column on model group rows, mapped in WriteXmlComponent to all,
        /// choice and sequence.
        /// </summary>
        private const string MODEL_GROUP_ALL = "A";
        private const string MODEL_GROUP_CHOISE = "C";
        private const string MODEL_GROUP_SEQUENCE = "S";

        #endregion

        #region Derivation enumeration values

        /// <summary>
        /// Values of the "derivation" column; N maps to an empty string, so no derivation element
        /// is opened for it.
        /// </summary>
        private const string DERIVATION_NONE = "N";
        private const string DERIVATION_EXTENSIONS = "E";
        private const string DERIVATION_RESTRICTION = "R";
        private const string DERIVATION_SUBSTITUTION = "S";

        #endregion

        #region Process content enumeration values

        /// <summary>
        /// Values of the "enum" column on wildcard rows; strict writes no processContents
        /// attribute, because strict is the XSD default.
        /// </summary>
        private const string PROCESS_CONTENT_STRICT = "S";
        private const string PROCESS_CONTENT_LAX = "L";
        private const string PROCESS_CONTENT_SKIP = "P";

        #endregion

        #region Facet enumeration values

        /// <summary>
        /// Facet codes read from the "kind" column of facet rows; WriteFacets maps each one to its
        /// XSD facet element name and skips any code not listed here.
        /// </summary>
        private const string FACET_LENGTH = "LG";
        private const string FACET_MIN_LENGTH = "LN";
        private const string FACET_MAX_LENGTH = "LX";
        private const string FACET_MIN_INCLUSIVE = "IN";
        private const string FACET_MAX_INCLUSIVE = "IX";
        private const string FACET_MIN_EXCLUSIVE = "EN";
        private const string FACET_MAX_EXCLUSIVE = "EX";
        private const string FACET_TOTAL_DIGITS = "DT";
        private const string FACET_TOTAL_FRACTION_DIGITS = "DF";
        private const string FACET_WHITESPACE = "WS";
        private const string FACET_ENUMERATION = "EU";
        private const string FACET_PATTERN = "PT";

        #endregion

        /// <summary>
        /// The XSD namespace URI; every element written here is placed in it, and each schema
        /// element binds it to the xsd prefix.
        /// </summary>
        private const string DEFAULT_URI = "http://www.w3.org/2001/XMLSchema";

        #endregion

        #region Fields

        // sys views
        private readonly OfflineDataTable xmlComponents;

        /// <summary>
        /// Placements sorted by parent id and then by placed id, so all children of one parent form
        /// one run and a (parent, child) pair can be found by binary search.
        /// </summary>
        private readonly OfflineDataTable xmlComponentPlacements;

        /// <summary>
        /// Facets sorted by component id and then by facet id, so one component's facets are
        /// contiguous and come out in facet id order.
        /// </summary>
        private readonly OfflineDataTable xmlFacets;

        /// <summary>
        /// Wildcard namespace rows sorted by component id and then by namespace text.
        /// </summary>
        private readonly OfflineDataTable xmlWildcardNamespaces;

        /// <summary>
        /// Class 80 references joined to their names and sorted by class, depid and depsubid;
        /// GetTargetNamespace reads namespace names from here.
        /// </summary>
        private readonly OfflineDataTable sysSingleObjRefs;

        /// <summary>
        /// Distinct (collection, namespace, kind) triples of qualified elements and attributes that
        /// appear as placed components, sorted by collection and namespace.
        /// </summary>
        private readonly OfflineDataTable elementFormQualified;

        // collection misc
        // Help speed up XmlComponent search
        private readonly Dictionary<int, int> componentIdToIndex = new Dictionary<int, int>();

        // List of all types that need import
        private readonly List<ImportTypeItem> importedTypes = new List<ImportTypeItem>();

        // Constant comaparers
        private readonly IComparer<SimpleDataRow> xmlComponentPlacementComparer;

        /// <summary>
        /// Compares on xml_component_id only, which is the leading sort key of the placements
        /// table, so it can locate every placement of one parent.
        /// </summary>
        private readonly IComparer<SimpleDataRow> xmlComponentPlacementsComparer;

        /// <summary>
        /// Orders by placement_id; it re-sorts the placements of one parent into document order,
        /// not into the table order.
        /// </summary>
        private readonly IComparer<SimpleDataRow> xmlComponentPlacementsComparerByPlacementId;

        /// <summary>
        /// Compares on the leading facet key only, to find every facet of one component.
        /// </summary>
        private readonly IComparer<SimpleDataRow> xmlFacetsComparer;

        private readonly IComparer<SimpleDataRow> xmlWildcardNamespacesComparer;

        /// <summary>
        /// Built from the same configurator that sorted sysSingleObjRefs, so probes on class, depid
        /// and depsubid agree with the table order.
        /// </summary>
        private readonly IComparer<SimpleDataRow> sysSingleObjRefsComparer;

        /// <summary>
        /// Compares on collection and namespace, the two sort keys of elementFormQualified.
        /// </summary>
        private readonly IComparer<SimpleDataRow> elementFormQualifiedComparer;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sysViews">Sys views instance with SQL Server metadata</param>
        public XmlCollectionHelper(SysViews<DataSource> sysViews)
        {
            //sorting on xmlComponents
            List<SelsaRen.Common.OfflineMetadata.Evaluators.OrderByExpression> listOrders = new List<SelsaRen.Common.OfflineMetadata.Evaluators.OrderByExpression>();
            // Sorting by collection and then namespace is what lets
            // GetXmlSchemaCollectionDefinition and GetXmlSchemaDefinition treat each collection,
            // and each namespace inside it, as one contiguous run of rows.
            listOrders.Add(new OrderByExpression(true, "xml_collection_id"));
            listOrders.Add(new OrderByExpression(true, "xml_namespace_id"));
            listOrders.Add(new OrderByExpression(true, "scoping_xml_component_id"));
            listOrders.Add(new OrderByExpression(true, "kind"));
            listOrders.Add(new OrderByExpression(true, "name", true));
            xmlComponents = new OrderByEvaluator(sysViews.SysXmlComponents, new OrderByConfigurator(listOrders)).GetResult();

            //fill Id To Index dictonary
            int index = 0;
            foreach (var row in xmlComponents.Rows)
            {
                // Maps each component id to its row index in the sorted table; Dictionary.Add
                // throws on a repeated key, so component ids must be unique.
                componentIdToIndex.Add((int)row["xml_component_id"], index);
                index++;
            }

            //sorting for xmlComponentPlacements table
            listOrders = new List<OrderByExpression>();
            listOrders.Add(new OrderByExpression(true, "xml_component_id"));
            listOrders.Add(new OrderByExpression(true, "placed_xml_component_id"));
            xmlComponentPlacements = new OrderByEvaluator(sysViews.SysXmlSchemaComponentPlacements, new OrderByConfigurator(listOrders)).GetResult();
            //fill comparer.
            xmlComponentPlacementComparer = SortHelper.GetComparer(new OrderByConfigurator(listOrders), xmlComponentPlacements);

            //sorting for simple placement table
            listOrders = new List<OrderByExpression>();
            listOrders.Add(new OrderByExpression(true, "xml_component_id"));
            // A comparer on a leading prefix of the sort keys still agrees with the table order,
            // which lets FindAllWithBinarySearch find the whole run for one parent.
            xmlComponentPlacementsComparer = SortHelper.GetComparer(new OrderByConfigurator(listOrders), xmlComponentPlacements);

            listOrders = new List<OrderByExpression>();
            listOrders.Add(new OrderByExpression(true, "placement_id"));
            xmlComponentPlacementsComparerByPlacementId = SortHelper.GetComparer(new OrderByConfigurator(listOrders), xmlComponentPlacements);

            //sorting for Facets table
            listOrders = new List<OrderByExpression>();
            listOrders.Add(new OrderByExpression(true, "xml_component_id"));
            listOrders.Add(new OrderByExpression(true, "facet_id"));
            // Facet rows are sorted here so that later lookups by component id can use binary
            // search.
            xmlFacets = new OrderByEvaluator(sysViews.SysXmlSchemaFacets, new OrderByConfigurator(listOrders)).GetResult();

            listOrders = new List<OrderByExpression>();
            listOrders.Add(new OrderByExpression(true, "xml_component_id"));
            xmlFacetsComparer = SortHelper.GetComparer(new OrderByConfigurator(listOrders), xmlFacets);

            //sorting for wildcards namespaces
            listOrders = new List<OrderByExpression>();
            listOrders.Add(new OrderByExpression(true, "xml_component_id"));
            listOrders.Add(new OrderByExpression(true, "namespace"));
            xmlWildcardNamespaces = new OrderByEvaluator(sysViews.SysXmlSchemaWildcardNamespaces, new OrderByConfigurator(listOrders)).GetResult();

            listOrders = new List<OrderByExpression>();
            listOrders.Add(new OrderByExpression(true, "xml_component_id"));
            xmlWildcardNamespacesComparer = SortHelper.GetComparer(new OrderByConfigurator(listOrders), xmlFacets);

            //sorting of SingleObjRefs --for class = 80
            Evaluator cwResult = new WhereEvaluator(sysViews.SysSingleObjRefs2005,
                new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("class"), new ConstExpression(80)));

            // The left join keeps every class 80 reference and takes the name from the
            // qualified-names view where indepid equals nid; a reference with no match keeps a
            // null name.
            List<ColumnSelector> columns = new List<ColumnSelector>();
            columns.Add(new ColumnSelector("t1.class", "class"));
            columns.Add(new ColumnSelector("t1.depid", "depid"));
            columns.Add(new ColumnSelector("t1.depsubid", "depsubid"));
            columns.Add(new ColumnSelector("t2.name", "name"));
            cwResult = new JoinEvaluator(cwResult, sysViews.SysQNames, new JoinConfigurator(JoinType.Left, "indepid", "nid", "t1", "t2", columns));

            // This one configurator both sorts the rows and builds the comparer, so a probe row
            // holding class, depid and depsubid finds its match by binary search.
            OrderByConfigurator orderConfigurator = new OrderByConfigurator(new OrderByExpression[] {
                new OrderByExpression(true, "class"),
                new OrderByExpression(true, "depid"),
                new OrderByExpression(true, "depsubid") });

            cwResult = new OrderByEvaluator(cwResult, orderConfigurator);
            sysSingleObjRefs = cwResult.GetResult();

            sysSingleObjRefsComparer = SortHelper.GetComparer(orderConfigurator, sysSingleObjRefs);

            //sorting of ref_elements
            cwResult = new JoinEvaluator(sysViews.SysXmlSchemaComponentPlacements, sysViews.SysXmlComponents,
                new JoinConfigurator(JoinType.Left, "xml_component_id", "xml_component_id", "t1", "t2", new ColumnSelector[] { new ColumnSelector("t1.placed_xml_component_id", "placed_xml_component_id"),
                    new ColumnSelector("t2.xml_collection_id", "xml_collection_id"),
                    new ColumnSelector("t2.xml_namespace_id", "xml_namespace_id") }));

            // The second join adds the placed component's collection and namespace. After both
            // joins, each row says which schema (collection, namespace) places a component that
            // belongs to which other schema.
            cwResult = new JoinEvaluator(cwResult, sysViews.SysXmlComponents,
                new JoinConfigurator(JoinType.Left, "placed_xml_component_id", "xml_component_id", "t1", "t2", new ColumnSelector[] { new ColumnSelector("t1.*"),
                    new ColumnSelector("t2.xml_collection_id", "placed_xml_collection_id"),
                    new ColumnSelector("t2.xml_namespace_id", "placed_xml_namespace_id") }));

            // Sorting on all four ids puts repeated pairs next to each other and groups every pair
            // of one owning schema together; the loop below depends on both.
            orderConfigurator = new OrderByConfigurator(new OrderByExpression[] {
                new OrderByExpression(true, "xml_collection_id"),
                new OrderByExpression(true, "xml_namespace_id"),
                new OrderByExpression(true, "placed_xml_collection_id"),
                new OrderByExpression(true, "placed_xml_namespace_id") });
            cwResult = new OrderByEvaluator(cwResult, orderConfigurator);

            // Counter for import prefixes; it restarts at 1 for each owning schema and becomes the
            // N of nsN.
            int nameOrder = 1;

            ImportTypeItem previous = null;
            ImportTypeItem current;
            // Example: owning schema (5,1) places components from (5,2), (5,2) and (7,1). The
            // first (5,2) gets order 1 and is added. The second equals the previous item and is
            // skipped. (7,1) gets order 2. A later owner (6,1) restarts at 1.
            foreach (SimpleDataRow row in cwResult.GetResult().Rows)
            {
                current = ImportTypeItem.CreateInstance(row);

                //Check some default conditions
                if (current.placedXmlCollectionId == 1)
                {
                    //placed is xml collection (all namespaces)
                    continue;
                }

                // Components of the same schema are referenced with the t: prefix, so they need no
                // import either.
                if (current.placedXmlCollectionId == current.xmlCollectionId && current.placedXmlNamespaceId == current.xmlNamespaceId)
                {
                    //own
                    continue;
                }

                // A change of owning schema resets numbering, so prefixes are local to each
                // xsd:schema element.
                if (previous == null || !current.SchemaEquals(previous))
                {
                    nameOrder = 1;
                }

                current.placedNamespaceOrder = nameOrder;

                // Only the first row of each distinct four-id pair is kept; previous moves only
                // when an item is added, so the comparison is always against the last added item.
                if (previous == null || current.CompareTo(previous) != 0)
                {
                    previous = current;
                    // The namespace name is resolved once here and is reused both for the xmlns
                    // declaration and for the import element.
                    current.placedNamespaceName = GetTargetNamespace(current.placedXmlCollectionId, current.placedXmlNamespaceId);
                    importedTypes.Add(current);
                    nameOrder++;
                }
            }

            //sorting of element_form_qualified
            cwResult = new WhereEvaluator(
                sysViews.SysXmlComponents,
                new LogicalBinaryOperator(LogicalOperation.And,
                                      new InPredicate(new ColumnExpression("kind"), new Expression[] { new ConstExpression(ELEMENT), new ConstExpression(ATTRIBUTE) }),
                                        new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_qualified"), new ConstExpression(1))));

            // The inner join keeps only qualified elements and attributes that occur as placed
            // components, and projects each one onto its own collection, namespace and kind.
            cwResult = new JoinEvaluator(cwResult, sysViews.SysXmlSchemaComponentPlacements,
                new JoinConfigurator(JoinType.Inner, "xml_component_id", "placed_xml_component_id", "t1", "t2", new ColumnSelector[] {
                    new ColumnSelector("t1.xml_collection_id", "xml_collection_id"),
                    new ColumnSelector("t1.xml_namespace_id", "xml_namespace_id"),
                    new ColumnSelector("t1.kind", "kind") }));

            // Grouping with no aggregates removes duplicate triples, so each schema has at most
            // one row per kind.
            cwResult = new GroupByEvaluator(cwResult, new String[] { "xml_collection_id", "xml_namespace_id", "kind" },
                                                 new List<AggregateExpression>());

            listOrders = new List<OrderByExpression>();
            listOrders.Add(new OrderByExpression(true, "xml_collection_id"));
            listOrders.Add(new OrderByExpression(true, "xml_namespace_id"));
            cwResult = new OrderByEvaluator(cwResult, new OrderByConfigurator(listOrders));

            elementFormQualified = cwResult.GetResult();
            elementFormQualifiedComparer = SortHelper.GetComparer(new OrderByConfigurator(listOrders), elementFormQualified);
        }

        #endregion

        /// <summary>
        /// Gets DataTable that contains data for XmlSchemaCollectionDefinition as rows with following columns: xml_collection_id and definition
        /// </summary>
        /// <returns>Returns DataTable</returns>
        public OfflineDataTable GetXmlSchemaCollectionDefinition()
        {
            // Two-column result holding one row per collection other than the built-in one.
            OfflineDataTable table = new OfflineDataTable();
            table.Columns.Add(new SimpleDataColumn("xml_collection_id", ColumnType.Int));
            table.Columns.Add(new SimpleDataColumn("definition", ColumnType.SqlVariant));

            // Because rows are sorted by collection id, a change from lastId marks the first row
            // of a new collection; starting at 0 makes the first row count as a change unless its
            // id is 0.
            int lastId = 0;
            //Search xml_collection_id from XmlComponents
            for (int i = 0; i < xmlComponents.Rows.Count; i++)
            {
                int xmlCollectionId = (int)xmlComponents.Rows[i]["xml_collection_id"];

                if (xmlCollectionId != lastId)
                {
                    lastId = xmlCollectionId;
                    // lastId is updated before the continue, so the remaining rows of the built-in
                    // collection are not treated as new collections.
                    if (xmlCollectionId == 1)
                    {
                        //Builtin collection - do not process
                        continue;
                    }

                    // Passes the index of the collection's first row. Example: sorted collection
                    // ids [1,1,3,3,4] produce definitions starting at index 2 and at index 4.
                    string definition = GetXmlSchemaDefinition(i);
                    SimpleDataRow row = table.NewRow();
                    row["xml_collection_id"] = xmlCollectionId;
                    row["definition"] = definition;
                    table.Rows.Add(row);
                }
            }
            
            return table;
        }

        /// <summary>
        /// Gets XmlSchemaDefinition from XmlComponent
        /// </summary>
        /// <param name="xmlComponentIndex">Component index</param>
        /// <returns>Definition of the current XmlComponent</returns>
        private string GetXmlSchemaDefinition(int xmlComponentIndex)
        {
            // Fragment conformance allows several sibling xsd:schema roots in one string, one for
            // each namespace in the collection.
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.Indent = false;
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                //Write Schemas
                int i = xmlComponentIndex;
                int xmlCollectionId = (int)xmlComponents.Rows[xmlComponentIndex]["xml_collection_id"];
                int xmlNamespaceId;
                // -1 marks that no schema is open yet, so the first row opens one without closing
                // anything.
                int lastNamespaceId = -1;

                for (; i < xmlComponents.Rows.Count; i++)
                {
                    int xmlCollectionId2 = (int)xmlComponents.Rows[i]["xml_collection_id"];
                    xmlNamespaceId = (int)xmlComponents.Rows[i]["xml_namespace_id"];

                    // The collection's rows are contiguous, so the first row of another collection
                    // ends the scan.
                    if (xmlCollectionId2 != xmlCollectionId)
                    {
                        break;
                    }

                    if (lastNamespaceId != xmlNamespaceId)
                    {
                        // Namespaces are contiguous within a collection, so the previous schema is
                        // closed before the next one is opened.
                        if (lastNamespaceId != -1)
                        {
                            //Close Schema
                            writer.WriteEndElement();
                        }
                        lastNamespaceId = xmlNamespaceId;
                        WriteXmlSchemaNamespace(xmlCollectionId, lastNamespaceId, writer);
                    }

                    //Check if components is "Global".
                    if (xmlComponents.Rows[i]["scoping_xml_component_id"] == DBNull.Value)
                    {
                        WriteXmlComponent(writer, xmlComponents.Rows[i], DBNull.Value);
                    }
                }

                //End schema
                writer.WriteEndElement();

                // Flush pushes any buffered output into the StringBuilder before it is read.
                writer.Flush();

                return sb.ToString();
            }
        }

        /// <summary>
        /// Append XmlSchema attributes
        /// </summary>
        /// <param name="xmlCollectionId">Collection id of the XmlSchema</param>
        /// <param name="xmlNamespaceId">Namespace id of the XmlSchema</param>
        /// <param name="xmlWriter">Current XmlWriter instance</param>
        private void WriteXmlSchemaNamespace(int xmlCollectionId, int xmlNamespaceId, XmlWriter xmlWriter)
        {
            // The schema element is left open; GetXmlSchemaDefinition writes the namespace's
            // components into it and then closes it. All attributes are written before the import
            // children, because XmlWriter can only add attributes to the open start tag.
            xmlWriter.WriteStartElement("xsd", "schema", DEFAULT_URI);
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, DEFAULT_URI);

            List<ImportTypeItem> typeItems = GetImportedTypes(xmlCollectionId, xmlNamespaceId);

            foreach (var item in typeItems)
            {
                // The ns1, ns2 and later prefixes match the ones GetBaseName emits, since both
                // come from placedNamespaceOrder.
                xmlWriter.WriteAttributeString("xmlns", $"ns{item.placedNamespaceOrder}", null, item.placedNamespaceName);
            }

            string tns = GetTargetNamespace(xmlCollectionId, xmlNamespaceId);

            // An empty or null name, for example when no reference row was found, gives a schema
            // with no t prefix and no targetNamespace.
            if (!string.IsNullOrEmpty(tns))
            {
                xmlWriter.WriteAttributeString("xmlns", "t", null, tns);
                xmlWriter.WriteAttributeString("targetNamespace", tns);
            }

            bool elementQualified;
            bool attributeQualified;
            // Each flag is true if at least one qualified component of that kind in this schema is
            // placed somewhere.
            GetQualifiedValues(xmlCollectionId, xmlNamespaceId, out elementQualified, out attributeQualified);

            if (attributeQualified)
            {
                xmlWriter.WriteAttributeString("attributeFormDefault", "qualified");
            }

            if (elementQualified)
            {
                xmlWriter.WriteAttributeString("elementFormDefault", "qualified");
            }

            // Imports are written after all attributes and before any component, so they come
            // first in the schema content.
            foreach (var item in typeItems)
            {
                xmlWriter.WriteStartElement("xsd", "import", DEFAULT_URI);
                xmlWriter.WriteAttributeString("namespace", item.placedNamespaceName);
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Write the XmlComponent attributes and its children
        /// </summary>
        /// <param name="xmlWriter">XmlWriter instance</param>
        /// <param name="row">Current XmlComponent</param>
        /// <param name="parentId">Parent component Id</param>
        private void WriteXmlComponent(XmlWriter xmlWriter, SimpleDataRow row, Object parentId)
        {
            // Counts the elements this call opens, starting at 1 for the main element; each
            // wrapper (complexContent, derivation, list, union) adds one. The loop at the end
            // closes them all after the children, so the children sit inside the innermost
            // wrapper.
            int extraEndTag = 1;

            // Bit flags read from status: bit 1 gives abstract, bit 2 gives mixed, and bit 8 on
            // elements gives nillable; the final and block helpers read the higher bits.
            int status = (int)row["status"];//Get the current status
            string kind = (string)row["kind"];
            //Write
            switch (kind)
            {
                case SIMPLE_TYPE:
                    xmlWriter.WriteStartElement("simpleType", DEFAULT_URI);
                    break;
                case LIST_TYPE:
                    xmlWriter.WriteStartElement("simpleType", DEFAULT_URI);
                    break;
                case UNION_TYPE:
                    xmlWriter.WriteStartElement("simpleType", DEFAULT_URI);
                    break;
                case COMPLEX_SIMPLE_TYPE:
                    xmlWriter.WriteStartElement("complexType", DEFAULT_URI);
                    break;
                case COMPLEX_TYPE:
                    xmlWriter.WriteStartElement("complexType", DEFAULT_URI);
                    break;
                case ELEMENT:
                    xmlWriter.WriteStartElement("element", DEFAULT_URI);
                    if ((status & 1) > 0)
                    {
                        xmlWriter.WriteAttributeString("abstract", "true");
                    }

                    if ((status & 2) > 0)
                    {
                        xmlWriter.WriteAttributeString("mixed", "true");
                    }

                    if ((status & 8) > 0)
                    {
                        xmlWriter.WriteAttributeString("nillable", "true");
                    }
                    break;
                case MODEL_GROUP:
                    // Model group codes not listed below pass through unchanged and are used as
                    // the element name.
                    string modelGroupKind = (string)row["enum"];
                    switch (modelGroupKind)
                    {
                        case MODEL_GROUP_ALL:
                            modelGroupKind = "all";
                            break;
                        case MODEL_GROUP_CHOISE:
                            modelGroupKind = "choice";
                            break;
                        case MODEL_GROUP_SEQUENCE:
                            modelGroupKind = "sequence";
                            break;
                    }
                    xmlWriter.WriteStartElement(modelGroupKind, DEFAULT_URI);
                    break;
                case ELEMENT_WILDCARD:
                    xmlWriter.WriteStartElement("any", DEFAULT_URI);
                    break;
                case ATTRIBUTE:
                    xmlWriter.WriteStartElement("attribute", DEFAULT_URI);
                    break;
                case ATTRIBUTE_GROUP:
                    xmlWriter.WriteStartElement("attributeGroup", DEFAULT_URI);
                    break;
                case ATTRIBUTE_WILDCARD:
                    xmlWriter.WriteStartElement("anyAttribute", DEFAULT_URI);
                    break;
                // No element is opened for these kinds.
                case ANY_TYPE:
                    //Nothing found
                    break;
                case ANY_SIMPLE_TYPE:
                    //Nothing found
                    break;
                case PRIMITIVE_TYPE:
                    //Nothing found
                    break;
            }

            // The name must go on the element opened by the switch, so it is written before any
            // wrapper child is started.
            if (row["name"] != DBNull.Value)
            {
                xmlWriter.WriteAttributeString("name", (string)row["name"]);
            }

            // Final and block values for types come from bits 0x04 to 0x20 of status, decoded by
            // the type helpers.
            if (kind == SIMPLE_TYPE || kind == COMPLEX_TYPE || kind == COMPLEX_SIMPLE_TYPE)
            {
                if ((status & 1) > 0)
                {
                    xmlWriter.WriteAttributeString("abstract", "true");
                }

                if ((status & 2) > 0)
                {
                    xmlWriter.WriteAttributeString("mixed", "true");
                }

                string finalValue = GetFinalValueForType(status);

                if (!string.IsNullOrEmpty(finalValue))
                {
                    xmlWriter.WriteAttributeString("final", finalValue);
                }

                finalValue = GetBlockValueForType(status);

                if (!string.IsNullOrEmpty(finalValue))
                {
                    xmlWriter.WriteAttributeString("block", finalValue);
                }
            }

            // Elements use their own bit layout, decoded by the element helpers.
            if (kind == ELEMENT)
            {
                string finalValue = GetFinalValueForElement(status);

                if (!string.IsNullOrEmpty(finalValue))
                {
                    xmlWriter.WriteAttributeString("final", finalValue);
                }

                finalValue = GetBlockValueForElement(status);

                if (!string.IsNullOrEmpty(finalValue))
                {
                    xmlWriter.WriteAttributeString("block", finalValue);
                }
            }

            // For complex content, children are written inside a complexContent wrapper that adds
            // one end tag.
            if (kind == COMPLEX_TYPE)
            {
                xmlWriter.WriteStartElement("complexContent", DEFAULT_URI);
                if ((status & 2) > 0)
                {
                    xmlWriter.WriteAttributeString("mixed", "true");
                }
                extraEndTag++;
            }

            // Derivation codes not listed below also pass through unchanged as the element name.
            string derivation = (string)row["derivation"];

            switch (derivation)
            {
                case DERIVATION_NONE:
                    derivation = "";
                    break;
                case DERIVATION_EXTENSIONS:
                    derivation = "extension";
                    break;
                case DERIVATION_RESTRICTION:
                    derivation = "restriction";
                    break;
                case DERIVATION_SUBSTITUTION:
                    derivation = "substitution";
                    break;
            }

            // Example: kind K with derivation R opens complexType, then complexContent, then
            // restriction, so extraEndTag reaches 3.
            if (!string.IsNullOrEmpty(derivation))
            {
                extraEndTag++;
                xmlWriter.WriteStartElement(derivation, DEFAULT_URI);
            }

            if (kind == LIST_TYPE)
            {
                extraEndTag++;
                xmlWriter.WriteStartElement("list", DEFAULT_URI);
            }

            if (kind == UNION_TYPE)
            {
                extraEndTag++;
                xmlWriter.WriteStartElement("union", DEFAULT_URI);
            }

            //write the base type name.
            if (row["base_xml_component_id"] != DBNull.Value)
            {
                int baseId = (int)row["base_xml_component_id"];
                string baseName = GetBaseName(baseId, row);
                string attributeName;

                if (kind.Equals(ELEMENT) || kind.Equals(ATTRIBUTE))
                {
                    attributeName = "type";
                }
                else
                {
                    attributeName = "base";
                }

                xmlWriter.WriteAttributeString(attributeName, baseName);
            }

            // For wildcards, the namespaces are written as a space-separated list; status bit 1
            // replaces the list with ##other, but only when the list is non-empty.
            if (kind == ELEMENT_WILDCARD || kind == ATTRIBUTE_WILDCARD)
            {
                string wildCardNamespaces = GetWildcardNamespaces((int)row["xml_component_id"]);

                if (!string.IsNullOrEmpty(wildCardNamespaces))
                {
                    if (((int)row["status"] & 1) > 0)
                    {
                        wildCardNamespaces = "##other";
                    }

                    xmlWriter.WriteAttributeString("namespace", wildCardNamespaces);
                }
                switch ((string)row["enum"])
                {
                    case PROCESS_CONTENT_STRICT:
                        break;
                    case PROCESS_CONTENT_LAX:
                        xmlWriter.WriteAttributeString("processContents", "lax");
                        break;
                    case PROCESS_CONTENT_SKIP:
                        xmlWriter.WriteAttributeString("processContents", "skip");
                        break;
                }
            }

            // This component's placements in placement_id order; the list is used first for the
            // type attribute and then for the children.
            List<SimpleDataRow> placements = GetXmlComponentPlacements((int)row["xml_component_id"]);

            // Must run before any child element is written, because it adds an attribute to the
            // open tag.
            WriteTypeAttribute(xmlWriter, placements, row, kind);//Write types

            if (kind == ELEMENT || kind == ATTRIBUTE)
            {
                if (row["default_value"] != DBNull.Value)
                {
                    xmlWriter.WriteAttributeString("default", (string)row["default_value"]);
                }
            }

            SimpleDataRow placement = null;

            // parentId is DBNull for global components, so occurrence attributes are looked up
            // only for nested ones.
            if (parentId != DBNull.Value)
            {
                placement = GetXmlComponentPlacement((int)row["xml_component_id"], (int)parentId);
            }

            if (placement != null)
            {
                WritePlacementAttribute(xmlWriter, kind, placement);
            }

            // Facets are child elements written after all attributes; for a derived simple type
            // they land inside restriction.
            WriteFacets(xmlWriter, (int)row["xml_component_id"]);//Write facets

            // A placed component scoped to this one is a local definition and is written
            // recursively. Any other placed component is a reference: groups, wildcards, elements
            // and attributes become ref elements, while type kinds produce no element because
            // WriteTypeAttribute already named them.
            foreach (var item in placements)
            {
                int xmlComponentId = (int)item["placed_xml_component_id"];
                SimpleDataRow row2 = GetXmlComponent(xmlComponentId);

                if (!row2["scoping_xml_component_id"].Equals(row["xml_component_id"]))
                {
                    string kind2 = (string)row2["kind"];

                    if (kind2 == ELEMENT || kind2 == MODEL_GROUP || kind2 == ELEMENT_WILDCARD || 
                        kind2 == ATTRIBUTE || kind2 == ATTRIBUTE_GROUP || kind2 == ATTRIBUTE_WILDCARD )
                    {
                        string baseName = GetBaseName(xmlComponentId, row);
                        // An unnamed target resolves to an empty name, and then no ref element is
                        // written.
                        if (!String.IsNullOrEmpty(baseName))
                        {
                            xmlWriter.WriteStartElement(kind2 == ATTRIBUTE ? "attribute" : kind2 == ATTRIBUTE_GROUP ? "attributeGroup" : "element", DEFAULT_URI);
                            xmlWriter.WriteAttributeString("ref", baseName);
                            // Occurrence attributes come from this placement row, not from a
                            // lookup.
                            WritePlacementAttribute(xmlWriter, kind2, item);
                            xmlWriter.WriteEndElement();
                        }
                    }
                }
                else
                {
                    //Write children
                    WriteXmlComponent(xmlWriter, row2, row["xml_component_id"]);
                }
            }

            // Closes every element this call opened, innermost first.
            while (extraEndTag > 0)
            {
                xmlWriter.WriteEndElement();
                extraEndTag--;
            }
        }

        /// <summary>
        /// Write type attribute on component, based on children placements.
        /// </summary>
        /// <param name="xmlWriter">XmlWriter instance</param>
        /// <param name="placements">Children placements</param>
        /// <param name="row">Parent component</param>
        /// <param name="kind">Parent component type</param>
        private void WriteTypeAttribute(XmlWriter xmlWriter, IEnumerable<SimpleDataRow> placements, SimpleDataRow row, string kind)
        {
            // Collects the prefixed names of placed type components that are not scoped to this
            // component. Example: a union placing xsd string and its own type Foo gets
            // memberTypes="xsd:string t:Foo".
            StringBuilder sb = new StringBuilder();

            foreach (var placement in placements)
            {
                int placedComponentId = (int)placement["placed_xml_component_id"];

                SimpleDataRow placedComponent = GetXmlComponent(placedComponentId);

                if (!placedComponent["scoping_xml_component_id"].Equals(row["xml_component_id"]))
                {
                    string placedKind = (string)placedComponent["kind"];

                    if (placedKind == ANY_TYPE || placedKind == ANY_SIMPLE_TYPE || placedKind == PRIMITIVE_TYPE
                        || placedKind == SIMPLE_TYPE || placedKind == LIST_TYPE || placedKind == UNION_TYPE
                        || placedKind == COMPLEX_TYPE || placedKind == COMPLEX_SIMPLE_TYPE)
                    {
                        if (sb.Length > 0)
                        {
                            sb.Append(" ");
                        }

                        // Names are resolved relative to the parent row's schema, which decides
                        // between t:, xsd: and nsN:.
                        string baseName = GetBaseName(placedComponentId, row);

                        if (!string.IsNullOrEmpty(baseName))
                        {
                            sb.Append(baseName);
                        }
                    }
                }
            }

            if (sb.Length > 0)
            {
                // Lists use itemType, unions use memberTypes, and every other kind uses type.
                switch (kind)
                {
                    case LIST_TYPE:
                        xmlWriter.WriteAttributeString("itemType", sb.ToString());
                        break;
                    case UNION_TYPE:
                        xmlWriter.WriteAttributeString("memberTypes", sb.ToString());
                        break;
                    default:
                        xmlWriter.WriteAttributeString("type", sb.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Write placement attributes
        /// </summary>
        /// <param name="xmlWriter">XmlWriter instance</param>
        /// <param name="kind">Component type</param>
        /// <param name="placement">Placement instance</param>
        private static void WritePlacementAttribute(XmlWriter xmlWriter, string kind, SimpleDataRow placement)
        {
            //Write attributes based on occurences
            int minOccurences = (int)placement["min_occurences"];
            // Attributes express occurrence through use: min 1 gives required, max 0 gives
            // prohibited and overrides it, and optional is the default, so it is not written.
            int maxOccurences = (int)placement["max_occurences"];

            if (kind == ATTRIBUTE)
            {
                string use = "optional";
                if (minOccurences == 1)
                {
                    use = "required";
                }

                if (maxOccurences == 0)
                {
                    use = "prohibited";
                }

                if (use != "optional")
                {
                    xmlWriter.WriteAttributeString("use", use);
                }
            }
            else
            {
                // Other kinds omit values equal to the XSD default of 1. Example: min 0 and max
                // Int32.MaxValue give minOccurs="0" maxOccurs="unbounded".
                if (minOccurences != 1)
                {
                    xmlWriter.WriteAttributeString("minOccurs", minOccurences.ToString(CultureInfo.InvariantCulture));
                }

                if (maxOccurences != 1)
                {
                    xmlWriter.WriteAttributeString("maxOccurs", maxOccurences == Int32.MaxValue ? "unbounded" : maxOccurences.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Get the base name from xml component 
        /// </summary>
        /// <param name="xmlComponentId">Parent xml component id</param>
        /// <param name="row">Current xml component</param>
        /// <returns>Returns base name as string.</returns>
        private string GetBaseName(int xmlComponentId, SimpleDataRow row)
        {
            // Looks up the referenced component through the id-to-index map.
            SimpleDataRow baseComponent = GetXmlComponent(xmlComponentId);

            // An unnamed (anonymous) component has no referable name, so an empty string is
            // returned and callers skip it.
            if (baseComponent["name"] == DBNull.Value)
            {
                return "";
            }

            string baseName = (string)baseComponent["name"];

            int xmlCollectionId = (int)row["xml_collection_id"];
            int xmlNamespaceId = (int)row["xml_namespace_id"];

            int baseXmlCollectionId = (int)baseComponent["xml_collection_id"];
            int baseXmlNamespaceId = (int)baseComponent["xml_namespace_id"];

            // The prefix depends on where the referencing row lives, not on the base alone.
            // Example: a row in (5,1) referring to Foo in (7,1), imported with order 2, gives
            // "ns2:Foo".
            if (xmlCollectionId == baseXmlCollectionId && xmlNamespaceId == baseXmlNamespaceId)
            {
                //if in same namespace
                baseName = String.Format(CultureInfo.InvariantCulture, "t:{0}", baseName);
            }
            else if (baseXmlCollectionId == 1)
            {
                //if builtIn namespace
                baseName = String.Format(CultureInfo.InvariantCulture, "xsd:{0}", baseName);
            }
            else
            {
                // Finds the import that the constructor registered for this pair of schemas.
                var importedType = GetImportedType(xmlCollectionId, xmlNamespaceId, baseXmlCollectionId, baseXmlNamespaceId);
                baseName = String.Format(CultureInfo.InvariantCulture, "ns{0}:{1}", importedType.placedNamespaceOrder, baseName);
            }
            return baseName;
        }

        /// <summary>
        /// Add Facets attributes
        /// </summary>
        /// <param name="xmlWriter">XmlWriter instance</param>
        /// <param name="xmlComponentId">Component Id</param>
        private void WriteFacets(XmlWriter xmlWriter, int xmlComponentId)
        {
            // Facets come back in facet_id order, and each is written as an empty element with a
            // value attribute.
            List<SimpleDataRow> rows = GetXmlFacets(xmlComponentId);

            foreach (var row in rows)
            {
                string name = String.Empty;

                switch ((string)row["kind"])
                {
                    case FACET_LENGTH:
                        name = "length";
                        break;
                    case FACET_MIN_LENGTH:
                        name = "minLength";
                        break;
                    case FACET_MAX_LENGTH:
                        name = "maxLength";
                        break;
                    case FACET_MIN_INCLUSIVE:
                        name = "minInclusive";
                        break;
                    case FACET_MAX_INCLUSIVE:
                        name = "maxInclusive";
                        break;
                    case FACET_MIN_EXCLUSIVE:
                        name = "minExclusive";
                        break;
                    case FACET_MAX_EXCLUSIVE:
                        name = "maxExclusive";
                        break;
                    case FACET_TOTAL_DIGITS:
                        name = "totalDigits";
                        break;
                    case FACET_TOTAL_FRACTION_DIGITS:
                        name = "fractionDigits";
                        break;
                    case FACET_WHITESPACE:
                        name = "whiteSpace";
                        break;
                    case FACET_ENUMERATION:
                        name = "enumeration";
                        break;
                    case FACET_PATTERN:
                        name = "pattern";
                        break;
                }

                // Facet codes that map to no name leave name empty and are skipped.
                if (!string.IsNullOrEmpty(name))
                {
                    xmlWriter.WriteStartElement(name, DEFAULT_URI);
                    xmlWriter.WriteAttributeString("value", (string)row["value"]);
                    xmlWriter.WriteEndElement();
                }
            }
        }

        #region Type specific handling

        /// <summary>
        /// Bit 0x10 means extension and bit 0x20 means restriction; both together give "#all".
        /// Example: status 0x30 gives "#all" and 0x10 gives "extension".
        /// </summary>
        private static string GetFinalValueForType(int status)
        {
            if ((status & 0x30) == 0x30)
            {
                return "#all";
            }
            else if ((status & 0x10) > 0)
            {
                return "extension";
            }
            else if ((status & 0x20) > 0)
            {
                return "restriction";
            }

            return "";
        }

        /// <summary>
        /// Same pattern for block, using bit 0x04 for extension and 0x08 for restriction.
        /// </summary>
        private static string GetBlockValueForType(int status)
        {
            if ((status & 0x0C) == 0x0C)
            {
                return "#all";
            }
            else if ((status & 0x04) > 0)
            {
                return "extension";
            }
            else if ((status & 0x08) > 0)
            {
                return "restriction";
            }

            return "";
        }

        #endregion

        #region Element

        /// <summary>
        /// Element final bits sit higher: 0x100 for extension and 0x200 for restriction; both
        /// together give "#all".
        /// </summary>
        private static string GetFinalValueForElement(int status)
        {
            if ((status & 0x0300) == 0x0300)
            {
                return "#all";
            }
            else if ((status & 0x0100) > 0)
            {
                return "extension";
            }
            else if ((status & 0x0200) > 0)
            {
                return "restriction";
            }
            return "";
        }

        /// <summary>
        /// Bits 0x20, 0x40 and 0x80 stand for extension, restriction and substitution. All three
        /// give "#all"; otherwise the set bits are listed in that fixed order. Example: 0x60 gives
        /// "extension restriction".
        /// </summary>
        private static string GetBlockValueForElement(int status)
        {
            if ((status & 0xE0) == 0xE0)
            {
                return "#all";
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                if ((status & 0x20) > 0)
                {
                    sb.Append("extension");
                }
                if ((status & 0x40) > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" ");
                    }
                    sb.Append("restriction");
                }
                if ((status & 0x80) > 0)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" ");
                    }
                    sb.Append("substitution");
                }
                return sb.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Joins the component's namespace rows with spaces and returns an empty string when there
        /// are none.
        /// </summary>
        private string GetWildcardNamespaces(int id)
        {
            var rows = this.GetXmlWildcardNamespaces(id);
            var sb = new StringBuilder();
            foreach (var row in rows)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }
                sb.Append((string)row["namespace"]);
            }
            return sb.ToString();
        }

        #region Search helper methods

        /// <summary>
        /// Constant-time lookup through the map built in the constructor; returns null for an id
        /// that is not in the table.
        /// </summary>
        private SimpleDataRow GetXmlComponent(int xmlComponentId)
        {
            int index;
            if (componentIdToIndex.TryGetValue(xmlComponentId, out index))
            {
                return xmlComponents.Rows[index];
            }

            return null;
        }

        private SimpleDataRow GetXmlComponentPlacement(int xmlComponentId, int parentId)
        {
            // The probe row carries both sort keys, so BinarySearch can find the exact (parent,
            // child) placement.
            var comparerRow = xmlComponentPlacements.NewRow();
            comparerRow["placed_xml_component_id"] = xmlComponentId;
            comparerRow["xml_component_id"] = parentId;

            int index = xmlComponentPlacements.Rows.BinarySearch(xmlComponentPlacementComparer, comparerRow);

            // A negative result means no placement matched.
            if (index >= 0)
            {
                return xmlComponentPlacements.Rows[index];
            }

            return null;
        }

        private List<SimpleDataRow> GetXmlComponentPlacements(int xmlComponentId)
        {
            // Probe row with only the parent id, matching the prefix comparer.
            var comparerRow = xmlComponentPlacements.NewRow();
            comparerRow["xml_component_id"] = xmlComponentId;

            var result = xmlComponentPlacements.Rows.FindAllWithBinarySearch(xmlComponentPlacementsComparer, comparerRow);
            // Re-sorted by placement_id so that children are written in placement order rather
            // than in placed-id order.
            result.Sort(xmlComponentPlacementsComparerByPlacementId);
            return result;
        }

        private List<SimpleDataRow> GetXmlFacets(int xmlComponentId)
        {
            var comparerRow = xmlFacets.NewRow();
            comparerRow["xml_component_id"] = xmlComponentId;

            return xmlFacets.Rows.FindAllWithBinarySearch(xmlFacetsComparer, comparerRow);
        }

        private List<SimpleDataRow> GetXmlWildcardNamespaces(int xmlComponentId)
        {
            var comparerRow = xmlWildcardNamespaces.NewRow();
            comparerRow["xml_component_id"] = xmlComponentId;

            return xmlWildcardNamespaces.Rows.FindAllWithBinarySearch(xmlWildcardNamespacesComparer, comparerRow);
        }

        private string GetTargetNamespace(int xmlCollectionId, int xmlNamespaceId)
        {
            var comparerRow = sysSingleObjRefs.NewRow();
            // Class 80 is the namespace class, the same filter the constructor applied to this
            // table.
            comparerRow["class"] = (byte)80;//Xml_Schema_Namespace
            comparerRow["depid"] = xmlCollectionId;
            comparerRow["depsubid"] = xmlNamespaceId;

            int index = sysSingleObjRefs.Rows.BinarySearch(sysSingleObjRefsComparer, comparerRow);

            if (index >= 0)
            {
                // The as cast turns a null name from the left join into a null string.
                return (sysSingleObjRefs.Rows[index]["name"] as string);
            }

            // Returns an empty string when no reference row is found.
            return string.Empty;
        }

        private List<ImportTypeItem> GetImportedTypes(int xmlCollectionId, int xmlNamespaceId)
        {
            // Output elements should be ordered.
            List<ImportTypeItem> imports = new List<ImportTypeItem>();

            // A linear scan that keeps constructor order, so the imports come out in ascending nsN
            // order.
            foreach (var item in importedTypes)
            {
                if (item.xmlCollectionId == xmlCollectionId && item.xmlNamespaceId == xmlNamespaceId)
                {
                    imports.Add(item);
                }
            }

            return imports;
        }

        private ImportTypeItem GetImportedType(int xmlCollectionId, int xmlNamespaceId, int placedXmlCollectionId, int placedXmlNamespaceId)
        {
            // Builds a probe item with the four ids; the name and order fields are left unset, and
            // CompareTo ignores them.
            var item = new ImportTypeItem();
            item.xmlCollectionId = xmlCollectionId;
            item.xmlNamespaceId = xmlNamespaceId;
            item.placedXmlCollectionId = placedXmlCollectionId;
            item.placedXmlNamespaceId = placedXmlNamespaceId;

            foreach (var type in importedTypes)
            {
                if (type.CompareTo(item) == 0)
                {
                    return type;
                }
            }

            // Returns null when no import was registered for the pair.
            return null;
        }

        private void GetQualifiedValues(int xmlCollectionId, int xmlNamespaceId, out bool elementQualified, out bool attributeQualified)
        {
            // The probe uses collection and namespace, which are the only keys of this comparer.
            SimpleDataRow comparerRow = elementFormQualified.NewRow();
            comparerRow["xml_collection_id"] = xmlCollectionId;
            comparerRow["xml_namespace_id"] = xmlNamespaceId;

            elementQualified = false;
            attributeQualified = false;

            // Each row is a distinct kind already, so at most one element row and one attribute
            // row are seen.
            foreach (var row in elementFormQualified.Rows.FindAllWithBinarySearch(elementFormQualifiedComparer, comparerRow))
            {
                switch ((string)row["kind"])
                {
                    case ELEMENT:
                        elementQualified = true;
                        break;
                    case ATTRIBUTE:
                        attributeQualified = true;
                        break;
                }
            }
        }

        #endregion

        #region Nested class

        /// <summary>
        /// Helper class for holding types that need import
        /// </summary>
        private class ImportTypeItem : IComparable<ImportTypeItem>
        {
            /// <summary>
            /// The owning schema, meaning the component that does the placing.
            /// </summary>
            public int xmlCollectionId;
            public int xmlNamespaceId;
            /// <summary>
            /// The schema of the placed component.
            /// </summary>
            public int placedXmlCollectionId;
            public int placedXmlNamespaceId;
            /// <summary>
            /// Target namespace of the placed schema, resolved in the constructor.
            /// </summary>
            public string placedNamespaceName;
            /// <summary>
            /// The N of the nsN prefix, counted from 1 within each owning schema.
            /// </summary>
            public int placedNamespaceOrder;

            /// <summary>
            /// Reads the four ids from a row of the joined placement query in the constructor.
            /// </summary>
            public static ImportTypeItem CreateInstance(SimpleDataRow row)
            {
                return new ImportTypeItem()
                {
                    xmlCollectionId = (int)row["xml_collection_id"],
                    xmlNamespaceId = (int)row["xml_namespace_id"],
                    placedXmlCollectionId = (int)row["placed_xml_collection_id"],
                    placedXmlNamespaceId = (int)row["placed_xml_namespace_id"]
                };
            }

            /// <summary>
            /// Comparing method that within other
            /// methods are used to sort list of ImportItems.
            /// </summary>
            /// <param name="other"></param>
            /// <returns></returns>
            public int CompareTo(ImportTypeItem other)
            {
                // Compares in the same order as the constructor's sort: owner collection, owner
                // namespace, placed collection, placed namespace; zero means the same pair of
                // schemas.
                int result = this.xmlCollectionId.CompareTo(other.xmlCollectionId);

                if (result == 0)
                {
                    result = this.xmlNamespaceId.CompareTo(other.xmlNamespaceId);
                }

                if (result == 0)
                {
                    result = this.placedXmlCollectionId.CompareTo(other.placedXmlCollectionId);
                }

                if (result == 0)
                {
                    result = this.placedXmlNamespaceId.CompareTo(other.placedXmlNamespaceId);
                }

                return result;
            }

            /// <summary>
            /// True when both items belong to the same owning schema, whatever they place.
            /// </summary>
            public bool SchemaEquals(ImportTypeItem other)
            {
                return this.xmlCollectionId == other.xmlCollectionId && this.xmlNamespaceId == other.xmlNamespaceId;
            }
        }

        #endregion
    }
}
