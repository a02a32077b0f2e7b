/*
 * Writes one SSIS package element into the document, then recursively every child element it
 * contains. Generate is the entry point: it writes a bookmarked header and the element's
 * properties, then up to four tables: precedence constraints, executables, data flow column
 * mappings and parameter mappings. Each table skips itself when its source data is absent or
 * empty. Generate then writes the children, and for an element of type MainPipe a diagram followed
 * by an annotations table. All methods read the element stored by the Element setter and the
 * package held in the inherited context, so the setter must run before Generate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.Ssis;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    /// <summary>
    /// Instances are reused: a generator is created per nesting level and pointed at each child
    /// through Element before that child's Generate call.
    /// </summary>
    internal class SsisElementGenerator : BaseSsisPackageGenerator
    {
        #region private members

        /// <summary>
        /// Element currently being documented; read by every method here and replaced each time the
        /// Element setter runs.
        /// </summary>
        private SsisElement m_element;

        #endregion

        #region constructors

        public SsisElementGenerator(Contexts.SsisPackageContext context)
            : base(context)
        {
        }
        #endregion constructors

        #region public properties

        internal SsisElement Element
        {
            set { m_element = value; }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// The order of calls fixes the order of sections in the output, and each section method
        /// returns without writing anything when its data is missing, so no empty tables appear.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            // The bookmark is opened with the context and element before the header text and
            // closed right after the name, so it covers only the header line.
            generator.StartBookmark(context, m_element);
            generator.Write("Package element: ");
            generator.WriteLine(m_element.Name);
            generator.EndBookmark();

            GenerateElementProperties(generator, m_element);

            GeneratePrecedenceConstraintsTable(generator);

            GenerateExecutablesTable(generator);

            //MetaData Data Flows
            LoadPackageData(generator);

            GenerateParameterMappingsTable(generator);

            // System variables are passed on only when the SystemVariables option is set; the list
            // returned by GenerateElementList is what gets documented below.
            List<SsisElement> elements = GenerateElementList(generator, m_element.Elements.Where(el => generator.Options.SsisOptions.SystemVariables || !el.IsSystemVariable));

            // One child generator sharing this context serves all children; each child's own
            // Generate creates another for its children, so the recursion goes one level per call.
            SsisElementGenerator elementGenerator = new SsisElementGenerator(context);

            foreach (SsisElement element in elements)
            {
                // Applies the same system-variable rule as the filter above, this time to each
                // returned element.
                if (!element.IsSystemVariable || generator.Options.SsisOptions.SystemVariables)
                {
                    elementGenerator.Element = element;
                    elementGenerator.Generate(generator);
                }
            }

            // Only MainPipe elements get a diagram, and only when the DataFlowDiagrams option is
            // set; any exception while drawing or inserting is logged and swallowed so the rest of
            // the document is still written.
            if (m_element.Element.ElementTypeName == "MainPipe")
            {
                try
                {
                    if (generator.Options.SsisOptions.DataFlowDiagrams)
                    {
                        string packageSource = context.Package.Source;
                        string tempFolder = DocumentGenerator.IntermediaryFolder;
                        ElementCollection executables = context.Package.Element.Elements["Executables"];

                        // The diagram is built from the whole package source and the package's
                        // top-level precedence constraints and executables, not from this
                        // element's own collections; this element's name and ID property are
                        // handed to DrawDiagram below.
                        SsisDiagram diagram = new SsisDiagram(packageSource, context.Package.Element.Elements["PrecedenceConstraints"], executables);
                    
                        string picturePath = diagram.DrawDiagram(tempFolder, m_element.Name, m_element.Properties["ID"].Value.ToString(), SsisDiagram.DiagramType.DataFlow,executables,context.Package.Element.Elements);

                        // The returned name is joined to the intermediary folder to get the file
                        // that is inserted.
                        string imagePath = Path.Combine(tempFolder, picturePath);

                        //do not try to generate image when result is nothing
                        if (picturePath != string.Empty) generator.InsertImageWithStretch(imagePath);

                        // Annotations are listed only inside the diagram branch, so they appear
                        // only for MainPipe elements with diagrams enabled.
                        GenerateAnnotationsTable(generator);
                    }
                }
                catch (Exception ex) { Logger.Error(ex.ToString()); }
            }
        }

        /// <summary>
        /// Writes a one-column table of the annotation texts found in the package source, or
        /// nothing when none are found.
        /// </summary>
        private void GenerateAnnotationsTable(DocumentGenerator generator)
        {
            IEnumerable<string> list = GetAnnotations();

            if (!list.Any())
            {
                return;
            }

            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine(" ");
            generator.WriteLine("Annotations");
            generator.SetStyle(StyleTypes.TableCaption);
            // A single column of width 100 inside the table width of 95 that every table in this
            // file uses.
            generator.StartTable(new[]
            {
                new WidthDescription(100, true)
            }, new WidthDescription(95, true));

            // As in every table here, the first cell of each row is inserted between SaveStyle and
            // RestoreStyle, and the row's text is written after the restore.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Value");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);
            foreach (var attachedAnnotation in list)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                // Each annotation goes through InsertHyperlink, the same call used for the data
                // cells of all tables in this file.
                generator.InsertHyperlink(attachedAnnotation);
                generator.EndRow();
            }

            generator.EndTable();
        }

        /// <summary>
        /// Lists this element's executables by name and description; returns without writing when
        /// the Executables collection is missing or has no entries.
        /// </summary>
        private void GenerateExecutablesTable(DocumentGenerator generator)
        {
            if (!m_element.Element.Elements.ContainsKey("Executables"))
            {
                return;
            }

            if (m_element.Element.Elements["Executables"].Count <= 0)
            {
                return;
            }

            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine(" ");
            generator.WriteLine("Executables");
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[]
            {
                new WidthDescription(50, true),
                new WidthDescription(50, true)
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.InsertHyperlink("Name");
            generator.InsertCell();
            generator.InsertHyperlink("Description");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);
            // Walks all of the element's collections but acts only on the one keyed Executables.
            foreach (var elementGroup in m_element.Element.Elements)
            {
                if (elementGroup.Key != "Executables")
                {
                    continue;
                }

                foreach (var element in elementGroup.Value)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();

                    // Every property is scanned and each one whose Name is Name is written, so the
                    // cell stays empty when no such property exists; the Description cell below
                    // works the same way.
                    foreach (var elementProperty in element.Properties)
                    {
                        if (elementProperty.Value.Name == "Name")
                        {
                            generator.InsertHyperlink(elementProperty.Value.Value.ToString());
                        }
                    }

                    generator.InsertCell();
                    foreach (var elementProperty in element.Properties)
                    {
                        if (elementProperty.Value.Name == "Description")
                        {
                            generator.InsertHyperlink(elementProperty.Value.Value.ToString());
                        }
                    }

                    generator.EndRow();
                }
            }

            generator.EndTable();
        }
        
        /// <summary>
        /// Reports whether any component in the executable's ComponentMetaDataCollection yields at
        /// least one column mapping; it writes nothing and serves as the guard for the output
        /// mappings table.
        /// </summary>
        private static bool GenerateOutputColumnMappingsTable(Element exexutable)
        {
            if (!exexutable.Elements.ContainsKey("ComponentMetaDataCollection"))
            {
                return false;
            }

            ElementCollection collection = exexutable.Elements["ComponentMetaDataCollection"];

            foreach (Element componentMedataData in collection)
            {
                string elementTypeName = componentMedataData.GetStringPropertyValue("ContactInfo");
                string eval = SsisLibraryManager.GetTypeEnumValue(elementTypeName, "ContactInfo", componentMedataData.GetStringPropertyValue("ContactInfo"));
                List<CollectionModel> collectionModelList = SsisDataFlow.BuildColumnMappings(componentMedataData, collection);

                // Returns true as soon as one component has a column collection with one or more
                // mappings: collections of sizes 0 and 2 give true, and all zeros fall through to
                // the next component.
                if (collectionModelList.Any(collectionModel => collectionModel.ColumnCollections.Select(columnCollection => columnCollection.Collumns.Count).Any(collumnNumber => collumnNumber > 0)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes one row per parameter binding in five equal columns of 20, which add up to 100.
        /// </summary>
        private void GenerateParameterMappingsTable(DocumentGenerator generator)
        {
            if (!m_element.Element.Elements.ContainsKey("ParameterBindings"))
            {
                return;
            }

            if (m_element.Element.Elements["ParameterBindings"].Count <= 0)
            {
                return;
            }

            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine(" ");
            generator.WriteLine("Parameter mapping");
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[]
            {
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(20, true),
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Variable name");
            generator.InsertCell();
            generator.Write("Direction");
            generator.InsertCell();
            generator.Write("Data type");
            generator.InsertCell();
            generator.Write("Parameter name");
            generator.InsertCell();
            generator.Write("Parameter size");
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);


            foreach (var elementGroup in m_element.Element.Elements)
            {
                if (elementGroup.Key != "ParameterBindings")
                {
                    continue;
                }

                foreach (var element in elementGroup.Value)
                {

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    // Each binding is read by fixed property keys, in the same order as the header
                    // cells.
                    generator.InsertHyperlink(element.Properties["DtsVariableName"].Value.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(element.Properties["ParameterDirection"].Value.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(element.Properties["DataType"].Value.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(element.Properties["ParameterName"].Value.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(element.Properties["ParameterSize"].Value.ToString());
                    generator.EndRow();
                }
            }

            generator.EndTable();
        }

        /// <summary>
        /// Writes this element's precedence constraints in seven columns whose widths
        /// 20+20+5+20+10+10+15 add up to 100; the narrow third column holds a coloured arrow.
        /// </summary>
        private void GeneratePrecedenceConstraintsTable(DocumentGenerator generator)
        {
            if (!m_element.Element.Elements.ContainsKey("PrecedenceConstraints"))
            {
                return;
            }

            if (m_element.Element.Elements["PrecedenceConstraints"].Count <= 0)
            {
                return;
            }

            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine(" ");
            generator.WriteLine("Precedence constraints");
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[]
            {
                new WidthDescription(20, true),
                new WidthDescription(20, true),
                new WidthDescription(5, true),
                new WidthDescription(20, true),
                new WidthDescription(10, true),
                new WidthDescription(10, true),
                new WidthDescription(15, true)
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Constraint name");
            generator.InsertCell();
            generator.Write("Source executable");
            generator.InsertCell();
            // A second InsertCell with no text leaves the arrow column's header blank.
            generator.InsertCell();
            generator.Write("Destination executable");
            generator.InsertCell();
            generator.Write("Evaluation operation");
            generator.InsertCell();
            generator.Write("Multiple constraint evaluation");
            generator.InsertCell();
            generator.Write("Expression");
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);


            foreach (var elementGroup in m_element.Element.Elements)
            {
                if (elementGroup.Key != "PrecedenceConstraints")
                {
                    continue;
                }
                // No constraint name is read; constraints are numbered by position from 1, so the
                // third one is labelled Constraint 3.
                int i = 1;

                foreach (var element in elementGroup.Value)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();

                    generator.InsertHyperlink(@"Constraint" + " " + i);
                    generator.InsertCell();

                    foreach (var elementProperty in element.Properties)
                    {
                        if (elementProperty.Value.Name == "PrecedenceExecutable")
                        {
                            generator.InsertHyperlink(elementProperty.Value.Value.ToString());
                        }
                    }

                    generator.InsertCell();
                    foreach (var elementProperty in element.Properties)
                    {
                        if (elementProperty.Value.Name == "Value")
                        {
                            // The arrow colour reflects the constraint value: Success is green,
                            // Completion blue and Failure dark red; any other value leaves the
                            // current font colour as it is.
                            if (elementProperty.Value.Value.ToString() == "Success")
                            {
                                generator.CurrentFont.Color = Color.Green;
                            }
                            else if (elementProperty.Value.Value.ToString() == "Completion")
                            {
                                generator.CurrentFont.Color = Color.Blue;
                            }
                            else if (elementProperty.Value.Value.ToString() == "Failure")
                            {
                                generator.CurrentFont.Color = Color.DarkRed;
                            }

                            generator.InsertHyperlink("->");
                            // The colour is set to an empty Color after the arrow so the
                            // constraint colour does not carry into later cells.
                            generator.CurrentFont.Color = new Color();
                        }
                    }

                    generator.InsertCell();
                    foreach (var elementProperty in element.Properties)
                    {
                        if (elementProperty.Value.Name == "ConstrainedExecutable")
                        {
                            generator.InsertHyperlink(elementProperty.Value.Value.ToString());
                        }
                    }

                    generator.InsertCell();
                    foreach (var elementProperty in element.Properties)
                    {
                        if (elementProperty.Value.Name == "EvalOp")
                        {
                            generator.InsertHyperlink(elementProperty.Value.Value.ToString());
                        }
                    }

                    generator.InsertCell();
                    foreach (var elementProperty in element.Properties)
                    {
                        if (elementProperty.Value.Name == "LogicalAdd")
                        {
                            generator.InsertHyperlink(elementProperty.Value.Value.ToString());
                        }
                    }

                    generator.InsertCell();
                    foreach (var elementProperty in element.Properties)
                    {
                        if (elementProperty.Value.Name == "Expression")
                        {
                            generator.InsertHyperlink(elementProperty.Value.Value.ToString());
                        }
                    }

                    generator.EndRow();
                    i += 1;
                }
            }

            generator.EndTable();
        }

        #endregion

        #region Utils

        /// <summary>
        /// Collects every annotation text in the raw package source by repeatedly cutting the text
        /// after the next Text= marker. The +6 skips the five characters of Text= and one more
        /// character, and the annotation runs up to the next double quote, so Text="Load rows"
        /// yields Load rows. Each pass drops the marker it found, and the loop ends when none is
        /// left.
        /// </summary>
        private IEnumerable<string> GetAnnotations()
        {
            string element = context.Package.Source;
            List<string> list = new List<string>();
            while (element.Contains("Text="))
            {
                int startIndex = element.IndexOf("Text=", StringComparison.Ordinal) + 6;
                element = element.Substring(startIndex);

                int count = element.IndexOf('"');
                string annotation = element.Substring(0, count);
                list.Add(annotation);
            }
            return list;
        }

        #region LoadDataFlowComponents

        /// <summary>
        /// Writes one executable's output column mappings as 13 columns: six for the source, an
        /// arrow column and six for the destination, with widths 10+10+4×6.875+5+10+10+4×6.875 =
        /// 100. Nothing is written unless GenerateOutputColumnMappingsTable finds a mapping, so
        /// BuildColumnMappings runs both in that check and again below.
        /// </summary>
        private static void LoadDataFlowComponents(DocumentGenerator generator, Element exexutable)
        {

            if (!GenerateOutputColumnMappingsTable(exexutable))
            {
                return;
            }

            generator.SetStyle(StyleTypes.Header);
            generator.WriteLine(" ");
            generator.WriteLine("Output column mappings");
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[]
            {
                new WidthDescription(10, true),
                new WidthDescription(10, true),
                new WidthDescription(6.875, true),
                new WidthDescription(6.875, true),
                new WidthDescription(6.875, true),
                new WidthDescription(6.875, true),
                new WidthDescription(5, true),
                new WidthDescription(10, true),
                new WidthDescription(10, true),
                new WidthDescription(6.875, true),
                new WidthDescription(6.875, true),
                new WidthDescription(6.875, true),
                new WidthDescription(6.875, true),
            }, new WidthDescription(95, true));

            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Source column");
            generator.InsertCell();
            generator.Write("Data type");
            generator.InsertCell();
            generator.Write("Length");
            generator.InsertCell();
            generator.Write("Precision");
            generator.InsertCell();
            generator.Write("Scale");
            generator.InsertCell();
            generator.Write("Code page");
            generator.InsertCell();

            // An empty header cell over the arrow column.
            generator.InsertCell();
            generator.Write("Destination column");
            generator.InsertCell();
            generator.Write("Data type");
            generator.InsertCell();
            generator.Write("Length");
            generator.InsertCell();
            generator.Write("Precision");
            generator.InsertCell();
            generator.Write("Scale");
            generator.InsertCell();
            generator.Write("Code page");
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);

            ElementCollection collection = exexutable.Elements["ComponentMetaDataCollection"];

            // Rows follow the order of components, then their column collections, then the
            // mappings in each.
            foreach (Element component in collection)
            {
                string elementTypeName = component.GetStringPropertyValue("ContactInfo");
                string eval = SsisLibraryManager.GetTypeEnumValue(elementTypeName, "ContactInfo", component.GetStringPropertyValue("ContactInfo"));
                List<CollectionModel> collectionModelList = SsisDataFlow.BuildColumnMappings(component, collection);

                foreach (CollectionModel collectionModel in collectionModelList)
                {
                    foreach (ColumnCollectionModel columnModel in collectionModel.ColumnCollections)
                    {
                        foreach (CollumnMappingModel collumnMa in columnModel.Collumns)
                        {
                            CollumnModel source = collumnMa.SourceColumn;
                            CollumnModel dest = collumnMa.DestinationColumn;

                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            // The source is shown as [element].name and the destination as
                            // [element].[name]; with element Src and name Id the source cell reads
                            // [Src].Id.
                            generator.InsertHyperlink($"[{source.Element}].{source.Name}");
                            generator.InsertCell();
                            generator.InsertHyperlink(source.DataType);
                            generator.InsertCell();
                            generator.InsertHyperlink($"{source.Length}");
                            generator.InsertCell();
                            generator.InsertHyperlink($"{source.Precision}");
                            generator.InsertCell();
                            generator.InsertHyperlink($"{source.Scale}");
                            generator.InsertCell();
                            generator.InsertHyperlink($"{source.CodePage}");
                            generator.InsertCell();
                            generator.InsertHyperlink("->");
                            generator.InsertCell();
                            generator.InsertHyperlink($"[{dest.Element}].[{dest.Name}]");
                            generator.InsertCell();
                            generator.InsertHyperlink(dest.DataType);
                            generator.InsertCell();
                            generator.InsertHyperlink($"{dest.Length}");
                            generator.InsertCell();
                            generator.InsertHyperlink($"{dest.Precision}");
                            generator.InsertCell();
                            generator.InsertHyperlink($"{dest.Scale}");
                            generator.InsertCell();
                            generator.InsertHyperlink($"{dest.CodePage}");
                            generator.EndRow();
                        }
                    }
                }
            }

            generator.EndTable();
        }


        #endregion

        /// <summary>
        /// Adds an output column mappings table for each of this element's executables that has a
        /// ComponentMetaDataCollection, in executable order.
        /// </summary>
        private void LoadPackageData(DocumentGenerator generator)
        {
            if (!m_element.Element.Elements.ContainsKey("Executables"))
            {
                return;
            }

            foreach (var element in m_element.Element.Elements["Executables"])
            {
                if (element.Elements.ContainsKey("ComponentMetaDataCollection"))
                {
                    LoadDataFlowComponents(generator, element);
                }
            }
        }

        #endregion

    }
}
