/*
 * Writes the farm management part of the document under an h3 heading: farm-scoped features,
 * solutions, features grouped by solution, sandboxed code settings with blocked solutions, and
 * cross-firewall zones per web application, all read from the static FarmHelper data. Each section
 * writes its heading, starts its table and adds the header row only when its first item arrives. A
 * section with no items therefore adds no heading and no empty table, and EndTable runs only when
 * a table was started. Rows are written cell by cell through the shared DocumentGenerator, with
 * style calls around each row's first cell switching between caption and table styling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.SharePointLoader.Code.Extensions;

namespace SelsaRen.Common.Documenter.SharePointGenerators.System_settings
{
    internal class FarmManagementGenerator : Generator
    {
        #region methods

        /// <summary>
        /// The sections run in a fixed order, and each one decides for itself whether it has
        /// anything to show; blocked solutions are written from inside GenerateUserSolutions rather
        /// than from here.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>" + SharePointStrings.FARM_MANAGEMENT + "</h3>");
            GenerateFarmFeatures(generator);
            GenerateSolutions(generator);
            GenerateSolutionsAndFeatures(generator);
            GenerateUserSolutions(generator);
            GenerateCrossFirewallAccessZone(generator);
        }

        /// <summary>
        /// Lists the given service's blocked solutions in a three-column table under an h5 heading,
        /// which nests below the h4 of the user solutions section that calls it. A null
        /// BlockedSolutions and an empty one both write nothing.
        /// </summary>
        private void GenerateBlockedSolutions(DocumentGenerator generator, UserCodeService userCodeService)
        {
            bool headerAdded = false;

            if (userCodeService.BlockedSolutions != null)
            {
                foreach (var item in userCodeService.BlockedSolutions)
                {
                    if (!headerAdded)
                    {
                        // Header style is set before the heading, then SecondaryHeader and
                        // TableCaption are set in turn, so TableCaption is the style in force when
                        // the header row begins.
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h5>" + SharePointStrings.BLOCKED_SOLUTIONS + "</h5>");

                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        // The three columns get 33.33 each, 99.99 in all, and the table itself is
                        // given 95 by its own WidthDescription.
                        generator.StartTable(new[]
                        {
                            new WidthDescription(33.33, true),
                            new WidthDescription(33.33, true),
                            new WidthDescription(33.33, true)
                        }, new WidthDescription(95, true));
                        // SaveStyle and RestoreStyle bracket the first InsertCell, so the style in
                        // force before it is back for the header texts written next.
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();

                        generator.Write(SharePointStrings.FILE_NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SIGNATURE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.MESSAGE);
                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        headerAdded = true;
                    }

                    // Each value is looked up in BaseProperties by exact name; FirstOrDefault
                    // gives null when the name is absent and takes the first match if a name
                    // repeats.
                    var fileName = item.BaseProperties.FirstOrDefault(bp => bp.Name == "FileName");
                    var signature = item.BaseProperties.FirstOrDefault(bp => bp.Name == "Signature");
                    var message = item.BaseProperties.FirstOrDefault(bp => bp.Name == "Message");


                    // Each data row saves the current style, opens its first cell under Table
                    // style and then restores the saved style; every data row in this class uses
                    // the same bracket.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    // The null-conditional and the as string cast turn a missing property, a null
                    // value or a non-string value into an empty cell; a Message held as a number,
                    // for example, shows as empty text.
                    generator.InsertHyperlink(fileName?.Value as string ?? string.Empty);
                    generator.InsertCell();
                    generator.InsertHyperlink(signature?.Value as string ?? string.Empty);
                    generator.InsertCell();
                    generator.InsertHyperlink(message?.Value as string ?? string.Empty);
                    generator.EndRow();
                }

                if (headerAdded)
                {
                    generator.EndTable();
                }
            }
        }

        /// <summary>
        /// Lists every web application in FarmHelper.WebApps with its
        /// ConfigureCrossFirewallAccessZone value in two columns of 50 each; with no web
        /// applications nothing at all is written.
        /// </summary>
        private void GenerateCrossFirewallAccessZone(DocumentGenerator generator)
        {
            bool headerAdded = false;

            foreach (WebApplicationMetadata item in FarmHelper.WebApps)
            {
                if (!headerAdded)
                {
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h4>" + SharePointStrings.CROSS_FIREWALL_ACCESS_ZONE + "</h4>");

                    generator.SetStyle(StyleTypes.SecondaryHeader);
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new[]
                    {
                        new WidthDescription(100.0/2, true),
                        new WidthDescription(100.0/2, true)
                    }, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();

                    generator.Write(SharePointStrings.WEB_APPLICATION);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.CROSS_FIREWALL_ACCESS_ZONE);
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);
                    headerAdded = true;
                }

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(item.DisplayName);
                generator.InsertCell();
                generator.InsertHyperlink(item.ConfigureCrossFirewallAccessZone);
                generator.EndRow();
            }

            if (headerAdded)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Lists farm-scoped feature definitions with whether they are active and which solution
        /// they came from. It reads FarmMetadata and its FeatureDefinitions, Features and Solutions
        /// directly, so all of them must be non-null when this runs.
        /// </summary>
        private void GenerateFarmFeatures(DocumentGenerator generator)
        {
            // Filtering is done up front, so only Farm-scoped definitions reach the loop and
            // definitions of any other scope never appear.
            List<FeatureDefinitionMetadata> features = FarmHelper.FarmMetadata.FeatureDefinitions.Where(fd => fd.Scope == FeatureScope.Farm).ToList();
            bool headerAdded = false;

            foreach (FeatureDefinitionMetadata feature in features)
            {
                if (!headerAdded)
                {
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h4>" + SharePointStrings.FARM_FEATURES + "</h4>");

                    generator.SetStyle(StyleTypes.SecondaryHeader);
                    generator.SetStyle(StyleTypes.TableCaption);
                    // The six columns sum to 99.97 (16.66+33.33+16.66+8.33+8.33+16.66); the two
                    // narrow 8.33 columns hold the True/False flags.
                    generator.StartTable(new[]
                    {
                        new WidthDescription(16.66, true),
                        new WidthDescription(33.33, true),
                        new WidthDescription(16.66, true),
                        new WidthDescription(8.33, true),
                        new WidthDescription(8.33, true),
                        new WidthDescription(16.66, true)
                    }, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();

                    generator.Write(SharePointStrings.TITLE);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.FEATURE_ID);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.VERSION);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.ACTIVE);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.CUSTOM);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.SOLUTION);
                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);

                    headerAdded = true;
                }

                // A definition counts as active when any activated farm feature refers back to it
                // by DefinitionId, so several activations still give just True.
                bool isActive = FarmHelper.FarmMetadata.Features.Any(fe => fe.DefinitionId == feature.Id);
                bool isSolution = false;
                string solutionName = string.Empty;

                // Guid.Empty marks a definition that has no solution. It skips the search and
                // leaves False with an empty solution name. Otherwise the first solution with a
                // matching Id supplies the name and sets the flag. If no solution matches, both
                // keep their defaults.
                if (feature.SolutionId != Guid.Empty)
                {
                    foreach (SolutionMetadata solution in FarmHelper.FarmMetadata.Solutions)
                    {
                        if (solution.Id == feature.SolutionId)
                        {
                            solutionName = solution.Name;
                            isSolution = true;
                            break;
                        }
                    }

                }
             
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(feature.Title);
                generator.InsertCell();
                generator.InsertHyperlink(feature.Id.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(feature.Version.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(isActive.ToString());
                generator.InsertCell();
                // The CUSTOM column shows whether a matching solution was found, printed as True
                // or False.
                generator.InsertHyperlink(isSolution.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(solutionName);
                generator.EndRow();
            }

            if (headerAdded)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Lists each farm solution with its file version, deployment state, CAS policy flag and
        /// the web applications it is deployed to; a null FarmMetadata or a null Solutions writes
        /// nothing.
        /// </summary>
        private void GenerateSolutions(DocumentGenerator generator)
        {
            bool headerAdded = false;

            if (FarmHelper.FarmMetadata != null)
            {
                if (FarmHelper.FarmMetadata.Solutions != null)
                {
                    foreach (SolutionMetadata solution in FarmHelper.FarmMetadata.Solutions)
                    {
                        if (!headerAdded)
                        {
                            generator.SetStyle(StyleTypes.Header);
                            generator.InsertHtml("<h4>" + SharePointStrings.SOLUTIONS + "</h4>");

                            generator.SetStyle(StyleTypes.SecondaryHeader);
                            generator.SetStyle(StyleTypes.TableCaption);
                            // These five columns sum exactly to 100 (30+15+30+15+10).
                            generator.StartTable(new[]
                            {
                                new WidthDescription(30, true),
                                new WidthDescription(15, true),
                                new WidthDescription(30, true),
                                new WidthDescription(15, true),
                                new WidthDescription(10, true)
                            }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();

                            generator.Write(SharePointStrings.NAME);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.FILE_VERSION);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.DEPLOYMENT_STATE);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.CONTAINS_CAS_POLICY);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.DEPLOYED_TO);
                            generator.EndRow();

                            generator.SetStyle(StyleTypes.Table);
                            headerAdded = true;
                        }

                        // fileVersion stays 0 when the solution file has no Version property.
                        // Otherwise the value's text must be a whole number within long's range,
                        // since long.Parse throws on anything else, such as an empty or dotted
                        // string.
                        long fileVersion = 0;
                        var versionProperty = solution.SolutionFile.BaseProperties.FirstOrDefault(bp => bp.Name == "Version");

                        if (versionProperty != null)
                        {
                            fileVersion = long.Parse(versionProperty.Value.ToString());
                        }

                        // GetTopology is called on each solution before DeployedWebApplications is
                        // read, and that list is still checked for null afterwards.
                        solution.GetTopology();
                        string deployedTo = string.Empty;

                        if (solution.DeployedWebApplications != null)
                        {
                            foreach (WebApplicationMetadata webApplication in solution.DeployedWebApplications)
                            {
                                // URLs are joined with a trailing separator: web applications A
                                // and B give "A; B; ", and no web applications give an empty cell.
                                deployedTo += webApplication.Url + "; ";
                            }
                        }

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(solution.Name);
                        generator.InsertCell();
                        generator.InsertHyperlink(fileVersion.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(solution.DeploymentState.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(solution.ContainsCasPolicy.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(deployedTo);
                        generator.EndRow();
                    }
                }

                // This check sits inside the FarmMetadata test but outside the Solutions test;
                // headerAdded is true only after rows were written, so only a started table is
                // ended.
                if (headerAdded)
                {
                    generator.EndTable();
                }
            }
        }

        /// <summary>
        /// Writes one row per feature definition that belongs to a solution, grouped by solution in
        /// the order of FarmMetadata.Solutions. A solution with no matching definitions adds no
        /// row, and definitions that belong to no solution never appear.
        /// </summary>
        private void GenerateSolutionsAndFeatures(DocumentGenerator generator)
        {
            bool headerAdded = false;

            if (FarmHelper.FarmMetadata != null)
            {
                if (FarmHelper.FarmMetadata.Solutions != null)
                {
                    foreach (SolutionMetadata solution in FarmHelper.FarmMetadata.Solutions)
                    {
                        // FeatureDefinitions is filtered again for every solution by comparing
                        // SolutionId with the solution's Id, so the work grows with solutions
                        // times definitions.
                        List<FeatureDefinitionMetadata> features = FarmHelper.FarmMetadata.FeatureDefinitions.Where(fd => fd.SolutionId == solution.Id).ToList();

                        foreach (FeatureDefinitionMetadata feature in features)
                        {
                            if (!headerAdded)
                            {
                                generator.SetStyle(StyleTypes.Header);
                                generator.InsertHtml("<h4>" + SharePointStrings.SOLUTIONS_AND_FEATURES + "</h4>");

                                generator.SetStyle(StyleTypes.SecondaryHeader);
                                generator.SetStyle(StyleTypes.TableCaption);
                                // The rows hold solution name, feature title and feature scope.
                                generator.StartTable(new[]
                                {
                                    new WidthDescription(30, true),
                                    new WidthDescription(50, true),
                                    new WidthDescription(20, true)
                                }, new WidthDescription(95, true));
                                generator.SaveStyle();
                                generator.InsertCell();
                                generator.RestoreStyle();

                                generator.Write(SharePointStrings.NAME);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.TITLE);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.SCOPE);
                                generator.EndRow();

                                generator.SetStyle(StyleTypes.Table);
                                headerAdded = true;
                            }

                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.InsertHyperlink(solution.Name);
                            generator.InsertCell();
                            generator.InsertHyperlink(feature.Title);
                            generator.InsertCell();
                            generator.InsertHyperlink(feature.Scope.ToString());
                            generator.EndRow();
                        }
                    }
                }

                if (headerAdded)
                {
                    generator.EndTable();
                }
            }
        }

        /// <summary>
        /// Looks up the sandboxed code service in FarmMetadata.Services by its exact TypeName
        /// string and casts it with as. If no service has that name, or that service is not a
        /// UserCodeService, nothing is written here, blocked solutions included.
        /// </summary>
        private void GenerateUserSolutions(DocumentGenerator generator)
        {
            bool headerAdded = false;
            UserCodeService userCodeService = FarmHelper.FarmMetadata.Services.FirstOrDefault(s => s.TypeName == "Microsoft SharePoint Foundation Sandboxed Code Service") as UserCodeService;

            if (userCodeService != null)
            {
                // GetTopology runs on the service before its UseLocalServerOnly setting and its
                // blocked solutions are read.
                userCodeService.GetTopology();

                // The table gets one row for each feature definition tied to any solution, and
                // every row repeats the same service-wide values; with no solution-bound
                // definitions the table is skipped entirely.
                foreach (SolutionMetadata solution in FarmHelper.FarmMetadata.Solutions)
                {
                    List<FeatureDefinitionMetadata> features = FarmHelper.FarmMetadata.FeatureDefinitions.Where(fd => fd.SolutionId == solution.Id).ToList();

                    foreach (FeatureDefinitionMetadata feature in features)
                    {

                        if (!headerAdded)
                        {
                            generator.SetStyle(StyleTypes.Header);
                            generator.InsertHtml("<h4>" + SharePointStrings.USER_SOLUTIONS + "</h4>");

                            generator.SetStyle(StyleTypes.SecondaryHeader);
                            generator.SetStyle(StyleTypes.TableCaption);
                            generator.StartTable(new[]
                            {
                                new WidthDescription(33.33, true),
                                new WidthDescription(33.33, true),
                                new WidthDescription(33.33, true)
                            }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();

                            generator.Write(SharePointStrings.USE_LOCAL_SERVER_ONLY);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.ALL_USER_CODE_RUNS_ON_THE_SAME_MACHINE);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.REQUESTS_TO_RUN_USER_CODE_ARE_ROUTED);
                            generator.EndRow();

                            generator.SetStyle(StyleTypes.Table);
                            headerAdded = true;
                        }

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        // The first two cells both print UseLocalServerOnly and the third prints
                        // its negation, so a service with UseLocalServerOnly true shows True,
                        // True, False.
                        generator.InsertHyperlink(userCodeService.UseLocalServerOnly.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(userCodeService.UseLocalServerOnly.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink((!userCodeService.UseLocalServerOnly).ToString());
                        generator.EndRow();
                    }
                }

                if (headerAdded)
                {
                    generator.EndTable();
                }

                // This call comes after the table above is closed, so blocked solutions form a
                // separate table under their own h5 heading.
                GenerateBlockedSolutions(generator, userCodeService);
            }
        }

        #endregion
    }
}
