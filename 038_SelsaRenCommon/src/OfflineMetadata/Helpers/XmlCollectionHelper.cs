/*
 * Rebuilds the text of XML Schema documents from the offline XML schema catalog views, one
 * definition string per schema collection. The constructor sorts and joins the views once into
 * lookup tables and numbers each cross-namespace reference; these tables are only read afterwards.
 * GetXmlSchemaCollectionDefinition is the entry point. It walks the sorted components collection
 * by collection and opens an xsd:schema element per namespace through WriteXmlSchemaNamespace. It
 * then writes each top-level component with WriteXmlComponent, which recurses through placements
 * into nested components. GetBaseName qualifies referenced names with the t, xsd or nsN prefixes
 * declared on that schema element.
 */
using SelsaRen.Common.OfflineMetadata.Evaluators;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Internal;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Predicates;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Engine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    /// <summary>
    /// Generic over the data source only so that it can accept SysViews of that source; nothing
    /// else in the class uses the type parameter.
    /// </summary>
    internal class XmlCollectionHelper<DataSource> where DataSource : IOfflineDataSource
    {
        #region Constants
        /// <summary>
        /// Short codes stored in the kind, derivation, enum and facet columns of the catalog rows.
        /// Several share a value (for example "S" is SIMPLE_TYPE, DERIVATION_SUBSTITUTION,
        /// MODEL_GROUP_SEQUENCE and PROCESS_CONTENT_STRICT), which works only because each group is
        /// matched against a different column, so keep new codes within their own column's switch.
        /// </summary>
        private const string ANY_SIMPLE_TYPE = "Z";
        private const string ANY_TYPE = "N";
        private const string ATTRIBUTE = "A";
        private const string ATTRIBUTE_GROUP = "G";
        private const string ATTRIBUTE_WILDCARD = "V";
        private const string COMPLEX_SIMPLE_TYPE = "C";
        private const string COMPLEX_TYPE = "K";
        /// <summary>
        /// The XML Schema namespace; every schema element written here is placed in it, and it is
        /// bound to the xsd prefix on each schema element.
        /// </summary>
        private const string DEFAULT_URI = "http://www.w3.org/2001/XMLSchema";
        private const string DERIVATION_EXTENSIONS = "E";
        private const string DERIVATION_NONE = "N";
        private const string DERIVATION_RESTRICTION = "R";
        private const string DERIVATION_SUBSTITUTION = "S";
        private const string ELEMENT = "E";
        private const string ELEMENT_WILDCARD = "W";
        private const string FACET_ENUMERATION = "EU";
        private const string FACET_LENGTH = "LG";
        private const string FACET_MAX_EXCLUSIVE = "EX";
        private const string FACET_MAX_INCLUSIVE = "IX";
        private const string FACET_MAX_LENGTH = "LX";
        private const string FACET_MIN_EXCLUSIVE = "EN";
        private const string FACET_MIN_INCLUSIVE = "IN";
        private const string FACET_MIN_LENGTH = "LN";
        private const string FACET_PATTERN = "PT";
        private const string FACET_TOTAL_DIGITS = "DT";
        private const string FACET_TOTAL_FRACTION_DIGITS = "DF";
        private const string FACET_WHITESPACE = "WS";
        private const string LIST_TYPE = "L";
        private const string MODEL_GROUP = "M";
        private const string MODEL_GROUP_ALL = "A";
        private const string MODEL_GROUP_CHOISE = "C";
        private const string MODEL_GROUP_SEQUENCE = "S";
        private const string PRIMITIVE_TYPE = "P";
        private const string PROCESS_CONTENT_LAX = "L";
        private const string PROCESS_CONTENT_SKIP = "P";
        private const string PROCESS_CONTENT_STRICT = "S";
        private const string SIMPLE_TYPE = "S";
        private const string UNION_TYPE = "U";
        #endregion

        /// <summary>
        /// One cross-namespace reference: a schema (collection and namespace) that places a
        /// component owned by another schema, plus the nsN number and namespace name given to that
        /// other schema.
        /// </summary>
        private class ImportTypeItem : IComparable<ImportTypeItem>
        {
            /// <summary>
            /// Target namespace of the placed schema, filled by the constructor through
            /// GetTargetNamespace; written as the xmlns:nsN value and as the xsd:import namespace.
            /// </summary>
            public string placedNamespaceName;
            /// <summary>
            /// Number N of the nsN prefix, counted from 1 again for each owning schema, so two
            /// owning schemas can each have an ns1 that points to different namespaces.
            /// </summary>
            public int placedNamespaceOrder;
            public int placedXmlCollectionId;
            public int placedXmlNamespaceId;
            public int xmlCollectionId;
            public int xmlNamespaceId;

            /// <summary>
            /// Orders by owner collection, owner namespace, placed collection, placed namespace,
            /// the same key order the constructor sorts the joined rows by. Adjacent duplicates can
            /// then be found with a result of 0, and GetImportedType matches on all four fields.
            /// </summary>
            public int CompareTo(ImportTypeItem other)
            {
                int result = xmlCollectionId.CompareTo(other.xmlCollectionId);

                if (result == 0) result = xmlNamespaceId.CompareTo(other.xmlNamespaceId);
                if (result == 0) result = placedXmlCollectionId.CompareTo(other.placedXmlCollectionId);
                if (result == 0) result = placedXmlNamespaceId.CompareTo(other.placedXmlNamespaceId);
                return result;
            }

            /// <summary>
            /// Reads the four id columns of one joined placement row; the casts throw if any of
            /// them is DBNull, and the order and name fields are left for the constructor to set.
            /// </summary>
            public static ImportTypeItem CreateInstance(SimpleDataRow row)
            {
                return new ImportTypeItem
                {
                    xmlCollectionId = (int)row["xml_collection_id"],
                    xmlNamespaceId = (int)row["xml_namespace_id"],
                    placedXmlCollectionId = (int)row["placed_xml_collection_id"],
                    placedXmlNamespaceId = (int)row["placed_xml_namespace_id"]
                };
            }

            /// <summary>
            /// Compares only the owning schema, so the constructor can tell when the run of rows
            /// for one owner ends and the nsN numbering must restart.
            /// </summary>
            public bool SchemaEquals(ImportTypeItem other)
            {
                return xmlCollectionId == other.xmlCollectionId && xmlNamespaceId == other.xmlNamespaceId;
            }
        }

        /// <summary>
        /// Distinct (collection, namespace, kind) rows for qualified elements and attributes that
        /// are placed somewhere, sorted by collection and namespace for GetQualifiedValues.
        /// </summary>
        private readonly OfflineDataTable elementFormQualified;
        private readonly IComparer<SimpleDataRow> elementFormQualifiedComparer;
        /// <summary>
        /// Maps xml_component_id to its row index in the sorted xmlComponents table, giving
        /// GetXmlComponent a direct lookup instead of a search.
        /// </summary>
        private readonly Dictionary<int, int> componentIdToIndex = new Dictionary<int, int>();
        private readonly OfflineDataTable sysSingleObjRefs;
        private readonly IComparer<SimpleDataRow> sysSingleObjRefsComparer;
        /// <summary>
        /// Distinct cross-namespace references in owner-then-placed order, with nsN numbers already
        /// assigned; filled once by the constructor.
        /// </summary>
        private readonly List<ImportTypeItem> importedTypes = new List<ImportTypeItem>();
        /// <summary>
        /// Compares placements on both xml_component_id and placed_xml_component_id, matching the
        /// table's sort, for the exact lookup in GetXmlComponentPlacement.
        /// </summary>
        private readonly IComparer<SimpleDataRow> xmlComponentPlacementComparer;
        private readonly OfflineDataTable xmlComponentPlacements;
        /// <summary>
        /// Compares placements on xml_component_id only, so a binary search finds every placement
        /// owned by one component.
        /// </summary>
        private readonly IComparer<SimpleDataRow> xmlComponentPlacementsComparer;
        /// <summary>
        /// Used only to re-sort one component's placements into placement_id order.
        /// </summary>
        private readonly IComparer<SimpleDataRow> xmlComponentPlacementsComparerByPlacementId;
        private readonly OfflineDataTable xmlComponents;
        private readonly OfflineDataTable xmlFacets;
        private readonly IComparer<SimpleDataRow> xmlFacetsComparer;
        private readonly OfflineDataTable xmlWildcardNamespaces;
        private readonly IComparer<SimpleDataRow> xmlWildcardNamespacesComparer;

        /// <summary>
        /// Every table and comparer pair here must share the same leading sort keys, because the
        /// lookups below use binary search against a comparer built from those keys. Sorting
        /// happens once, so later lookups are logarithmic, or constant for components.
        /// </summary>
        public XmlCollectionHelper(SysViews<DataSource> sysViews)
        {
            // xmlComponents
            List<OrderByExpression> orderExpressions = new List<OrderByExpression>();

            orderExpressions.Add(new OrderByExpression(true, "xml_collection_id"));
            orderExpressions.Add(new OrderByExpression(true, "xml_namespace_id"));
            orderExpressions.Add(new OrderByExpression(true, "scoping_xml_component_id"));
            orderExpressions.Add(new OrderByExpression(true, "kind"));
            orderExpressions.Add(new OrderByExpression(true, "name", true));

            OrderByConfigurator orderResult = new OrderByConfigurator(orderExpressions);
            OrderByEvaluator order = new OrderByEvaluator(sysViews.SysXmlComponents, orderResult);

            // Sorted so that each collection's rows, and within it each namespace's rows, are
            // contiguous; GetXmlSchemaCollectionDefinition and GetXmlSchemaDefinition depend on
            // this to detect where a collection or namespace starts and ends.
            xmlComponents = order.GetResult();

            // Indexes follow the sorted order, so componentIdToIndex must be built after sorting;
            // a duplicate xml_component_id would make Dictionary.Add throw.
            int index = 0;

            foreach (SimpleDataRow row in xmlComponents.Rows)
            {
                componentIdToIndex.Add((int)row["xml_component_id"], index);
                index++;
            }

            // sysXmlSchemaComponentPlacements
            orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "xml_component_id"));
            orderExpressions.Add(new OrderByExpression(true, "placed_xml_component_id"));
            orderResult = new OrderByConfigurator(orderExpressions);
            order = new OrderByEvaluator(sysViews.SysXmlSchemaComponentPlacements, orderResult);

            xmlComponentPlacements = order.GetResult();
            // Built with both sort keys so BinarySearch can hit one exact (owner, placed) pair.
            xmlComponentPlacementComparer = SortHelper.GetComparer(orderResult, xmlComponentPlacements);

            // xmlComponentPlacementsComparer
            orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "xml_component_id"));
            orderResult = new OrderByConfigurator(orderExpressions);
            xmlComponentPlacementsComparer = SortHelper.GetComparer(orderResult, xmlComponentPlacements);

            // xmlComponentPlacementsComparerByPlacementId
            orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "placement_id"));
            orderResult = new OrderByConfigurator(orderExpressions);
            xmlComponentPlacementsComparerByPlacementId = SortHelper.GetComparer(orderResult, xmlComponentPlacements);

            // XmlFacets
            orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "xml_component_id"));
            orderExpressions.Add(new OrderByExpression(true, "facet_id"));
            orderResult = new OrderByConfigurator(orderExpressions);
            order = new OrderByEvaluator(sysViews.SysXmlSchemaFacets, orderResult);

            // Sorted by facet_id within each component, which keeps facets grouped per component
            // for the binary search.
            xmlFacets = order.GetResult();

            // Narrower comparer on xml_component_id alone, so FindAllWithBinarySearch returns
            // every facet of a component rather than one.
            orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "xml_component_id"));
            xmlFacetsComparer = SortHelper.GetComparer(new OrderByConfigurator(orderExpressions), xmlFacets);

            // XmlWildcardNamespaces
            orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "xml_component_id"));
            orderExpressions.Add(new OrderByExpression(true, "namespace"));
            orderResult = new OrderByConfigurator(orderExpressions);
            order = new OrderByEvaluator(sysViews.SysXmlSchemaWildcardNamespaces, orderResult);
            xmlWildcardNamespaces = order.GetResult();

            orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "xml_component_id"));
            xmlWildcardNamespacesComparer = SortHelper.GetComparer(new OrderByConfigurator(orderExpressions), xmlFacets);

            // SysSingleObjRefs
            Expression leftExpression = new ColumnExpression("class");
            Expression rightExpression = new ConstExpression(80);
            Predicate predicate = new ComparisonPredicate(ComparisonOperator.Equals, leftExpression, rightExpression);
            Evaluator evaluator = new WhereEvaluator(sysViews.SysSingleObjRefs2005, predicate);
            List<ColumnSelector> columns = new List<ColumnSelector>();

            columns.Add(new ColumnSelector("t1.class", "class"));
            columns.Add(new ColumnSelector("t1.depid", "depid"));
            columns.Add(new ColumnSelector("t1.depsubid", "depsubid"));
            columns.Add(new ColumnSelector("t2.name", "name"));

            // Left join with the QName view on indepid = nid to pull the name, which becomes the
            // target namespace string; a missing match leaves name as DBNull.
            JoinConfigurator config = new JoinConfigurator(JoinType.Left, "indepid", "nid", "t1", "t2", columns);
            evaluator = new JoinEvaluator(evaluator, sysViews.SysQNames, config);
            // Sort order matches the key GetTargetNamespace builds: class, then depid as
            // collection id, then depsubid as namespace id.
            orderResult = new OrderByConfigurator(new OrderByExpression(true, "class"), new OrderByExpression(true, "depid"), new OrderByExpression(true, "depsubid"));
            evaluator = new OrderByEvaluator(evaluator, orderResult);
            sysSingleObjRefs = evaluator.GetResult();
            sysSingleObjRefsComparer = SortHelper.GetComparer(orderResult, sysSingleObjRefs);

            // importedTypes
            columns = new List<ColumnSelector>();
            // First join: each placement paired with the collection and namespace of its owning
            // component.
            columns.Add(new ColumnSelector("t1.placed_xml_component_id", "placed_xml_component_id"));
            columns.Add(new ColumnSelector("t2.xml_collection_id", "xml_collection_id"));
            columns.Add(new ColumnSelector("t2.xml_namespace_id", "xml_namespace_id"));

            JoinConfigurator joinResult = new JoinConfigurator(JoinType.Left, "xml_component_id", "xml_component_id", "t1", "t2", columns);
            Evaluator evaluator1 = new JoinEvaluator(sysViews.SysXmlSchemaComponentPlacements, sysViews.SysXmlComponents, joinResult);

            columns = new List<ColumnSelector>();

            columns.Add(new ColumnSelector("t1.*"));
            columns.Add(new ColumnSelector("t2.xml_collection_id", "placed_xml_collection_id"));
            columns.Add(new ColumnSelector("t2.xml_namespace_id", "placed_xml_namespace_id"));

            // Second join: adds the collection and namespace of the placed component under the
            // placed_ prefixed names that ImportTypeItem.CreateInstance reads.
            joinResult = new JoinConfigurator(JoinType.Left, "placed_xml_component_id", "xml_component_id", "t1", "t2", columns);
            evaluator1 = new JoinEvaluator(evaluator1, sysViews.SysXmlComponents, joinResult);

            // Sorted in the same key order as ImportTypeItem.CompareTo, so equal references lie
            // next to each other and one comparison with the previous kept item is enough to drop
            // duplicates.
            orderResult = new OrderByConfigurator(new OrderByExpression(true, "xml_collection_id"), new OrderByExpression(true, "xml_namespace_id"),
                new OrderByExpression(true, "placed_xml_collection_id"), new OrderByExpression(true, "placed_xml_namespace_id"));

            evaluator1 = new OrderByEvaluator(evaluator1, orderResult);

            OfflineDataTable joinResults = evaluator1.GetResult();
            // Next nsN number for the current owner schema; reset to 1 whenever the owner changes.
            int placedNamespaceOrder = 1;
            ImportTypeItem key = null;
            foreach (SimpleDataRow joinResultRow in joinResults.Rows)
            {
                ImportTypeItem item = ImportTypeItem.CreateInstance(joinResultRow);

                // References into collection 1 get no nsN entry; GetBaseName writes those with the
                // xsd prefix instead.
                if (item.placedXmlCollectionId != 1)
                {
                    // A reference within the same schema needs no import and is written with the t
                    // prefix.
                    if (item.placedXmlCollectionId != item.xmlCollectionId || item.placedXmlNamespaceId != item.xmlNamespaceId)
                    {
                        // Example: owner (5,1) placing into (5,2), (5,2), (7,1), then owner (6,1)
                        // placing into (5,2). The first row for (5,1) resets the counter to 1;
                        // (5,2) gets 1 and (7,1) gets 2, and the second (5,2) is dropped. Owner
                        // (6,1) resets, so its (5,2) gets 1 again.
                        if (key == null || !item.SchemaEquals(key))
                        {
                            placedNamespaceOrder = 1;
                        }

                        // Set before the duplicate test, but a duplicate item is discarded, so
                        // only kept items carry their number.
                        item.placedNamespaceOrder = placedNamespaceOrder;

                        // The first row of each distinct reference is kept as the new comparison
                        // key; rows after it that compare equal are skipped.
                        if (key == null || item.CompareTo(key) != 0)
                        {
                            key = item;
                            // GetTargetNamespace needs sysSingleObjRefs, which is already built
                            // above, so this block must stay after that one.
                            item.placedNamespaceName = GetTargetNamespace(item.placedXmlCollectionId, item.placedXmlNamespaceId);
                            importedTypes.Add(item);
                            placedNamespaceOrder++;
                        }
                    }
                }
            }

            // Elements and attributes marked qualified, by the codes "E" and "A" that
            // GetQualifiedValues matches through ELEMENT and ATTRIBUTE.
            evaluator = new WhereEvaluator(sysViews.SysXmlComponents, new LogicalBinaryOperator(
               LogicalOperation.And,
               new InPredicate(new ColumnExpression("kind"), new Expression[] { new ConstExpression("E"), new ConstExpression("A") }),
               new ComparisonPredicate(ComparisonOperator.Equals, new ColumnExpression("is_qualified"), new ConstExpression(1))));

            // The inner join keeps only qualified components that appear as the placed side of
            // some placement, carrying their own collection, namespace and kind.
            evaluator = new JoinEvaluator(evaluator, sysViews.SysXmlSchemaComponentPlacements, new JoinConfigurator(JoinType.Inner, "xml_component_id", "placed_xml_component_id", "t1", "t2", new[]
            {
                new ColumnSelector("t1.xml_collection_id", "xml_collection_id"),
                new ColumnSelector("t1.xml_namespace_id", "xml_namespace_id"),
                new ColumnSelector("t1.kind", "kind")
            }));

            // Grouping with no aggregates removes duplicates, leaving at most one row per kind per
            // schema.
            evaluator = new GroupByEvaluator(evaluator, new[] { "xml_collection_id", "xml_namespace_id", "kind" },
                new List<AggregateExpression>());

            orderExpressions = new List<OrderByExpression>();
            orderExpressions.Add(new OrderByExpression(true, "xml_collection_id"));
            orderExpressions.Add(new OrderByExpression(true, "xml_namespace_id"));
            evaluator = new OrderByEvaluator(evaluator, new OrderByConfigurator(orderExpressions));
            elementFormQualified = evaluator.GetResult();
            elementFormQualifiedComparer = SortHelper.GetComparer(new OrderByConfigurator(orderExpressions), elementFormQualified);
        }

        /// <summary>
        /// Returns one row per collection, other than collection 1, with its complete schema text.
        /// Because rows are grouped by collection, the first row of each collection is handed to
        /// GetXmlSchemaDefinition, which writes that whole collection. An empty component table
        /// gives an empty result.
        /// </summary>
        public OfflineDataTable GetXmlSchemaCollectionDefinition()
        {
            OfflineDataTable result = new OfflineDataTable();

            result.Columns.Add(new SimpleDataColumn("xml_collection_id", ColumnType.IntColumn));
            result.Columns.Add(new SimpleDataColumn("definition", ColumnType.StringColumn));

            // Starts at 0 so the first row always opens a new collection, unless a collection id
            // is 0 itself.
            int xmlCollectionId = 0;

            for (int index = 0; index < xmlComponents.Rows.Count; index++)
            {
                int componentId = (int)xmlComponents.Rows[index]["xml_collection_id"];

                // Rows after a collection's first one were already written by
                // GetXmlSchemaDefinition.
                if (componentId == xmlCollectionId)
                {
                    continue;
                }

                xmlCollectionId = componentId;

                // Collection 1 is skipped here; its components are referenced from other schemas
                // through the xsd prefix.
                if (xmlCollectionId != 1)
                {
                    string xml = GetXmlSchemaDefinition(index);
                    SimpleDataRow row = result.NewRow();

                    row["xml_collection_id"] = xmlCollectionId;
                    row["definition"] = xml;
                    result.Rows.Add(row);
                }
            }

            return result;
        }

        /// <summary>
        /// Produces the prefixed name used to refer to a component from the schema of row. The
        /// prefix is t for the same schema, xsd for collection 1, and otherwise nsN from the
        /// reference numbering. An unnamed component gives "". Example: row in (5,1) refers to a
        /// component named Addr in (7,1), numbered 2 for owner (5,1), which gives ns2:Addr.
        /// </summary>
        private string GetBaseName(int xmlComponentId, SimpleDataRow row)
        {
            SimpleDataRow revResult = GetXmlComponent(xmlComponentId);

            if (revResult["name"] == DBNull.Value)
            {
                return "";
            }

            string result = (string)revResult["name"];
            int xmlCollectionId = (int)row["xml_collection_id"];
            int xmlNamespaceId = (int)row["xml_namespace_id"];
            int existingCollectionId = (int)revResult["xml_collection_id"];
            int existingNamespaceId = (int)revResult["xml_namespace_id"];

            // Both ids must match; the same namespace id in a different collection is a different
            // schema.
            if (xmlCollectionId == existingCollectionId && xmlNamespaceId == existingNamespaceId)
            {
                result = string.Format(CultureInfo.InvariantCulture, "t:{0}", result);
            }
            else if (existingCollectionId == 1)
            {
                // Collection 1 names are written under the xsd prefix, which
                // WriteXmlSchemaNamespace binds to the XML Schema namespace.
                result = string.Format(CultureInfo.InvariantCulture, "xsd:{0}", result);
            }
            else
            {
                // The lookup key mirrors the numbering made in the constructor: owner schema
                // first, then the schema of the referenced component.
                ImportTypeItem type = GetImportedType(xmlCollectionId, xmlNamespaceId, existingCollectionId, existingNamespaceId);

                result = string.Format(CultureInfo.InvariantCulture, "ns{0}:{1}", type.placedNamespaceOrder, result);
            }

            return result;
        }

        /// <summary>
        /// Builds the block attribute of an element from status bits 32 (extension), 64
        /// (restriction) and 128 (substitution). When all three are set it gives "#all". Otherwise
        /// it lists the set bits, separated by spaces and in that order. Example: status 96 gives
        /// "extension restriction"; no bits set gives "", and the caller then omits the attribute.
        /// </summary>
        private static string GetBlockValueForElement(int status)
        {
            // 224 is 32 + 64 + 128, so this branch needs all three bits.
            if ((status & 224) == 224)
            {
                return "#all";
            }
            else
            {
                StringBuilder compoundBlock = new StringBuilder();

                if ((status & 32) > 0) //extension
                {
                    compoundBlock.Append("extension");
                }

                if ((status & 64) > 0) //Restriction
                {
                    if (compoundBlock.Length > 0)
                    {
                        compoundBlock.Append(" ");
                    }

                    compoundBlock.Append("restriction");
                }

                if ((status & 128) > 0) //Substitution
                {
                    if (compoundBlock.Length > 0)
                    {
                        compoundBlock.Append(" ");
                    }

                    compoundBlock.Append("substitution");
                }

                return compoundBlock.ToString();
            }
        }

        /// <summary>
        /// Unlike the element version, this returns one value: both bits 4 and 8 give "#all",
        /// otherwise extension is tested before restriction. Example: status 4 gives "extension", 8
        /// gives "restriction", 0 gives "".
        /// </summary>
        private static string GetBlockValueForType(int status)
        {
            if ((status & 12) == 12)
            {
                return "#all";
            }

            if ((status & 4) > 0)
            {
                return "extension";
            }

            if ((status & 8) > 0)
            {
                return "restriction";
            }

            return "";
        }

        /// <summary>
        /// Element final uses bits 256 (extension) and 512 (restriction); both together (768) give
        /// "#all". Only one of the two values is returned, with extension tested first.
        /// </summary>
        private static string GetFinalValueForElement(int status)
        {
            if ((status & 768) == 768)
            {
                return "#all";
            }

            if ((status & 256) > 0)
            {
                return "extension";
            }

            if ((status & 512) > 0)
            {
                return "restriction";
            }

            return "";
        }

        /// <summary>
        /// Type final uses bits 16 and 32, both (48) meaning "#all". Bit 32 means block
        /// substitution for elements but final restriction for types; the callers choose the
        /// decoder by kind, so these overlaps never meet.
        /// </summary>
        private static string GetFinalValueForType(int status)
        {
            if ((status & 48) == 48)
            {
                return "#all";
            }

            if ((status & 16) > 0)
            {
                return "extension";
            }

            if ((status & 32) > 0)
            {
                return "restriction";
            }

            return "";
        }

        /// <summary>
        /// Linear search for the reference with all four ids equal; returns null when the pair was
        /// never recorded, for example for a same-schema or collection 1 reference.
        /// </summary>
        private ImportTypeItem GetImportedType(int xmlCollectionId, int xmlNamespaceId, int placedXmlCollectionId,
            int placedXmlNamespaceId)
        {
            ImportTypeItem key = new ImportTypeItem();

            key.xmlCollectionId = xmlCollectionId;
            key.xmlNamespaceId = xmlNamespaceId;
            key.placedXmlCollectionId = placedXmlCollectionId;
            key.placedXmlNamespaceId = placedXmlNamespaceId;

            foreach (ImportTypeItem type in importedTypes)
            {
                if (type.CompareTo(key) == 0)
                {
                    return type;
                }
            }

            return null;
        }

        /// <summary>
        /// All references made from one owning schema, kept in the list's order, which is ascending
        /// by placed schema and therefore by nsN number.
        /// </summary>
        private List<ImportTypeItem> GetImportedTypes(int xmlCollectionId, int xmlNamespaceId)
        {
            List<ImportTypeItem> result = new List<ImportTypeItem>();

            foreach (ImportTypeItem type in importedTypes)
            {
                if (type.xmlCollectionId == xmlCollectionId && type.xmlNamespaceId == xmlNamespaceId)
                {
                    result.Add(type);
                }
            }

            return result;
        }

        /// <summary>
        /// Both flags default to false; a row of kind E sets the element flag and a row of kind A
        /// sets the attribute flag, so a schema with any qualified placed element gets
        /// elementFormDefault="qualified".
        /// </summary>
        private void GetQualifiedValues(int xmlCollectionId, int xmlNamespaceId, out bool elementQualified,
            out bool attributeQualified)
        {
            SimpleDataRow key = elementFormQualified.NewRow();

            key["xml_collection_id"] = xmlCollectionId;
            key["xml_namespace_id"] = xmlNamespaceId;
            elementQualified = false;
            attributeQualified = false;

            // The key row carries only the two sort columns that elementFormQualifiedComparer
            // compares.
            List<SimpleDataRow> qualified = elementFormQualified.Rows.FindAllWithBinarySearch(elementFormQualifiedComparer, key);

            foreach (SimpleDataRow row in qualified)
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

        /// <summary>
        /// Finds the target namespace of one schema by binary search on (80, collection id,
        /// namespace id). Returns an empty string when no row exists, and null when the row exists
        /// but its name was DBNull after the left join; callers test with IsNullOrEmpty.
        /// </summary>
        private string GetTargetNamespace(int xmlCollectionId, int xmlNamespaceId)
        {
            SimpleDataRow key = sysSingleObjRefs.NewRow();

            // Stored as a byte so the key's class value compares equal to the class values in the
            // table.
            key["class"] = (byte)80;
            key["depid"] = xmlCollectionId;
            key["depsubid"] = xmlNamespaceId;

            int index = sysSingleObjRefs.Rows.BinarySearch(sysSingleObjRefsComparer, key);

            if (index >= 0)
            {
                return sysSingleObjRefs.Rows[index]["name"] as string;
            }

            return string.Empty;
        }

        /// <summary>
        /// Joins the wildcard's namespace values with single spaces, which is the list form of the
        /// XSD namespace attribute; no rows give "".
        /// </summary>
        private string GetWildcardNamespaces(int id)
        {
            StringBuilder wildcardNamespaces = new StringBuilder();

            foreach (SimpleDataRow wildcard in GetXmlWildcardNamespaces(id))
            {
                if (wildcardNamespaces.Length > 0)
                    wildcardNamespaces.Append(" ");
                wildcardNamespaces.Append((string)wildcard["namespace"]);
            }

            return wildcardNamespaces.ToString();
        }

        /// <summary>
        /// Constant-time lookup by id through componentIdToIndex; returns null for an unknown id,
        /// and callers index into the result without a check.
        /// </summary>
        private SimpleDataRow GetXmlComponent(int xmlComponentId)
        {
            if (componentIdToIndex.TryGetValue(xmlComponentId, out int index))
            {
                return xmlComponents.Rows[index];
            }

            return null;
        }

        /// <summary>
        /// Finds the placement of one component under a given parent. Note the argument order:
        /// xmlComponentId is the placed side and parentId is the owner, matching the table's
        /// (owner, placed) sort.
        /// </summary>
        private SimpleDataRow GetXmlComponentPlacement(int xmlComponentId, int parentId)
        {
            SimpleDataRow key = xmlComponentPlacements.NewRow();

            key["placed_xml_component_id"] = xmlComponentId;
            key["xml_component_id"] = parentId;

            int index = xmlComponentPlacements.Rows.BinarySearch(xmlComponentPlacementComparer, key);

            if (index >= 0)
            {
                return xmlComponentPlacements.Rows[index];
            }

            return null;
        }

        /// <summary>
        /// Returns every placement owned by the component. It re-sorts them by placement_id so
        /// children are written in placement order rather than by placed component id.
        /// </summary>
        private List<SimpleDataRow> GetXmlComponentPlacements(int xmlComponentId)
        {
            SimpleDataRow key = xmlComponentPlacements.NewRow();

            key["xml_component_id"] = xmlComponentId;

            List<SimpleDataRow> rows = xmlComponentPlacements.Rows.FindAllWithBinarySearch(xmlComponentPlacementsComparer, key);

            // Sorts the returned list only; the table's own order, which the binary searches rely
            // on, is untouched.
            rows.Sort(xmlComponentPlacementsComparerByPlacementId);
            return rows;
        }

        /// <summary>
        /// All facets of one component, found with the component-only comparer.
        /// </summary>
        private List<SimpleDataRow> GetXmlFacets(int xmlComponentId)
        {
            SimpleDataRow key = xmlFacets.NewRow();

            key["xml_component_id"] = xmlComponentId;

            List<SimpleDataRow> facets = xmlFacets.Rows.FindAllWithBinarySearch(xmlFacetsComparer, key);

            return facets;
        }

        /// <summary>
        /// Writes every namespace of one collection as consecutive xsd:schema elements and returns
        /// the concatenated text. The loop starts at the collection's first row and stops at the
        /// first row of another collection. Only top-level components are written directly; nested
        /// ones come out through recursion in WriteXmlComponent.
        /// </summary>
        private string GetXmlSchemaDefinition(int xmlComponentIndex)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();

            // Fragment conformance is needed because a collection with several namespaces produces
            // several sibling schema roots.
            xmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;
            xmlWriterSettings.Indent = false;

            using (XmlWriter xmlWriter = XmlWriter.Create(sb, xmlWriterSettings))
            {
                int index = xmlComponentIndex;
                int xmlCollectionId = (int)xmlComponents.Rows[xmlComponentIndex]["xml_collection_id"];
                int xmlNamespaceId = -1;
                int tempXmlCollectionId, tempXmlNamespaceId;

                for (; index < xmlComponents.Rows.Count; index++)
                {
                    tempXmlCollectionId = (int)xmlComponents.Rows[index]["xml_collection_id"];
                    tempXmlNamespaceId = (int)xmlComponents.Rows[index]["xml_namespace_id"];

                    if (tempXmlCollectionId != xmlCollectionId)
                    {
                        break;
                    }

                    // Starts at -1 so the first row always opens a schema element; each later
                    // namespace change closes the previous schema before opening the next.
                    if (xmlNamespaceId != tempXmlNamespaceId)
                    {
                        if (xmlNamespaceId != -1)
                        {
                            xmlWriter.WriteEndElement();
                        }

                        xmlNamespaceId = tempXmlNamespaceId;
                        WriteXmlSchemaNamespace(xmlCollectionId, xmlNamespaceId, xmlWriter);
                    }

                    // Components with a scoping component are written inside their scope by
                    // WriteXmlComponent, so writing them here too would duplicate them.
                    if (xmlComponents.Rows[index]["scoping_xml_component_id"] == DBNull.Value)
                    {
                        WriteXmlComponent(xmlWriter, xmlComponents.Rows[index], DBNull.Value);
                    }
                }

                // Closes the last schema element, which WriteXmlSchemaNamespace left open. Flush
                // is needed before reading sb, since the writer may still buffer output.
                xmlWriter.WriteEndElement();
                xmlWriter.Flush();
                return sb.ToString();
            }
        }

        /// <summary>
        /// All wildcard namespace rows of one component, found by binary search on
        /// xml_component_id.
        /// </summary>
        private List<SimpleDataRow> GetXmlWildcardNamespaces(int xmlComponentId)
        {
            SimpleDataRow key = xmlWildcardNamespaces.NewRow();

            key["xml_component_id"] = xmlComponentId;

            List<SimpleDataRow> rows = xmlWildcardNamespaces.Rows.FindAllWithBinarySearch(xmlWildcardNamespacesComparer, key);

            return rows;
        }

        /// <summary>
        /// Writes one child element per facet, named by its XSD facet name, with the stored value
        /// in a value attribute. Facet kinds outside the mapped codes are skipped.
        /// </summary>
        private void WriteFacets(XmlWriter xmlWriter, int xmlComponentId)
        {
            foreach (SimpleDataRow facetRow in GetXmlFacets(xmlComponentId))
            {
                string type = string.Empty;

                switch ((string)facetRow["kind"])
                {
                    case FACET_LENGTH:
                        type = "length";
                        break;
                    case FACET_MIN_LENGTH:
                        type = "minLength";
                        break;
                    case FACET_MAX_LENGTH:
                        type = "maxLength";
                        break;
                    case FACET_MIN_INCLUSIVE:
                        type = "minInclusive";
                        break;
                    case FACET_MAX_INCLUSIVE:
                        type = "maxInclusive";
                        break;
                    case FACET_MIN_EXCLUSIVE:
                        type = "minExclusive";
                        break;
                    case FACET_MAX_EXCLUSIVE:
                        type = "maxExclusive";
                        break;
                    case FACET_TOTAL_DIGITS:
                        type = "totalDigits";
                        break;
                    case FACET_TOTAL_FRACTION_DIGITS:
                        type = "fractionDigits";
                        break;
                    case FACET_WHITESPACE:
                        type = "whiteSpace";
                        break;
                    case FACET_ENUMERATION:
                        type = "enumeration";
                        break;
                    case FACET_PATTERN:
                        type = "pattern";
                        break;
                }

                // An unmapped kind leaves type empty, so the facet is left out rather than written
                // under an empty name.
                if (!string.IsNullOrEmpty(type))
                {
                    xmlWriter.WriteStartElement(type, DEFAULT_URI);
                    xmlWriter.WriteAttributeString("value", (string)facetRow["value"]);
                    xmlWriter.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Writes occurrence attributes from a placement row. For an attribute it writes the XSD
        /// use attribute; for every other kind it writes minOccurs and maxOccurs, leaving out
        /// values equal to the XSD default of 1.
        /// </summary>
        private static void WritePlacementAttribute(XmlWriter xmlWriter, string kind, SimpleDataRow placement)
        {
            int minOccurences = (int)placement["min_occurences"];
            int maxOccurences = (int)placement["max_occurences"];

            if (kind == ATTRIBUTE)
            {
                string existence = "optional";

                // Attribute use is decided by min then max, with max 0 winning: min 1 and max 0
                // gives "prohibited", and min 0 with max 1 stays "optional", the default that is
                // not written.
                if (minOccurences == 1)
                {
                    existence = "required";
                }

                if (maxOccurences == 0)
                {
                    existence = "prohibited";
                }

                if (existence != "optional")
                {
                    xmlWriter.WriteAttributeString("use", existence);
                }
            }
            else
            {
                // Example: min 0 and max int.MaxValue give minOccurs="0" maxOccurs="unbounded";
                // min 1 and max 1 give no attributes.
                if (minOccurences != 1)
                {
                    xmlWriter.WriteAttributeString("minOccurs", minOccurences.ToString(CultureInfo.InvariantCulture));
                }

                if (maxOccurences != 1)
                {
                    if (maxOccurences == int.MaxValue)
                    {
                        xmlWriter.WriteAttributeString("maxOccurs", "unbounded");
                    }
                    else
                    {
                        xmlWriter.WriteAttributeString("maxOccurs", maxOccurences.ToString(CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        /// <summary>
        /// Collects the prefixed names of type components that this row places but does not scope,
        /// meaning types referred to rather than defined inline. It writes them as one
        /// space-separated attribute: itemType for a list, memberTypes for a union, and type for
        /// anything else. The attribute lands on the innermost element still open, for example the
        /// list or union element opened earlier in WriteXmlComponent.
        /// </summary>
        private void WriteTypeAttribute(XmlWriter xmlWriter, IEnumerable<SimpleDataRow> placements, SimpleDataRow row, string kind)
        {
            StringBuilder types = new StringBuilder();

            foreach (SimpleDataRow placement in placements)
            {
                int xmlComponentId = (int)placement["placed_xml_component_id"];
                SimpleDataRow rev = GetXmlComponent(xmlComponentId);

                // A top-level type has a DBNull scoping id, and DBNull never equals the boxed id,
                // so top-level types always count as referenced.
                if (!rev["scoping_xml_component_id"].Equals(row["xml_component_id"]))
                {
                    string placedKind = (string)rev["kind"];

                    // Only type kinds contribute here; placed elements, groups, attributes and
                    // wildcards become child ref elements later in WriteXmlComponent.
                    if (placedKind == ANY_TYPE || placedKind == ANY_SIMPLE_TYPE || placedKind == PRIMITIVE_TYPE
                        || placedKind == SIMPLE_TYPE || placedKind == LIST_TYPE || placedKind == UNION_TYPE
                        || placedKind == COMPLEX_TYPE || placedKind == COMPLEX_SIMPLE_TYPE)
                    {
                        if (types.Length > 0)
                        {
                            types.Append(" ");
                        }

                        string baseName = GetBaseName(xmlComponentId, row);
                        
                        if (!string.IsNullOrEmpty(baseName))
                        {
                            types.Append(baseName);
                        }
                    }
                }
            }
            // Written only when some type name was found, so a component that places no referenced
            // types gets no type attribute.
            if (types.Length > 0)
            {
                switch (kind)
                {
                    case LIST_TYPE:
                        xmlWriter.WriteAttributeString("itemType", types.ToString());
                        break;
                    case UNION_TYPE:
                        xmlWriter.WriteAttributeString("memberTypes", types.ToString());
                        break;
                    default:
                        xmlWriter.WriteAttributeString("type", types.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one component and, recursively, everything it scopes. parentId is DBNull for a
        /// top-level component, or the owner's xml_component_id when the component is nested. Every
        /// attribute must be written before the first child element, because XmlWriter accepts
        /// attributes only while a start tag is open. So the attribute steps all come before
        /// WriteFacets and the child loop, and reordering them would make the writer throw.
        /// </summary>
        private void WriteXmlComponent(XmlWriter xmlWriter, SimpleDataRow row, object parentId)
        {
            // Counts the elements this call opens, so the matching number can be closed at the
            // end. Example: a complex type derived by extension opens complexType, complexContent
            // and extension, which is 3.
            int elementCloser = 1;
            int status = (int)row["status"];
            string kind = (string)row["kind"];

            // Picks the XSD element for the kind. List and union kinds both start as simpleType
            // and add their list or union child further down.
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
                    // Element flags: bit 1 is abstract, bit 2 is mixed, bit 8 is nillable.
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
                    string modelGroup = (string)row["enum"];

                    switch (modelGroup)
                    {
                        case MODEL_GROUP_ALL:
                            modelGroup = "all";
                            break;
                        case MODEL_GROUP_CHOISE:
                            modelGroup = "choice";
                            break;
                        case MODEL_GROUP_SEQUENCE:
                            modelGroup = "sequence";
                            break;
                    }

                    xmlWriter.WriteStartElement(modelGroup, DEFAULT_URI);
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
                // These kinds open no element here.
                case ANY_TYPE:
                    break;
                case ANY_SIMPLE_TYPE:
                    break;
                case PRIMITIVE_TYPE:
                    break;
            }

            if (row["name"] != DBNull.Value)
            {
                xmlWriter.WriteAttributeString("name", (string)row["name"]);
            }

            // Type kinds take their abstract and mixed flags from the same bits 1 and 2 as
            // elements, with final and block decoded by the type-specific bit masks.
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

            // A complex type gets a complexContent wrapper, so the derivation element below nests
            // inside it; mixed is repeated on the wrapper.
            if (kind == COMPLEX_TYPE)
            {
                xmlWriter.WriteStartElement("complexContent", DEFAULT_URI);

                if ((status & 2) > 0)
                {
                    xmlWriter.WriteAttributeString("mixed", "true");
                }

                elementCloser++;
            }

            // N means no derivation element; E, R and S open extension, restriction or
            // substitution, which then holds the base attribute written below.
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

            // Each extra element opened here is counted so the closing loop ends it.
            if (!string.IsNullOrEmpty(derivation))
            {
                elementCloser++;
                xmlWriter.WriteStartElement(derivation, DEFAULT_URI);
            }

            if (kind == LIST_TYPE)
            {
                elementCloser++;
                xmlWriter.WriteStartElement("list", DEFAULT_URI);
            }

            if (kind == UNION_TYPE)
            {
                elementCloser++;
                xmlWriter.WriteStartElement("union", DEFAULT_URI);
            }

            // The base reference is written onto the innermost open element. Elements and
            // attributes name it type. Other kinds name it base, and for a derived simple type the
            // base lands on the restriction or extension element, as in simpleType, restriction
            // base="xsd:string".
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

            // Wildcards get a namespace list and processContents; strict is the XSD default, so it
            // is not written.
            if (kind == ELEMENT_WILDCARD || kind == ATTRIBUTE_WILDCARD)
            {
                string namespaces = GetWildcardNamespaces((int)row["xml_component_id"]);

                if (!string.IsNullOrEmpty(namespaces))
                {
                    // Status bit 1 replaces a non-empty list with "##other"; with no namespace
                    // rows the attribute is left out whatever the bit.
                    if (((int)row["status"] & 1) > 0)
                    {
                        namespaces = "##other";
                    }

                    xmlWriter.WriteAttributeString("namespace", namespaces);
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

            // Fetched once and used twice: for the type attribute now, and for child elements
            // after all attributes are done.
            List<SimpleDataRow> placements = GetXmlComponentPlacements((int)row["xml_component_id"]);

            WriteTypeAttribute(xmlWriter, placements, row, kind);

            if (kind == ELEMENT || kind == ATTRIBUTE)
            {
                if (row["default_value"] != DBNull.Value)
                {
                    xmlWriter.WriteAttributeString("default", (string)row["default_value"]);
                }
            }

            // Occurrence attributes come from this component's placement under its parent;
            // top-level components, and nested ones without a matching row, get none.
            SimpleDataRow placement = null;

            if (parentId != DBNull.Value)
            {
                placement = GetXmlComponentPlacement((int)row["xml_component_id"], (int)parentId);
            }

            if (placement != null)
            {
                WritePlacementAttribute(xmlWriter, kind, placement);
            }

            // Facets are the first child content, so this is the point after which no more
            // attributes can be added to this component.
            WriteFacets(xmlWriter, (int)row["xml_component_id"]);

            // Children follow placement_id order. A placed component not scoped to this row is
            // written as a ref element with its own occurrence attributes. A component scoped to
            // this row is written in full by a recursive call with this row's id as its parent.
            foreach (SimpleDataRow placementRow in placements)
            {
                int placedComponentId = (int)placementRow["placed_xml_component_id"];
                SimpleDataRow rev = GetXmlComponent(placedComponentId);

                // Type kinds fail the kind test below and write nothing here, since
                // WriteTypeAttribute has already put them into the type attribute.
                if (!rev["scoping_xml_component_id"].Equals(row["xml_component_id"]))
                {
                    string placedKind = (string)rev["kind"];

                    if (placedKind == ELEMENT || placedKind == MODEL_GROUP || placedKind == ELEMENT_WILDCARD
                        || placedKind == ATTRIBUTE || placedKind == ATTRIBUTE_GROUP || placedKind == ATTRIBUTE_WILDCARD)
                    {
                        // A referenced component with no name gives an empty name and is skipped,
                        // since a ref needs a name.
                        string baseName = GetBaseName(placedComponentId, row);
                        
                        if (!string.IsNullOrEmpty(baseName))
                        {
                            string refElement = placedKind == ATTRIBUTE ? "attribute"
                                : placedKind == ATTRIBUTE_GROUP ? "attributeGroup"
                                : placedKind == MODEL_GROUP ? "group" : "element";
                            xmlWriter.WriteStartElement(refElement, DEFAULT_URI);
                            xmlWriter.WriteAttributeString("ref", baseName);
                            // Attribute groups take no occurrence attributes, so none are written
                            // for them.
                            if (placedKind != ATTRIBUTE_GROUP)
                            {
                                WritePlacementAttribute(xmlWriter, placedKind, placementRow);
                            }
                            xmlWriter.WriteEndElement();
                        }
                    }
                }
                else
                {
                    // The nested component's placement is looked up with this row as parent, which
                    // gives it its minOccurs and maxOccurs or use.
                    WriteXmlComponent(xmlWriter, rev, (int)row["xml_component_id"]);
                }
            }

            // Closes the derivation, list, union, complexContent and kind elements opened above,
            // innermost first.
            for (; elementCloser > 0; elementCloser--)
            {
                xmlWriter.WriteEndElement();
            }
        }

        /// <summary>
        /// Opens the xsd:schema element for one namespace and leaves it open;
        /// GetXmlSchemaDefinition closes it after the namespace's components. It declares every
        /// prefix that GetBaseName can produce for this schema: xsd, one nsN per referenced schema,
        /// and t for the target namespace. It then writes the form defaults and one xsd:import per
        /// referenced schema as the first children.
        /// </summary>
        private void WriteXmlSchemaNamespace(int xmlCollectionId, int xmlNamespaceId, XmlWriter xmlWriter)
        {
            // Writing the prefixed start element together with the explicit xmlns:xsd attribute
            // binds xsd to the XML Schema namespace on the root.
            xmlWriter.WriteStartElement("xsd", "schema", DEFAULT_URI);
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, DEFAULT_URI);

            List<ImportTypeItem> importedTypes = GetImportedTypes(xmlCollectionId, xmlNamespaceId);

            // The numbers match those GetBaseName writes, because both come from the same
            // ImportTypeItem.
            foreach (ImportTypeItem importedType in importedTypes)
            {
                xmlWriter.WriteAttributeString("xmlns", "ns" + importedType.placedNamespaceOrder.ToString(), null,
                    importedType.placedNamespaceName);
            }

            // Without a target namespace no t prefix is declared, yet GetBaseName still writes t:
            // for same-schema references.
            string targetNamespace = GetTargetNamespace(xmlCollectionId, xmlNamespaceId);

            if (!string.IsNullOrEmpty(targetNamespace))
            {
                xmlWriter.WriteAttributeString("xmlns", "t", null, targetNamespace);
                xmlWriter.WriteAttributeString("targetNamespace", targetNamespace);
            }

            // Form defaults are written only when qualified; unqualified is the XSD default.
            GetQualifiedValues(xmlCollectionId, xmlNamespaceId, out bool elementQualified, out bool attributeQualified);

            if (attributeQualified)
            {
                xmlWriter.WriteAttributeString("attributeFormDefault", "qualified");
            }

            if (elementQualified)
            {
                xmlWriter.WriteAttributeString("elementFormDefault", "qualified");
            }

            // Imports are written after all schema attributes and before any component, as XSD
            // requires them to come first among the schema's children.
            foreach (ImportTypeItem importedType in importedTypes)
            {
                xmlWriter.WriteStartElement("xsd", "import", DEFAULT_URI);
                xmlWriter.WriteAttributeString("namespace", importedType.placedNamespaceName);
                xmlWriter.WriteEndElement();
            }
        }
    }
}
