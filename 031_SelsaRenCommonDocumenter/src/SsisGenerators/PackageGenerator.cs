using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.Ssis;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SsisLoader;
using static SelsaRen.Common.Documenter.Classes.StatusReporting;

namespace SelsaRen.Common.Documenter.SsisGenerators
{
    /// <summary>
    ///     Ssis package generator
    /// </summary>
    internal class PackageGenerator : BaseSsisPackageGenerator
    {
        /// <summary>
        /// The context is passed to the base class, which uses it when generating tables and
        /// element lists.
        /// </summary>
        public PackageGenerator(SsisPackageContext context)
            : base(context)
        {
        }

        /// <summary>
        ///     Generate
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            //Generate the header
            generator.SetStyle(StyleTypes.Header);

            //Start a new bookmark
            generator.StartBookmark(this.context);

            //Generate a header
            generator.InsertHtml("<h1>Package: " + System.Net.WebUtility.HtmlEncode(Context.Package.Name) + "</h1>");

            //End the bookmark
            generator.EndBookmark();

            //Generate the properties for the package
            GenerateElementProperties(generator, context.Package);
            
            // Stays null when the option is off or the design-time property is missing, which
            // skips the diagram.
            string dlimprint = null;
            //Draw the control flow diagram
            try
            {
                // Any failure while drawing the diagram is logged and skipped, so the rest of the
                // package is still documented.
                if (generator.Options.SsisOptions.ControlFlowDiagrams)
                {
                    //Check if the designer properties exist from the property list
                    if (context.Package.Properties["DesignTimeProperties"] != null &&
                        context.Package.Properties["DesignTimeProperties"].Value != null)
                    {
                        // The value is only checked for containing Package before the diagram is
                        // drawn.
                        dlimprint =
                            context.Package.Properties["DesignTimeProperties"].Value.ToString();
                    }

                    //The package datalayer has had designer details stripped, extract this ensure that the package has some design time details.
                    if (dlimprint != null)
                    {
                        if (dlimprint.Contains("Package"))
                        {
                            //Get all of the information about the executables.
                            var executables = context.Package.Element.Elements["Executables"];

                            string packageSource = context.Package.Source;
                            string folder = DocumentGenerator.IntermediaryFolder;
                            // An empty returned name means no image was produced; the check below
                            // depends on that.
                            string fileName = new SsisDiagram(packageSource,
                                context.Package.Element.Elements["PrecedenceConstraints"], executables).DrawDiagram(
                                    folder, string.Empty, string.Empty, SsisDiagram.DiagramType.ControlFlow, executables, context.Package.Element.Elements);

                            //Get the full path from the file name                            
                            string fullPath = System.IO.Path.Combine(folder, fileName);

                            //If the image file was created
                            if (fileName != string.Empty)
                            {
                                //Insert the generated image into the generator
                                generator.InsertImageWithStretch(fullPath);
                            }
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Only logged; status still advances so the progress steps stay in step with the
                // fixed sequence below.
                Logger.Error(exception.ToString());
            }
            //Update status after Control flows generation.
            Progress.Status.NextPartial(true, "Documented control flow");
            
            //Generate the list of all elements
            var lists = new List<List<SsisElement>>(16);
            // Each list is generated in this order and then documented in detail in that same
            // order in the loop below.
            if (generator.Options.SsisOptions.ConfigurationSettings)
            {
                lists.Add(GenerateElementList(generator, "Configuration", context.Package.ConfigurationSettings));
            }

            //Update status after Configuration element generation.
            Progress.Status.NextPartial(true, "Documented configuration");

            if (generator.Options.SsisOptions.ConnectionManagers)
            {
                lists.Add(GenerateElementList(generator, "Connection managers", context.Package.ConnectionManagers));
            }

            //Update status after Connection manager element generation.
            Progress.Status.NextPartial(true, "Documented connection managers");

            if (generator.Options.SsisOptions.EventHandlers)
            {
                lists.Add(GenerateElementList(generator, "Event handlers", context.Package.EventHandlers));
            }

            //Update status after Event handlers element generation.
            Progress.Status.NextPartial(true, "Documented event handlers");

            if (generator.Options.SsisOptions.ExtendedProperties)
            {
                lists.Add(GenerateElementList(generator, "Extended properties", context.Package.ExtendedProperties));
            }

            //Update status after Extended properties element generation.
            Progress.Status.NextPartial(true, "Documented extended properties");

            if (generator.Options.SsisOptions.Executables)
            {
                lists.Add(GenerateElementList(generator, "Executables", context.Package.Executables));
            }

            //Update status after Executables element generation.
            Progress.Status.NextPartial(true, "Documented executables");

            if (generator.Options.SsisOptions.LogEntryInformations)
            {
                lists.Add(GenerateElementList(generator, "Log entry information", context.Package.LogEntryInformation));
            }

            //Update status after Log entry information element generation.
            Progress.Status.NextPartial(true, "Documented log entry information");

            if (generator.Options.SsisOptions.LogProviders)
            {
                lists.Add(GenerateElementList(generator, "Log providers", context.Package.LogProviders));
            }

            //Update status after Log providers element generation.
            Progress.Status.NextPartial(true, "Documented log providers");

            if (generator.Options.SsisOptions.PrecedenceConstraints)
            {
                // Only the precedence constraints list is sorted by name.
                lists.Add(GenerateElementList(generator, "Precedence constraints", true, context.Package.PrecedenceConstraints));
            }

            //Update status after Precedence constraints element generation.
            Progress.Status.NextPartial(true, "Documented precedence constraints");

            if (generator.Options.SsisOptions.ProjectParameters)
            {
                lists.Add(GenerateElementList(generator, "Project parameters", context.Package.ProjectParameters));
            }

            //Update status after Project parameters element generation.
            Progress.Status.NextPartial(true, "Documented project parameters");


            if (generator.Options.SsisOptions.Variables)
            {
                //Get a reference to the variables
                var variables = context.Package.Variables;

                //User defined variables
                lists.Add(GenerateElementList(generator, "User defined variables", ExtractQualifiedVariables(variables, false)));

                // System variables are listed only when variables are enabled too, since this
                // check sits inside that option.
                if (generator.Options.SsisOptions.SystemVariables)
                {
                    //System variables
                    lists.Add(GenerateElementList(generator, "System variables", ExtractQualifiedVariables(variables, true)));
                }
            }

            //Update status after Variables element generation.
            Progress.Status.NextPartial(true, "Documented variables");

            if (generator.Options.SsisOptions.IncludePackageSource)
            {
                //Set the style of the text
                generator.SetStyle(StyleTypes.SecondaryHeader);

                //Write the text
                generator.WriteLine("Package source");

                //Set the style of the text
                generator.SetStyle(StyleTypes.Section);

                //Insert a hyperlink to the local copy of the package that exists in the html file                    
                generator.InsertHyperlinkNewLine("Package source", context.Server, "Source");
            }

            //Update status after document source information.
            Progress.Status.NextPartial(true, "Documented package source");
            
            //Create an SSIS element generator
            var generic = new SsisElementGenerator(this.context);
            // The progress maximum is the number of lists, but it is advanced once per element, so
            // the counter can pass the maximum when lists hold several elements.
            generator.SetPartialProgressMax(lists.Count);
            //Iterate through all list of elements
            foreach (var list in lists)
            {
                //Iterate through all the elements
                foreach (var element in list)
                {
                    var eleName = element.Name;
                    //Generate appropriate element if not a system variable or the option to generate system variables is enabled
                    if (!element.IsSystemVariable || generator.Options.SsisOptions.SystemVariables)
                    {
                        // An empty name is shown in progress text as a placeholder, but the
                        // element itself is still generated.
                        if (string.IsNullOrEmpty(eleName))
                        {
                            eleName = "<Unknown>";
                        }
                        generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENTING_SSIS_ELEMENT, eleName);
                        //Set the element
                        generic.Element = element;

                        //Genreate the element using a generic element generator
                        generic.Generate(generator);

                        generator.SetPartialProgressInc();
                    }
                }
            }

            // Source is written last, after every element section, so the hyperlink above points
            // forward to it.
            if (generator.Options.SsisOptions.IncludePackageSource)
            {
                //Generate the package source for the appropriate element
                new PackageSourceGenerator(context).Generate(generator);
            }

            //Generate bottom padding
            generator.WriteLine();
        }

        /// <summary>
        ///     Extract user or system variables
        /// </summary>
        private static IEnumerable<SsisElement> ExtractQualifiedVariables(IEnumerable<SsisElement> variables,
            bool variablesIsSystem)
        {
            List<SsisElement> resultVariables = new List<SsisElement>();
            foreach(SsisElement variable in variables)
            {
                // Throws when a variable has no SystemVariable property or its value is not a
                // boolean.
                if ((bool)(variable.Properties["SystemVariable"].Value) == variablesIsSystem)
                {
                    resultVariables.Add(variable);
                }
            }
            return resultVariables;
        }
    }
}
