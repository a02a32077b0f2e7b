/*
 * Writes the dimensions section of an SSAS database document through a DocumentGenerator. Generate
 * first loads server metadata into the static m_serverMetadata field and writes a summary table of
 * the context database's dimensions. It then hands off to GenerateDimensionsProperties, which for
 * each dimension writes a property table and calls GenerateAttributes and GenerateHierarchies.
 * Those two methods call GenerateAttribute and GenerateHierarchy for per-item detail. Every method
 * after Generate finds its database and dimension again by matching names in m_serverMetadata, so
 * they all depend on Generate having set that field first.
 */
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database.Dimension.DimensionAttribute.AttributeRelationship;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    /// <summary>
    /// Turns dimension metadata into nested document sections. Headings go from h3 for the section,
    /// to h4 per dimension, h5 for the attribute and hierarchy lists, and h6 per attribute or
    /// hierarchy.
    /// </summary>
    internal class DimensionsGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Static, so one value is shared by every instance and replaced on each Generate call. It
        /// stays null until Generate runs, and any detail method called before then would throw a
        /// NullReferenceException when it reads Databases.
        /// </summary>
        public static ServerMetadata m_serverMetadata;

        public DimensionsGenerator(SsasDatabaseContext context) : base(context) { }
        
        /// <summary>
        /// The order is fixed: load the metadata, write the summary table, then write the detail
        /// sections, which read the metadata loaded here.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // The metadata must be loaded before GenerateDimensionsProperties runs, because that
            // method and everything it calls read m_serverMetadata rather than Context.
            m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();

            Logger.Info("Dimensions generation started");

            // The h3 heading opens the whole dimensions section. The per-dimension h4 headings
            // written later sit under it.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Dimensions</h3>");
            // Generate table for the dimensions collected
            generator.SetStyle(StyleTypes.TableCaption);
            // Six column widths that add up to 100 (17+17+15+15+15+21), with the table itself
            // given 95. The header row below must write exactly six cells to match.
            generator.StartTable(
                new[]
                {
                    new WidthDescription(17, true),
                    new WidthDescription(17, true),
                    new WidthDescription(15, true),
                    new WidthDescription(15, true),
                    new WidthDescription(15, true),
                    new WidthDescription(21, true)
                },
                new WidthDescription(95, true));
            // The caption style set just above is saved and restored around the first InsertCell,
            // so the header labels are written in that style. The same save, insert, restore
            // pattern opens the first cell of every row in this class.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Data source view");
            generator.InsertCell();
            generator.Write("Attribute count");
            generator.InsertCell();
            generator.Write("Hierarchy count");
            generator.InsertCell();
            generator.Write("Type");
            generator.InsertCell();
            generator.Write("Description");
            generator.EndRow();
            // The data rows that follow are written in Table style, not the caption style used for
            // the header.
            generator.SetStyle(StyleTypes.Table);
            //display the information about the queried SSAS database
            foreach (var dimension in Context.Database.Dimensions)
            {
                // Each dimension of the context database becomes one row with six cells, in the
                // same order as the header labels.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                // Data cells are inserted with InsertHyperlink, while header labels use Write.
                generator.InsertHyperlink(dimension.Name);
                generator.InsertCell();
                // A dimension with no data source view gets an empty cell, not a null, so the row
                // keeps all six cells.
                generator.InsertHyperlink(dimension.DataSourceView == null ? string.Empty : dimension.DataSourceView.Name);
                generator.InsertCell();
                // The attribute and hierarchy counts are shown as numbers only. The items
                // themselves are listed later by GenerateAttributes and GenerateHierarchies.
                generator.InsertHyperlink(dimension.Attributes.Count.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(dimension.Hierarchies.Count.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(dimension.Type.ToString());
                generator.InsertCell();
                // A null description becomes an empty string, so the Description column is always
                // filled.
                generator.InsertHyperlink(dimension.Description ?? string.Empty);
                generator.EndRow();
            }
            // The summary table is closed before the detail sections start, so the per-dimension
            // tables follow it rather than nesting inside it.
            generator.EndTable();
            //generates everything  else
            GenerateDimensionsProperties(generator, Context.Database.Name);
            // This message is logged only after every dimension's detail has been written by the
            // call above.
            Logger.Info("Dimensions generation finished");
        }

        /// <summary>
        /// Writes the Attributes heading and a five-column table listing one dimension's
        /// attributes, then calls GenerateAttribute for each attribute's detail. The dimension is
        /// found by scanning m_serverMetadata for a database named dbName and a dimension named
        /// dimensionName. If nothing matches, nothing is written. If several entries share the
        /// names, the block is written once per match. A matched dimension with no attributes still
        /// gets the heading and an empty-bodied table.
        /// </summary>
        internal void GenerateAttributes(DocumentGenerator generator,string dbName, string dimensionName)
        {
            foreach (var database in m_serverMetadata.Databases)
            {
                // Only the database whose name equals dbName is processed. All others are skipped,
                // not stopped at, so the whole list is always scanned.
                if (database.Name != dbName) continue;
                foreach (var dimension in database.Dimensions)
                {
                    // The same name filter applied to dimensions. Every dimension named
                    // dimensionName in the matched database gets the attribute block.
                    if (dimension.Name != dimensionName) continue;
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>Attributes</h5>");
                    // Generate a table for the attributes collected
                    generator.SetStyle(StyleTypes.TableCaption);
                    // Five equal columns of 20, totalling 100, for Name, Usage, Type, Is
                    // aggregatable and Description.
                    generator.StartTable(
                        new[]
                        {
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true)
                        },
                        new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Usage");
                    generator.InsertCell();
                    generator.Write("Type");
                    generator.InsertCell();
                    generator.Write("Is aggregatable");
                    generator.InsertCell();
                    generator.Write("Description");
                    generator.EndRow();
                    //display attributes in the table
                    foreach (var attribute in dimension.Attributes)
                    {
                        // Table style is set again at the start of each row, so every attribute
                        // row begins from the same style whatever the previous row left behind.
                        generator.SetStyle(StyleTypes.Table);
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(attribute.Name);
                        generator.InsertCell();
                        // Usage, Type and IsAggregatable are turned into text with ToString. The
                        // same values appear again as rows in the attribute's own property table.
                        generator.InsertHyperlink(attribute.Usage.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(attribute.Type.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(attribute.IsAggregatable.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(attribute.Description);
                        generator.EndRow();
                    }
                    // After the list table, database.Name is passed on. Within this branch it
                    // equals dbName, so GenerateAttribute finds the same dimension again.
                    generator.EndTable();
                    //call method for attribute bullets
                    GenerateAttribute(generator,database.Name, dimensionName);
                }
            }
        }

        /// <summary>
        /// Writes one dimension's Hierarchies heading and a four-column summary table, then calls
        /// GenerateHierarchy for each hierarchy's detail. It uses the same name-matching scan of
        /// m_serverMetadata as GenerateAttributes.
        /// </summary>
        internal void GenerateHierarchies(DocumentGenerator generator, string dbName, string dimensionName)
        {
            foreach (var database in m_serverMetadata.Databases)
            {
                if (database.Name != dbName) continue;
                foreach (var dimension in database.Dimensions)
                {
                    if (dimension.Name != dimensionName) continue;
                    // A dimension with no hierarchies is skipped entirely: no heading, no table,
                    // and no GenerateHierarchy call. This differs from the attribute section,
                    // which is always written for a matched dimension.
                    if (!dimension.Hierarchies.Any()) continue;
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>Hierarchies</h5>");
                    // Generate a table for the hierarchies collected
                    generator.SetStyle(StyleTypes.TableCaption);
                    // Four columns of 25 each, totalling 100, for Name, Level count, Processing
                    // state and Structure type.
                    generator.StartTable(
                        new[]
                        {
                            new WidthDescription(25, true),
                            new WidthDescription(25, true),
                            new WidthDescription(25, true),
                            new WidthDescription(25, true)
                        },
                        new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Name");
                    generator.InsertCell();
                    generator.Write("Level count");
                    generator.InsertCell();
                    generator.Write("Processing state");
                    generator.InsertCell();
                    generator.Write("Structure type");
                    generator.EndRow();
                    //display hierarchies in table
                    foreach (var hierarchy in dimension.Hierarchies)
                    {
                        generator.SetStyle(StyleTypes.Table);
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(hierarchy.Name);
                        generator.InsertCell();
                        // Only the level count appears here. The levels themselves are listed by
                        // GenerateHierarchy in its Levels table.
                        generator.InsertHyperlink(hierarchy.Levels.Count.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(hierarchy.ProcessingState.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(hierarchy.StructureType.ToString());
                        generator.EndRow();
                    }
                    generator.EndTable();
                    //generate property bullets
                    GenerateHierarchy(generator, database.Name, dimensionName);
                }
            }
        }

        /// <summary>
        /// Adds a row that contains property and value into a table.
        /// </summary>
        /// <param name="generator">The generator itself.</param>
        /// <param name="property">The property to be displayed.</param>
        /// <param name="value">The value of the property.</param>
        static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            // Writes a two-cell row in whatever style the caller set. Every property table in this
            // class calls it after switching to Table style. For example, ("Is linked", "False")
            // gives one row with "Is linked" in the first cell and "False" in the second.
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// For each attribute of the matched dimension, writes up to three blocks in order: a
        /// two-column property table, a Key columns table, and either a relationships table or a
        /// "No relationships exist" line. Like the other detail methods, it finds the dimension by
        /// scanning m_serverMetadata by name.
        /// </summary>
        private void GenerateAttribute(DocumentGenerator generator,string dbName, string dimensionName)
        {
            foreach (var database in m_serverMetadata.Databases)
            {
                if (database.Name != dbName) continue;
                foreach (var dimension in database.Dimensions)
                {
                    if (dimension.Name != dimensionName) continue;
                    foreach (var attribute in dimension.Attributes)
                    {
                        // Generate a different table for each attribute collected
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Two columns of 50 each, one for the property name and one for its value,
                        // as filled by AddPropertyRow.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(50, true),
                                new WidthDescription(50, true)
                            },
                            new WidthDescription(95, true));
                        // The caption style is saved before switching to Header for the heading
                        // and restored before the Property and Value labels, so those labels use
                        // the caption style.
                        generator.SaveStyle();
                        //add the attribute name
                        generator.SetStyle(StyleTypes.Header);
                        // The attribute's name heading is inserted after StartTable and before the
                        // first cell. The attribute name is concatenated straight into the h6
                        // markup.
                        generator.InsertHtml("<h6>" + attribute.Name + "</h6>");
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        // Insert each property as row into the table
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        // Twenty property rows follow, one per attribute setting. Most values go
                        // through ToString. OrderByAttributeId is passed as-is because it is
                        // already a string.
                        AddPropertyRow(generator, "Attribute hierarchy enabled", attribute.AttributeHierarchyEnabled.ToString());
                        AddPropertyRow(generator, "Attribute hierarchy optimized state", attribute.AttributeHierarchyOptimizedState.ToString());
                        AddPropertyRow(generator, "Attribute hierarchy ordered", attribute.AttributeHierarchyOrdered.ToString());
                        AddPropertyRow(generator, "Attribute hierarchy processing state", attribute.AttributeHierarchyProcessingState.ToString());
                        AddPropertyRow(generator, "Attribute hierarchy visible", attribute.AttributeHierarchyVisible.ToString());
                        AddPropertyRow(generator, "Discretization Bucket Count", attribute.DiscretizationBucketCount.ToString());
                        AddPropertyRow(generator, "Discretization method", attribute.DiscretizationMethod.ToString());
                        AddPropertyRow(generator, "Estimated count", attribute.EstimatedCount.ToString());
                        AddPropertyRow(generator, "Grouping behaviour", attribute.GroupingBehavior.ToString());
                        AddPropertyRow(generator, "Instance selection", attribute.InstanceSelection.ToString());
                        AddPropertyRow(generator, "Is aggregatable", attribute.IsAggregatable.ToString());
                        AddPropertyRow(generator, "Key uniqueness guarantee", attribute.KeyUniquenessGuarantee.ToString());
                        AddPropertyRow(generator, "Member names unique", attribute.MemberNamesUnique.ToString());
                        AddPropertyRow(generator, "Members with data", attribute.MembersWithData.ToString());
                        AddPropertyRow(generator, "Order by", attribute.OrderBy.ToString());
                        AddPropertyRow(generator, "Order by attribute", attribute.OrderByAttributeId);
                        AddPropertyRow(generator, "Processing state", attribute.ProcessingState.ToString());
                        AddPropertyRow(generator, "Root member if", attribute.RootMemberIf.ToString());
                        AddPropertyRow(generator, "Type", attribute.Type.ToString());
                        AddPropertyRow(generator, "Usage", attribute.Usage.ToString());
                        // The property table is closed before the key-columns heading, so the
                        // tables for one attribute appear one after another.
                        generator.EndTable();

                        // Generate a table for the key columns of the attribute
                        generator.SetStyle(StyleTypes.Header);
                        // A plain Header-style line labels the key-columns table, rather than an
                        // HTML heading.
                        generator.WriteLine("Key columns:");
                        generator.SetStyle(StyleTypes.TableCaption);
                        // One column of 25 and five of 15, totalling 100, matching the six labels
                        // written just below.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(25, true),
                                new WidthDescription(15, true),
                                new WidthDescription(15, true),
                                new WidthDescription(15, true),
                                new WidthDescription(15, true),
                                new WidthDescription(15, true)
                            },
                            new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Name");
                        generator.InsertCell();
                        generator.Write("Data size KB");
                        generator.InsertCell();
                        generator.Write("Data type");
                        generator.InsertCell();
                        generator.Write("Format");
                        generator.InsertCell();
                        generator.Write("Null processing");
                        generator.InsertCell();
                        generator.Write("Trimming");
                        generator.EndRow();
                        //iterate for key columns of the attribute
                        generator.SetStyle(StyleTypes.Table);
                        // Each key column of the attribute produces one row. An attribute with no
                        // key columns leaves just the header row.
                        foreach (var keyColumn in attribute.KeyColumns)
                        {
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            // There is no view for this column, fill the column with nothing
                            generator.Write("");
                            generator.InsertCell();
                            generator.Write(keyColumn.DataSize.ToString());
                            generator.InsertCell();
                            generator.Write(keyColumn.DataType.ToString());
                            generator.InsertCell();
                            // Format is written without ToString, unlike its neighbouring cells.
                            generator.Write(keyColumn.Format);
                            generator.InsertCell();
                            generator.Write(keyColumn.NullProcessing.ToString());
                            generator.InsertCell();
                            generator.Write(keyColumn.Trimming.ToString());
                            generator.EndRow();
                        }
                        generator.EndTable();

                        // Get relationships of the attribute
                        generator.SetStyle(StyleTypes.Header);
                        generator.WriteLine("Attribute relationships");
                        // With no relationships, a single Section-style line is written instead of
                        // a table, so no table with only a header row appears.
                        if (!attribute.AttributeRelationships.Any())
                        {
                            generator.SetStyle(StyleTypes.Section);
                            generator.WriteLine("No relationships exist");
                        }
                        else
                        {
                            // Generate a table for the relationships of the attribute 
                            generator.SetStyle(StyleTypes.TableCaption);
                            // Two columns of 20 and four of 15, totalling 100, for Attribute,
                            // Cardinality, Optionality, Override behavior, Relationship type and
                            // Visible.
                            generator.StartTable(
                                new[]
                                {
                                    new WidthDescription(20, true),
                                    new WidthDescription(20, true),
                                    new WidthDescription(15, true),
                                    new WidthDescription(15, true),
                                    new WidthDescription(15, true),
                                    new WidthDescription(15, true)
                                },
                                new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write("Attribute");
                            generator.InsertCell();
                            generator.Write("Cardinality");
                            generator.InsertCell();
                            generator.Write("Optionality");
                            generator.InsertCell();
                            generator.Write("Override behavior");
                            generator.InsertCell();
                            generator.Write("Relationship type");
                            generator.InsertCell();
                            generator.Write("Visible");
                            generator.EndRow();
                            //iterate for relationships of the attribute
                            generator.SetStyle(StyleTypes.Table);
                            // The loop variable is typed explicitly as
                            // AttributeRelationshipMetadata, which is what the relationship
                            // namespace import at the top of the file is for.
                            foreach (AttributeRelationshipMetadata relationship in attribute.AttributeRelationships)
                            {
                                generator.SaveStyle();
                                generator.SetStyle(StyleTypes.Table);
                                generator.InsertCell();
                                generator.RestoreStyle();
                                // The relationship's Name fills the Attribute column. The
                                // remaining five values are written with ToString.
                                generator.Write(relationship.Name);
                                generator.InsertCell();
                                generator.Write(relationship.Cardinality.ToString());
                                generator.InsertCell();
                                generator.Write(relationship.Optionality.ToString());
                                generator.InsertCell();
                                generator.Write(relationship.OverrideBehavior.ToString());
                                generator.InsertCell();
                                generator.Write(relationship.RelationshipType.ToString());
                                generator.InsertCell();
                                generator.Write(relationship.Visible.ToString());
                                generator.EndRow();
                            }
                            generator.EndTable();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Writes, for each dimension of the database named dbName in m_serverMetadata, an h4
        /// heading with a property table, followed by that dimension's attribute and hierarchy
        /// sections. Because the attribute and hierarchy calls sit inside the dimension loop, each
        /// dimension's full block is finished before the next dimension begins.
        /// </summary>
        private void GenerateDimensionsProperties(DocumentGenerator generator, string dbName)
        {
            //add dimension properties
            foreach (var database in m_serverMetadata.Databases)
            {
                if (database.Name != dbName) continue;
                // The caption style is set and saved once, before the dimension loop. Each
                // iteration sets the caption style again before starting its table.
                generator.SetStyle(StyleTypes.TableCaption);
                generator.SaveStyle();
                foreach (var dimension in database.Dimensions)
                {
                    //set table
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(
                        new[]
                        {
                            new WidthDescription(50, true),
                            new WidthDescription(50, true)
                        },
                        new WidthDescription(95, true));
                    //add the dimension name
                    generator.SetStyle(StyleTypes.Header);
                    // The h4 heading carries the dimension name and is inserted after StartTable,
                    // before the table's first cell, in the same way as the h6 headings for
                    // attributes and hierarchies.
                    generator.InsertHtml("<h4>" + dimension.Name + "</h4>");
                    generator.InsertCell();
                    // Restoring here brings back the saved caption style after the Header style
                    // used for the heading, so the Property and Value labels use the caption
                    // style.
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    //insert each property as row in table
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    // AttributeAllMemberName, Collation and UnknownMemberName are strings and are
                    // passed straight through. The other values are converted with ToString or
                    // ToLongDateString.
                    AddPropertyRow(generator, "Attribute all member name", dimension.AttributeAllMemberName);
                    AddPropertyRow(generator, "Collation", dimension.Collation);
                    AddPropertyRow(generator, "Current storage mode", dimension.CurrentStorageMode.ToString());
                    AddPropertyRow(generator, "Current string stores compatibility level", dimension.CurrentStringStoresCompatibilityLevel.ToString());
                    // ToLongDateString keeps only the date, in the current culture's long date
                    // pattern. The time of day is dropped, and the same applies to the two other
                    // timestamp rows below.
                    AddPropertyRow(generator, "Date created", dimension.CreatedTimestamp.ToLongDateString());
                    AddPropertyRow(generator, "Is linked", dimension.IsLinked.ToString());
                    AddPropertyRow(generator, "Is loaded", dimension.IsLoaded.ToString());
                    AddPropertyRow(generator, "Is parent child", dimension.IsParentChild.ToString());
                    AddPropertyRow(generator, "Language", dimension.Language.Name);
                    AddPropertyRow(generator, "Last processed", dimension.LastProcessed.ToLongDateString());
                    AddPropertyRow(generator, "Last schema update", dimension.LastSchemaUpdate.ToLongDateString());
                    AddPropertyRow(generator, "Mdx missing member mode", dimension.MdxMissingMemberMode.ToString());
                    AddPropertyRow(generator, "Processing group", dimension.ProcessingGroup.ToString());
                    AddPropertyRow(generator, "Processing mode", dimension.ProcessingMode.ToString());
                    AddPropertyRow(generator, "Processing priority", dimension.ProcessingPriority.ToString());
                    AddPropertyRow(generator, "Processing recommendation", dimension.ProcessingRecommendation.ToString());
                    AddPropertyRow(generator, "Processing state", dimension.ProcessingState.ToString());
                    AddPropertyRow(generator, "Storage mode", dimension.StorageMode.ToString());
                    AddPropertyRow(generator, "String stores compatibility level", dimension.StringStoresCompatibilityLevel.ToString());
                    AddPropertyRow(generator, "Type", dimension.Type.ToString());
                    AddPropertyRow(generator, "Unknown member", dimension.UnknownMember.ToString());
                    AddPropertyRow(generator, "Unknown member name", dimension.UnknownMemberName);
                    AddPropertyRow(generator, "Write enabled", dimension.WriteEnabled.ToString());
                    // The property table is closed before the attribute and hierarchy sections, so
                    // their headings and tables follow it rather than nesting inside it.
                    generator.EndTable();
                    //add attributes and hierarchies metadata
                    GenerateAttributes(generator, database.Name, dimension.Name);
                    GenerateHierarchies(generator, database.Name, dimension.Name);
                }
            }
        }

        /// <summary>
        /// For each hierarchy of the matched dimension, writes an h6-headed table of four
        /// properties followed by a Levels table, finding the dimension by name in m_serverMetadata
        /// as the other detail methods do.
        /// </summary>
        private void GenerateHierarchy(DocumentGenerator generator,string dbName, string dimensionName)
        {
            foreach (var database in m_serverMetadata.Databases)
            {
                if (database.Name != dbName) continue;
                foreach (var dimension in database.Dimensions)
                {
                    if (dimension.Name != dimensionName) continue;
                    foreach (var hierarchy in dimension.Hierarchies)
                    {
                        // Generate a different table for each hierarchy collected
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Two columns of 50, filled by AddPropertyRow with property names and
                        // their values.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(50, true),
                                new WidthDescription(50, true)
                            },
                            new WidthDescription(95, true));
                        generator.SaveStyle();
                        //add property header
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h6>" + hierarchy.Name + "</h6>");
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        //add all properties into the table
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        // Four rows are written. Processing state and Structure type repeat values
                        // already shown in the hierarchy summary table.
                        AddPropertyRow(generator, "Allow duplicate names", hierarchy.AllowDuplicateNames.ToString());
                        AddPropertyRow(generator, "Member keys unique", hierarchy.MemberKeysUnique.ToString());
                        AddPropertyRow(generator, "Processing state", hierarchy.ProcessingState.ToString());
                        AddPropertyRow(generator, "Structure type", hierarchy.StructureType.ToString());
                        generator.EndTable();

                        // Generate table for the levels
                        generator.SetStyle(StyleTypes.Header);
                        // The Levels label is a Header-style line, and its table follows
                        // immediately.
                        generator.WriteLine("Levels");
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Three columns of 30, 30 and 40, totalling 100, for Name, Hide member if
                        // and Description.
                        generator.StartTable(
                            new[]
                            {
                                new WidthDescription(30, true),
                                new WidthDescription(30, true),
                                new WidthDescription(40, true)
                            },
                            new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Name");
                        generator.InsertCell();
                        generator.Write("Hide member if");
                        generator.InsertCell();
                        generator.Write("Description");
                        generator.EndRow();
                        //iterate for all levels of the hierarchy
                        generator.SetStyle(StyleTypes.Table);
                        // One row per level of the hierarchy. There is no empty check, so a
                        // hierarchy without levels still gets the Levels label and a header-only
                        // table.
                        foreach (var level in hierarchy.Levels)
                        {
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(level.Name);
                            generator.InsertCell();
                            // HideMemberIf and Description are passed to Write without conversion,
                            // unlike the enum values elsewhere that go through ToString.
                            generator.Write(level.HideMemberIf);
                            generator.InsertCell();
                            generator.Write(level.Description);
                            generator.EndRow();
                        }
                        generator.EndTable();
                    }
                }
            }
        }
    }
}
