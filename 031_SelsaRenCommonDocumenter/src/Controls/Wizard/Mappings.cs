/*
 * Turns wizard step and tooltip enumeration values into what a wizard page needs: checkbox rows
 * bound to dotted property paths, a group caption, a header and description, the project part to
 * load, and the object type the step covers. Every method is a stateless static switch over its
 * argument, so the methods share no state and can be called in any order. Checkbox rows come from
 * GetCheckBoxItems through the private CreateItem overloads, which fill in a default TooltipItem
 * and color when they are left out. The mappings treat unknown input differently: some throw
 * ArgumentException, GetLoadPart falls back to PartForLoad.All, GetCheckBoxItems returns an empty
 * list and GetHeaderDescription returns empty strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using System.Drawing;
using SelsaRen.Common.Documenter.Classes;
using ObjectType = SelsaRen.Common.Documenter.Classes.ObjectType;

namespace SelsaRen.Common.Documenter.Controls.Wizard
{
    /// <summary>
    /// Represents set of mappings for enumerations used in wizard interface
    /// </summary>
    public static class Mappings
    {
        #region Public methods

        /// <summary>
        /// Creates ToolTip information by tooltip type
        /// </summary>
        /// <param name="item"> Tooltip type</param>
        /// <returns>Tooltip information</returns>
        public static SelsaRen.Common.Documenter.Classes.ToolTipInfo CreateToolTipInfo(TooltipItem item)
        {
            // Each supported value builds a new ToolTipInfo from one, two or three GuiStrings
            // resources, and nothing is cached between calls. Most cases pass a single text. The
            // diagram, package source and data model cases pass a header and a body. The result
            // set case is the only one that passes three texts. A value added to TooltipItem needs
            // a case here, or it reaches the exception at the bottom.
            switch (item)
            {
                // Rows built by the CreateItem overloads that take no TooltipItem carry TipNone.
                // If a caller looks up their tooltip here, it gets null instead of the exception
                // at the default, so callers must be ready for a null result.
                case TooltipItem.TipNone:
                    return null;
                // The summary information and system object tooltips are the two that
                // GetCheckBoxItems attaches to the rows of the DatabaseDetailsOptions step.
                case TooltipItem.TipSummaryInformation:
                    return new ToolTipInfo(GuiStrings.TooltipIncludeSummaryInformation);
                case TooltipItem.TipIncludeSystemObject:
                    return new ToolTipInfo(GuiStrings.TooltipIncludeSystemObjects);
                // TipIncludeDdl and TipSyntaxHighlight are the tooltips of the two rows on the
                // PerformanceDdlScriptOptions step, which bind to the PerformanceIntensive Ddl and
                // SyntaxHighlighting paths.
                case TooltipItem.TipIncludeDdl:
                    return new ToolTipInfo(GuiStrings.TooltipDDLInformationIncluded);
                case TooltipItem.TipSyntaxHighlight:
                    return new ToolTipInfo(GuiStrings.TooltipSyntaxWillBeHighlated);
                // In GetCheckBoxItems, TipIncludeColumnsNames belongs to the IncludeDictionary row
                // of TocOptions, which binds to the Glossary path. The tooltip name and the row
                // label do not match, so search by the enum value when tracing which text a row
                // shows.
                case TooltipItem.TipIncludeColumnsNames:
                    return new ToolTipInfo(GuiStrings.TooltipIncludeColumnNames);
                // The file group and owner schema tooltips go with the TocOptions rows bound to
                // GroupFilegroup and GroupOwner. The same paths appear without any tooltip on the
                // AdditionalGroupings step.
                case TooltipItem.TipIncludeFileGroup:
                    return new ToolTipInfo(GuiStrings.TooltipIncludeFileGroup);
                case TooltipItem.TipIncludeOwnerSchema:
                    return new ToolTipInfo(GuiStrings.TooltipIncludeOwnerSchema);
                // This is the only three-text case: a header, the body, and the slow-process
                // warning as the third argument. The result set rows that GetCheckBoxItems creates
                // pass TipDocumentation, not this value, so this case is reached only by a caller
                // that asks for TipIncludeResultSet directly.
                case TooltipItem.TipIncludeResultSet:
                    return new ToolTipInfo(GuiStrings.TooltipResultSet, GuiStrings.TooltipIncludeResultSet, GuiStrings.TooltipSlowProcess);
                // The schema-name tooltip is attached to the ShowDefaultOwner row of
                // DatabaseMiscellaneous. That row also uses the overload that sets the ControlText
                // color.
                case TooltipItem.TipUseDefaultSchemaQualification:
                    return new ToolTipInfo(GuiStrings.TooltipIncludeSchemaName);
                case TooltipItem.TipShowSectionWithNoMetadata:
                    return new ToolTipInfo(GuiStrings.TooltipShowSectionWithNoMetadata);
                // The empty-section and non-existing-node tooltips go with DatabaseMiscellaneous
                // rows whose paths sit directly under Project.Options rather than under DbOptions.
                case TooltipItem.TipShowNonExistingNodes:
                    return new ToolTipInfo(GuiStrings.TooltipShowNoExistingNodes);
                case TooltipItem.TipShowSrvNode:
                    return new ToolTipInfo(GuiStrings.TooltipShowSrvNode);
                // TipShowExtendedProperty is used by the single row of the ExtendedProperties
                // step, which binds the same DbOptions.ExtProperties path that the OptionalItems
                // step binds without a tooltip.
                case TooltipItem.TipShowExtendedProperty:
                    return new ToolTipInfo(GuiStrings.TooltipShowExtendedProperties);
                // TipStatistics is the tooltip of the single StatisticalDataAnalysis row on the
                // PerformanceTableOptions step.
                case TooltipItem.TipStatistics:
                    return new ToolTipInfo(GuiStrings.ToolTipStatistics);
                // TipIncludeObjects belongs to the PerformanceDatabaseOptions row.
                // DatabaseDetailsOptions binds the same IncludeSystemObjects path with
                // TipIncludeSystemObject, so one property is explained by two different tooltip
                // texts depending on the page.
                case TooltipItem.TipIncludeObjects:
                    return new ToolTipInfo(GuiStrings.ToolTipIncludeObjects);
                // The parse, graphical dependency and dependency tooltips in this group are used
                // by the three-row DependencyOptions step. The single-row steps near the end of
                // GetCheckBoxItems bind the same paths but use the ExplicitlyParse,
                // GraphicalDependencies and Dependency values further down instead.
                case TooltipItem.TipParseExplicit:
                    return new ToolTipInfo(GuiStrings.ToolTipParseExplicit);
                case TooltipItem.TipIncludeGraphicalDeps:
                    return new ToolTipInfo(GuiStrings.ToolTipGraphicalDeps);
                // TipDocumentation is the tooltip that GetCheckBoxItems gives both
                // IncludeResultSets rows, on PerformanceResultSet and on DatabaseMiscellaneous.
                case TooltipItem.TipDocumentation:
                    return new ToolTipInfo(GuiStrings.ToolTipDocumentation);
                case TooltipItem.TipIncludeDep:
                    return new ToolTipInfo(GuiStrings.ToolTipIncludeDep);
                // The bookmark and extra attribute values map to body-only texts, and no header
                // string is passed. TipIncludeBookmarks is shared by the two Bookmarks rows in
                // GetCheckBoxItems.
                case TooltipItem.TipIncludeBookmarks:
                    return new ToolTipInfo(GuiStrings.ToolTipIncludeBookBody);
                case TooltipItem.TipIncludeExtraAttr:
                    return new ToolTipInfo(GuiStrings.ToolTipIncludeAttrBody);
                case TooltipItem.TipIncludeWordToc:
                    return new ToolTipInfo(GuiStrings.ToolTipIncludeWordTocBody);
                // The two diagram tooltips pass a header and a body. They belong to the
                // ControlFlowDiagrams and DataFlowDiagrams rows of IntegrationServicesDetails.
                case TooltipItem.TipControlFlowDiagrams:
                    return new ToolTipInfo(GuiStrings.ToolTipControlFlowDiagramsHeader, GuiStrings.ToolTipControlFlowDiagramsBody);
                case TooltipItem.TipDataFlowDiagrams:
                    return new ToolTipInfo(GuiStrings.ToolTipDataFlowDiagramsHeader, GuiStrings.ToolTipDataFlowDiagramsBody);
                // These enum values have no Tip prefix but are handled like the others.
                // IncludePackageSource and DataModels each pass a header and a body and are used
                // by one row each in GetCheckBoxItems.
                case TooltipItem.IncludePackageSource:
                    return new ToolTipInfo(GuiStrings.IncludePackageSourceDtsxTipHeader, GuiStrings.IncludePackageSourceDtsxTip);
                case TooltipItem.DataModels:
                    return new ToolTipInfo(GuiStrings.DataModelDiagramsLabel, GuiStrings.DataModelTooltipBody);
                // The four cases from here to the default serve the single-row Dependencies,
                // ExplicitlyParse, GrDeps and DependencyUseShortName steps. Each maps to one
                // resource string.
                case TooltipItem.Dependency:
                    return new ToolTipInfo(GuiStrings.TooltipIncludeDepenedency);
                case TooltipItem.ExplicitlyParse:
                    return new ToolTipInfo(GuiStrings.TooltipExplicitlyParseAllObjects);
                case TooltipItem.GraphicalDependencies:
                    return new ToolTipInfo(GuiStrings.TooltipIncludeGraphics);
                case TooltipItem.DependencyUseShortName:
                    return new ToolTipInfo(GuiStrings.ToolTipUseShortNamesBody);
                // Any value without a case, including an integer cast to TooltipItem that names no
                // member, lands here. Formatting with InvariantCulture puts the enum name, or the
                // bare number for an undefined value, into the message the same way on every
                // locale.
                default:
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported Tooltip type {0}", item));
            }
        }

        /// <summary>
        /// Gets checkbox items by parent host step
        /// </summary>
        /// <param name="step">Host step</param>
        public static IEnumerable<CheckBoxItem> GetCheckBoxItems(WizardStep step)
        {
            // A new list is built on every call, so a caller may add or remove rows without
            // affecting later calls. The list is handed back typed only as
            // IEnumerable<CheckBoxItem>.
            List<CheckBoxItem> list = new List<CheckBoxItem>();

            // Each case appends one fixed array, and the array order is the order of the returned
            // rows. The switch has no default, so a step without a case, such as Output or
            // DataSource, skips every AddRange and yields an empty list rather than an exception.
            switch (step)
            {
                // All three rows bind under PerformanceIntensive. The same three paths return one
                // at a time on the ExplicitlyParse, GrDeps and Dependencies steps with different
                // labels and tooltips, so renaming a path means changing it in both places.
                case WizardStep.DependencyOptions:
                    list.AddRange(new[]
                                      {
                                          CreateItem(GuiStrings.ExplicitParseDatabase,
                                                     "Project.Options.DbOptions.PerformanceIntensive.ExplicitlyParse",
                                                     TooltipItem.TipParseExplicit),
                                          CreateItem(GuiStrings.IncludeGraphicalDependencies,
                                                     "Project.Options.DbOptions.PerformanceIntensive.GrDeps",
                                                     TooltipItem.TipIncludeGraphicalDeps),
                                          CreateItem(GuiStrings.IncludeDependencyForParentsAndChildren,
                                                     "Project.Options.DbOptions.PerformanceIntensive.Dependencies",
                                                     TooltipItem.TipIncludeDep)
                                      });
                    break;
                // The first row uses the tooltip-only overload, so it is drawn in Navy. The second
                // uses the tooltip-and-color overload with KnownColor.ControlText, which follows
                // the system theme. Its path is also bound, with another tooltip, on
                // PerformanceDatabaseOptions.
                case WizardStep.DatabaseDetailsOptions:
                    list.AddRange(new[]
                                      {
                                          CreateItem(GuiStrings.IncludeDatabaseSummaryInformation,
                                                     "Project.Options.DbOptions.DbDetails.DatabaseSummaryInfo",
                                                     TooltipItem.
                                                         TipSummaryInformation),
                                          CreateItem(GuiStrings.IncludeSystemObjects,
                                                     "Project.Options.DbOptions.PerformanceIntensive.IncludeSystemObjects",
                                                     TooltipItem.TipIncludeSystemObject,
                                                     Color.FromKnownColor(KnownColor.ControlText))
                                      });
                    break;
                // The single Columns row uses the two-argument overload, so it gets TipNone and
                // Navy. RelationshipOptions has no case in GetObjectType or GetLoadPart, so those
                // calls throw and return PartForLoad.All respectively for this step.
                case WizardStep.RelationshipOptions:
                    list.AddRange(new[]
                                      {
                                          CreateItem(GuiStrings.ColuMns,
                                                     "Project.Options.DbOptions.RelationshipOptions.Columns")
                                      });
                    break;
                // The braces around this case body only scope the statement and change nothing at
                // run time. The ColuMns label appears on several steps; the rows differ only in
                // the path segment that names the object kind, here IndexOptions.
                case WizardStep.IndexOptions:
                    {
                        // Both index rows have no tooltip. GetLoadPart has no IndexOptions case
                        // and returns PartForLoad.All, while GetObjectType maps this step to
                        // ObjectType.Index.
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.IndexOptions.Properties"),
                                              CreateItem(GuiStrings.ColuMns,
                                                         "Project.Options.DbOptions.IndexOptions.Columns")
                                          });
                    }
                    break;
                // The four trigger rows run in alphabetical order of their last path segment, from
                // ExtendedProperties to Type. GetLoadPart maps the step to PartForLoad.Trigger.
                case WizardStep.TriggerOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.TriggerOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.OpTionsSection,
                                                         "Project.Options.DbOptions.TriggerOptions.OptionsSection"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.TriggerOptions.Properties"),
                                              CreateItem(GuiStrings.TypeY,
                                                         "Project.Options.DbOptions.TriggerOptions.Type")
                                          });
                    }
                    break;
                // TableOptions is the largest list, with seventeen rows in alphabetical order of
                // their last path segment, from Checks to Triggers. Its Columns row uses the
                // ColumnsS label, while the view, rule, default and data type steps use ColuMns.
                case WizardStep.TableOptions:
                    {
                        // None of the table rows has a tooltip or a custom color. Each one is
                        // drawn in Navy and binds a TableOptions path that is passed unchanged to
                        // CheckBoxItem; nothing here checks that the path resolves.
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ChecKs,
                                                         "Project.Options.DbOptions.TableOptions.Checks"),
                                              CreateItem(GuiStrings.CoLlations,
                                                         "Project.Options.DbOptions.TableOptions.Collations"),
                                              CreateItem(GuiStrings.ColumnsS,
                                                         "Project.Options.DbOptions.TableOptions.Columns"),
                                              CreateItem(GuiStrings.CreationOptiOns,
                                                         "Project.Options.DbOptions.TableOptions.CreationOptions"),
                                              CreateItem(GuiStrings.ExplicitIndexes,
                                                         "Project.Options.DbOptions.TableOptions.ExplicitIndexes"),
                                              CreateItem(GuiStrings.ExplicitRelationships,
                                                         "Project.Options.DbOptions.TableOptions.ExplicitRelationships"),
                                              CreateItem(GuiStrings.ExplicitStatistics,
                                                         "Project.Options.DbOptions.TableOptions.ExplicitStatistics"),
                                              CreateItem(GuiStrings.ExplicitTriggers,
                                                         "Project.Options.DbOptions.TableOptions.ExplicitTriggers"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.TableOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.IdentityY,
                                                         "Project.Options.DbOptions.TableOptions.Identity"),
                                              CreateItem(GuiStrings.IndexesX,
                                                         "Project.Options.DbOptions.TableOptions.Indexes"),
                                              CreateItem(GuiStrings.OpTionsSection,
                                                         "Project.Options.DbOptions.TableOptions.OptionsSection"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.TableOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.TableOptions.Properties"),
                                              CreateItem(GuiStrings.RelaTionships,
                                                         "Project.Options.DbOptions.TableOptions.Relationships"),
                                              CreateItem(GuiStrings.StatIstics,
                                                         "Project.Options.DbOptions.TableOptions.Statistics"),
                                              CreateItem(GuiStrings.TriggersG,
                                                         "Project.Options.DbOptions.TableOptions.Triggers")
                                          });
                    }
                    break;
                // The eleven view rows are the table rows minus Checks, Collations,
                // CreationOptions, ExplicitRelationships, Identity and Relationships, bound under
                // ViewOptions instead of TableOptions.
                case WizardStep.ViewOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ColuMns,
                                                         "Project.Options.DbOptions.ViewOptions.Columns"),
                                              CreateItem(GuiStrings.ExplicitIndexes,
                                                         "Project.Options.DbOptions.ViewOptions.ExplicitIndexes"),
                                              CreateItem(GuiStrings.ExplicitStatistics,
                                                         "Project.Options.DbOptions.ViewOptions.ExplicitStatistics"),
                                              CreateItem(GuiStrings.ExplicitTriggers,
                                                         "Project.Options.DbOptions.ViewOptions.ExplicitTriggers"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.ViewOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.IndexesX,
                                                         "Project.Options.DbOptions.ViewOptions.Indexes"),
                                              CreateItem(GuiStrings.OpTionsSection,
                                                         "Project.Options.DbOptions.ViewOptions.OptionsSection"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.ViewOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.ViewOptions.Properties"),
                                              CreateItem(GuiStrings.StatIstics,
                                                         "Project.Options.DbOptions.ViewOptions.Statistics"),
                                              CreateItem(GuiStrings.TriggersG,
                                                         "Project.Options.DbOptions.ViewOptions.Triggers")
                                          });
                    }
                    break;
                // DBPermissiOns and PerMissions are separate rows bound to separate DBPermissions
                // and Permissions paths. The ObjectsJ label also appears on SchemaOptions with
                // that step's own Objects path.
                case WizardStep.UserOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.DBPermissiOns,
                                                         "Project.Options.DbOptions.UserOptions.DBPermissions"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.UserOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.ObjectsJ,
                                                         "Project.Options.DbOptions.UserOptions.Objects"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.UserOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.UserOptions.Properties"),
                                              CreateItem(GuiStrings.RoLes,
                                                         "Project.Options.DbOptions.UserOptions.Roles")
                                          });
                    }
                    break;
                // The role rows follow the user pattern with a Users row in place of Objects and
                // Roles. DBPermissions and Permissions again bind to two distinct paths.
                case WizardStep.RoleOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.DBPermissiOns,
                                                         "Project.Options.DbOptions.RoleOptions.DBPermissions"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.RoleOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.RoleOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.RoleOptions.Properties"),
                                              CreateItem(GuiStrings.UsErs,
                                                         "Project.Options.DbOptions.RoleOptions.Users")
                                          });
                    }
                    break;
                // Rule, Default and DataType options share the same three-row shape, with Columns,
                // ExtendedProperties and Properties. Only the object segment of the path changes
                // between them.
                case WizardStep.RuleOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ColuMns,
                                                         "Project.Options.DbOptions.RuleOptions.Columns"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.RuleOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.RuleOptions.Properties")
                                          });
                    }
                    break;
                // Here the DBPermissiOns label is paired with the ProcedureOptions.Permissions
                // path, and there is no separate PerMissions row. Changing the label or the path
                // changes what this row controls.
                case WizardStep.ProcedureOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.DBPermissiOns,
                                                         "Project.Options.DbOptions.ProcedureOptions.Permissions"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.ProcedureOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.OpTionsSection,
                                                         "Project.Options.DbOptions.ProcedureOptions.OptionsSection"),
                                              CreateItem(GuiStrings.ParaMeters,
                                                         "Project.Options.DbOptions.ProcedureOptions.Parameters"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.ProcedureOptions.Properties")
                                          });
                    }
                    break;
                // The function rows repeat the five procedure rows under FunctionOptions and add
                // one RecorDset row bound to the Recordset path.
                case WizardStep.FunctionOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.DBPermissiOns,
                                                         "Project.Options.DbOptions.FunctionOptions.Permissions"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.FunctionOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.OpTionsSection,
                                                         "Project.Options.DbOptions.FunctionOptions.OptionsSection"),
                                              CreateItem(GuiStrings.ParaMeters,
                                                         "Project.Options.DbOptions.FunctionOptions.Parameters"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.FunctionOptions.Properties"),
                                              CreateItem(GuiStrings.RecorDset,
                                                         "Project.Options.DbOptions.FunctionOptions.Recordset")
                                          });
                    }
                    break;
                case WizardStep.DefaultOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ColuMns,
                                                         "Project.Options.DbOptions.DefaultOptions.Columns"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.DefaultOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.DefaultOptions.Properties")
                                          });
                    }
                    break;
                // The path segment is spelled DatatypeOptions, not the enum name DataTypeOptions.
                // Path strings are written out by hand rather than derived from step names, so
                // each one has to be copied exactly as it stands.
                case WizardStep.DataTypeOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ColuMns,
                                                         "Project.Options.DbOptions.DatatypeOptions.Columns"),
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.DatatypeOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.DatatypeOptions.Properties")
                                          });
                    }
                    break;
                // ExtendedProperties, Permissions and Properties form the three-row set shared by
                // the assembly, sequence, search property list, synonym, full-text, XML schema
                // collection, Service Broker, key and certificate steps. Only the object segment
                // of the path changes.
                case WizardStep.AssemblyOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.AssemblyOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.AssemblyOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.AssemblyOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.SequenceOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.SequenceOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.SequenceOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.SequenceOptions.Properties")
                                          });
                    }
                    break;
                // The path segment is SearchPropertyOptions, shorter than the step name
                // SearchPropertyListOptions. GetObjectType maps this step to
                // ObjectType.SearchPropertyList.
                case WizardStep.SearchPropertyListOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.SearchPropertyOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.SearchPropertyOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.SearchPropertyOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.SynonymOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.SynonymOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.SynonymOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.SynonymOptions.Properties")
                                          });
                    }
                    break;
                // Partition function options have only two rows, with no Permissions row, a shape
                // shared by PartitionSchemaOptions and EventNotificationOptions.
                case WizardStep.PartitionFunctionOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.PartitionFunctionOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.PartitionFunctionOptions.Properties")
                                          });
                    }
                    break;
                // The step is called PartitionSchemaOptions, but the paths use
                // PartitionSchemeOptions. GetGroupName and GetHeaderDescription likewise say
                // Scheme.
                case WizardStep.PartitionSchemaOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.PartitionSchemeOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.PartitionSchemeOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.FullTextCatalogOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.FullTextCatalogOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.FullTextCatalogOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.FullTextCatalogOptions.Properties")
                                          });
                    }
                    break;
                // The path segment is FullTextStoplistOptions, with a lowercase l, unlike the enum
                // member FullTextStopListOptions.
                case WizardStep.FullTextStopListOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.FullTextStoplistOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.FullTextStoplistOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.FullTextStoplistOptions.Properties")
                                          });
                    }
                    break;
                // Schema options add an ObjectsJ row bound to SchemaOptions.Objects, giving four
                // rows instead of the usual three.
                case WizardStep.SchemaOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.SchemaOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.ObjectsJ,
                                                         "Project.Options.DbOptions.SchemaOptions.Objects"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.SchemaOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.SchemaOptions.Properties")
                                          });
                    }
                    break;
                // The XML schema collection paths use the uppercase segment
                // XMLSchemaCollectionOptions, while the enum member is XmlSchemaCollectionOptions.
                case WizardStep.XmlSchemaCollectionOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.XMLSchemaCollectionOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.XMLSchemaCollectionOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.XMLSchemaCollectionOptions.Properties")
                                          });
                    }
                    break;
                // DDL trigger rows replace Permissions with OptionsSection, matching the extended
                // properties, options section and properties rows used elsewhere for triggers. The
                // path segment is DDLTriggerOptions.
                case WizardStep.DdlTriggerOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.DDLTriggerOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.OpTionsSection,
                                                         "Project.Options.DbOptions.DDLTriggerOptions.OptionsSection"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.DDLTriggerOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.MessageTypeOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.MessageTypeOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.MessageTypeOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.MessageTypeOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.ContractOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.ContractOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.ContractOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.ContractOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.QueueOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.QueueOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.QueueOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.QueueOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.ServiceOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.ServiceOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.ServiceOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.ServiceOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.RouteOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.RouteOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.RouteOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.RouteOptions.Properties")
                                          });
                    }
                    break;
                // Event notification options have only the extended properties and properties
                // rows.
                case WizardStep.EventNotificationOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.EventNotificationOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.EventNotificationOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.RemoteServiceBindingOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.RemoteServiceBindingOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.RemoteServiceBindingOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.RemoteServiceBindingOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.AsymmetricKeyOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.AsymmetricKeyOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.AsymmetricKeyOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.AsymmetricKeyOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.SymmetricKeyOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.SymmetricKeyOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.SymmetricKeyOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.SymmetricKeyOptions.Properties")
                                          });
                    }
                    break;
                case WizardStep.CertificateOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.CertificateOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.PerMissions,
                                                         "Project.Options.DbOptions.CertificateOptions.Permissions"),
                                              CreateItem(GuiStrings.Properties,
                                                         "Project.Options.DbOptions.CertificateOptions.Properties")
                                          });
                    }
                    break;
                // These grouping rows have no tooltips. TocOptions binds the GroupOwner and
                // GroupFilegroup paths again with tooltips, so the same settings appear on both
                // steps.
                case WizardStep.AdditionalGroupings:
                    {
                        // The three grouping paths here sit at the DbOptions level.
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.GroupOwner,
                                                         "Project.Options.DbOptions.GroupOwner"),
                                              CreateItem(GuiStrings.GroupFilegroup,
                                                         "Project.Options.DbOptions.GroupFilegroup"),
                                              CreateItem(GuiStrings.GroupPartitionScheme,
                                                         "Project.Options.DbOptions.GroupPartitionScheme")
                                          });
                    }
                    break;
                // The ExtProperties row binds the same path as the single row of the
                // ExtendedProperties step, which has a tooltip there but not here.
                case WizardStep.OptionalItems:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExtProperties,
                                                         "Project.Options.DbOptions.ExtProperties"),
                                              CreateItem(GuiStrings.ResultSet,
                                                         "Project.Options.DbOptions..ResultSet"),
                                              CreateItem(GuiStrings.Glossary,
                                                         "Project.Options.DbOptions..Glossary"),
                                              CreateItem(GuiStrings.ShowDefaultOwnerCheckbox,
                                                         "Project.Options.DbOptions..ShowDefaultOwner"),
                                              CreateItem(GuiStrings.DDL,
                                                         "Project.Options.DbOptions.DDL")
                                          });
                    }
                    break;
                // The one StatisticalDataAnalysis row lives under PerformanceIntensive.
                // GetGroupName gives this step the same "Table options" caption as TableOptions,
                // so the caption alone does not tell the two apart.
                case WizardStep.PerformanceTableOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.StatisticalDataAnalysisA,
                                                         "Project.Options.DbOptions.PerformanceIntensive.StatisticalDataAnalysis",
                                                         TooltipItem.TipStatistics)
                                          });
                    }
                    break;
                // This row has the same label and path as the second DatabaseDetailsOptions row
                // but a different tooltip, TipIncludeObjects. It uses the default Navy color
                // instead of ControlText.
                case WizardStep.PerformanceDatabaseOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.IncludeSystemObjects,
                                                         "Project.Options.DbOptions.PerformanceIntensive.IncludeSystemObjects",
                                                         TooltipItem.
                                                             TipIncludeObjects)
                                          });
                    }
                    break;
                // Both DDL script rows carry tooltips and bind the PerformanceIntensive Ddl and
                // SyntaxHighlighting paths.
                case WizardStep.PerformanceDdlScriptOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.DDLL,
                                                         "Project.Options.DbOptions.PerformanceIntensive.Ddl",
                                                         TooltipItem.
                                                             TipIncludeDdl),
                                              CreateItem(GuiStrings.HighlightTransactSQLKeywords,
                                                         "Project.Options.DbOptions.PerformanceIntensive.SyntaxHighlighting",
                                                         TooltipItem.
                                                             TipSyntaxHighlight)
                                          });
                    }
                    break;
                // These two rows, ResultSet with TipDocumentation and Bookmarks with
                // TipIncludeBookmarks, are repeated exactly inside the DatabaseMiscellaneous list.
                case WizardStep.PerformanceResultSet:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.IncludeResultSets,
                                                         "Project.Options.DbOptions.PerformanceIntensive.ResultSet",
                                                         TooltipItem.
                                                             TipDocumentation),
                                              CreateItem(GuiStrings.IncludeBookmarks,
                                                         "Project.Options.DbOptions.PerformanceIntensive.Bookmarks",
                                                         TooltipItem.
                                                             TipIncludeBookmarks)
                                          });
                    }
                    break;
                // ServerDetails is the only shown step whose rows bind under SvrOptions.
                // GetLoadPart maps it to PartForLoad.ServerOptions.
                case WizardStep.ServerDetails:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ServerPropertiesE,
                                                         "Project.Options.SvrOptions.Properties")
                                          });
                    }
                    break;
                // All four ToC rows carry tooltips. The Glossary, GroupFilegroup and GroupOwner
                // paths are also bound on other steps, while ShowWordToc appears only here.
                case WizardStep.TocOptions:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.IncludeDictionary,
                                                         "Project.Options.DbOptions.Glossary",
                                                         TooltipItem.
                                                             TipIncludeColumnsNames),
                                              CreateItem(GuiStrings.ObjectsbyFilegroupSection,
                                                         "Project.Options.DbOptions.GroupFilegroup",
                                                         TooltipItem.
                                                             TipIncludeFileGroup),
                                              CreateItem(GuiStrings.ObjectsbyOwnerSection,
                                                         "Project.Options.DbOptions.GroupOwner",
                                                         TooltipItem.
                                                             TipIncludeOwnerSchema),
                                              CreateItem(GuiStrings.IncludeWordToc,
                                                         "Project.Options.DbOptions.ShowWordToc",
                                                         TooltipItem.
                                                             TipIncludeWordToc)
                                          });
                    }
                    break;
                // The seven rows mix levels: ShowDefaultOwner under DbOptions.OptionalItems, three
                // paths directly under Project.Options, and three under PerformanceIntensive. Only
                // the first row uses the ControlText color.
                case WizardStep.DatabaseMiscellaneous:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ShowDefaultOwner,
                                                         "Project.Options.DbOptions.OptionalItems.ShowDefaultOwner",
                                                         TooltipItem.
                                                             TipUseDefaultSchemaQualification,
                                                         Color.FromKnownColor(KnownColor.
                                                                                  ControlText)),
                                              CreateItem(GuiStrings.NoRelevantMetaData,
                                                         "Project.Options.ShowEmptySections",
                                                         TooltipItem.TipShowSectionWithNoMetadata),
                                              CreateItem(GuiStrings.
                                                             ShoWNodesForObjectTypesThatDonTExistInDocumentedDatabase,
                                                         "Project.Options.ShowEmptyNodes",
                                                         TooltipItem.TipShowNonExistingNodes),
                                              CreateItem(GuiStrings.ShowSrvNode,
                                                         "Project.Options.ShowSrvNode",
                                                         TooltipItem.TipShowSrvNode),
                                              CreateItem(GuiStrings.IncludeResultSets,
                                                         "Project.Options.DbOptions.PerformanceIntensive.ResultSet",
                                                         TooltipItem.
                                                             TipDocumentation),
                                              CreateItem(GuiStrings.IncludeBookmarks,
                                                         "Project.Options.DbOptions.PerformanceIntensive.Bookmarks",
                                                         TooltipItem.
                                                             TipIncludeBookmarks),
                                              CreateItem(GuiStrings.ExtraAttributes,
                                                         "Project.Options.DbOptions.PerformanceIntensive.ExtraAttributes",
                                                         TooltipItem.
                                                             TipIncludeExtraAttr)
                                          });
                    }
                    break;
                // The single extended properties row carries TipShowExtendedProperty and binds the
                // DbOptions.ExtProperties path.
                case WizardStep.ExtendedProperties:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.IncludeExtendedProperties,
                                                         "Project.Options.DbOptions.ExtProperties",
                                                         TooltipItem.
                                                             TipShowExtendedProperty)
                                          });
                    }
                    break;
                // The four object type rows bind to *DbType paths directly under Project.Options
                // and have no tooltips. GetGroupName has no case for this step and throws.
                case WizardStep.DatabaseObjectTypes:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.DataTypes,
                                                         "Project.Options.DatatypeDbType"),
                                              CreateItem(GuiStrings.DefaultsD,
                                                         "Project.Options.DefaultDbType"),
                                              CreateItem(GuiStrings.FulltextCatalogsU,
                                                         "Project.Options.FullTextCatalogDbType"),
                                              CreateItem(GuiStrings.FunctionsF,
                                                         "Project.Options.FunctionDbType")
                                          });
                    }
                    break;
                // The fourteen SSIS rows bind under SsisOptions. Only the two diagram rows and the
                // package source row have tooltips, and the package source row is the only one
                // drawn in ControlText.
                case WizardStep.IntegrationServicesDetails:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ConfigurationSettings,
                                                         "Project.Options.SsisOptions.ConfigurationSettings"),
                                              CreateItem(GuiStrings.ConnectionManagers,
                                                         "Project.Options.SsisOptions.ConnectionManagers"),
                                              CreateItem(GuiStrings.ControlFlowDiagrams,
                                                         "Project.Options.SsisOptions.ControlFlowDiagrams",
                                                         TooltipItem.
                                                             TipControlFlowDiagrams),
                                              CreateItem(GuiStrings.EventHandlers,
                                                         "Project.Options.SsisOptions.EventHandlers"),
                                              CreateItem(GuiStrings.ExecUtables,
                                                         "Project.Options.SsisOptions.Executables"),
                                              CreateItem(GuiStrings.DataFlowDiagrams,
                                                         "Project.Options.SsisOptions.DataFlowDiagrams",
                                                         TooltipItem.
                                                             TipDataFlowDiagrams),
                                              CreateItem(GuiStrings.ExtendedProperties,
                                                         "Project.Options.SsisOptions.ExtendedProperties"),
                                              CreateItem(GuiStrings.IncludePackageSourceDtsx,
                                                         "Project.Options.SsisOptions.IncludePackageSource",
                                                         TooltipItem.IncludePackageSource, Color.
                                                                                               FromKnownColor(KnownColor.ControlText)),
                                              CreateItem(GuiStrings.LOgProviders,
                                                         "Project.Options.SsisOptions.LogProviders"),
                                              CreateItem(GuiStrings.LogEntryInformation,
                                                         "Project.Options.SsisOptions.LogEntryInformation"),
                                              CreateItem(GuiStrings.PrecedenceConstraints,
                                                         "Project.Options.SsisOptions.PrecedenceConstraints"),
                                              CreateItem(GuiStrings.ProjectParametars,
                                                         "Project.Options.SsisOptions.ProjectParameters"),
                                              CreateItem(GuiStrings.PackageDetailsSystemVariables,
                                                         "Project.Options.SsisOptions.SystemVariables"),
                                              CreateItem(GuiStrings.VariabLes,
                                                         "Project.Options.SsisOptions.Variables")
                                          });
                    }
                    break;
                // The multidimensional Roles row binds MultidimensionalRoles, while the tabular
                // step's Roles row, with the same RoLes label, binds SsasOptions.Roles. They are
                // separate settings despite the shared caption.
                case WizardStep.AnalysisEngineMultidimensionalDetails:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.DataSources,
                                                         "Project.Options.SsasOptions.DataSources"),
                                              CreateItem(GuiStrings.DataSourceViews,
                                                         "Project.Options.SsasOptions.DataSourceViews"),
                                              CreateItem(GuiStrings.Cubes,
                                                         "Project.Options.SsasOptions.Cubes"),
                                              CreateItem(GuiStrings.Dimensions,
                                                         "Project.Options.SsasOptions.Dimensions"),
                                              CreateItem(GuiStrings.MiningStructures,
                                                         "Project.Options.SsasOptions.MiningStructures"),
                                              CreateItem(GuiStrings.RoLes,
                                                         "Project.Options.SsasOptions.MultidimensionalRoles")
                                          });
                    }
                    break;
                // Tabular rows bind under SsasOptions like the multidimensional ones, and
                // GetLoadPart maps both steps to PartForLoad.SSAS. GetGroupName has no case for
                // this step and throws.
                case WizardStep.AnalysisEngineTabularDetails:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.Connections,
                                                         "Project.Options.SsasOptions.Connections"),
                                              CreateItem(GuiStrings.Tables,
                                                         "Project.Options.SsasOptions.Tables"),
                                              CreateItem(GuiStrings.Perspectives,
                                                         "Project.Options.SsasOptions.Perspectives"),
                                              CreateItem(GuiStrings.RoLes,
                                                         "Project.Options.SsasOptions.Roles")
                                          });
                    }
                    break;
                // The path segments are written exactly as shown, for example EmbededImages and
                // Parametars. A row binds only if its string matches the property it is meant to
                // reach.
                case WizardStep.ReportingEngineReportDetails:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.DataSourcesSsrs,
                                                         "Project.Options.SsrsOptions.DataSources"),
                                              CreateItem(GuiStrings.Datasets,
                                                         "Project.Options.SsrsOptions.Datasets"),
                                              CreateItem(GuiStrings.EmbededImages,
                                                         "Project.Options.SsrsOptions.EmbededImages"),
                                              CreateItem(GuiStrings.PageBody,
                                                         "Project.Options.SsrsOptions.PageBody"),
                                              CreateItem(GuiStrings.PageFooter,
                                                         "Project.Options.SsrsOptions.PageFooter"),
                                              CreateItem(GuiStrings.PageHeader,
                                                         "Project.Options.SsrsOptions.PageHeader"),
                                              CreateItem(GuiStrings.Parametars,
                                                         "Project.Options.SsrsOptions.Parametars")
                                          });
                    }
                    break;
                // Both reporting steps map to PartForLoad.SSRS in GetLoadPart, and neither has a
                // case in GetGroupName.
                case WizardStep.ReportingEngineSharedItemsDetails:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.SharedDataSources,
                                                         "Project.Options.SsrsOptions.SharedDataSources"),
                                              CreateItem(GuiStrings.SharedDatasets,
                                                         "Project.Options.SsrsOptions.SharedDatasets")
                                          });
                    }
                    break;
                // The single data model row uses the TooltipItem.DataModels value, whose tooltip
                // has a header and a body.
                case WizardStep.DataModels:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.IncludeDataModelDiagrams,
                                                         "Project.Options.DbOptions.DataModels",
                                                         TooltipItem.DataModels)
                                          });
                    }
                    break;
                // The path matches the third DependencyOptions row, but the row uses the
                // Dependency label and the TooltipItem.Dependency value.
                case WizardStep.Dependencies:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.Dependency,
                                                         "Project.Options.DbOptions.PerformanceIntensive.Dependencies",
                                                         TooltipItem.Dependency)
                                          });
                    }
                    break;
                // This row shares the ExplicitlyParse path with the first DependencyOptions row
                // and uses TooltipItem.ExplicitlyParse for its text.
                case WizardStep.ExplicitlyParse:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.ExplicitlyParse,
                                                         "Project.Options.DbOptions.PerformanceIntensive.ExplicitlyParse",
                                                         TooltipItem.ExplicitlyParse)
                                          });
                    }
                    break;
                // This row shares the GrDeps path with the second DependencyOptions row and uses
                // the GraphicalDependencies tooltip.
                case WizardStep.GrDeps:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.GraphicalDependencies,
                                                         "Project.Options.DbOptions.PerformanceIntensive.GrDeps",
                                                         TooltipItem.GraphicalDependencies)
                                          });
                    }
                    break;
                // DependencyUseShortName binds directly under DbOptions, not under
                // PerformanceIntensive like the other dependency rows.
                case WizardStep.DependencyUseShortName:
                    {
                        list.AddRange(new[]
                                          {
                                              CreateItem(GuiStrings.UseShortNames,
                                                         "Project.Options.DbOptions.DependencyUseShortName",
                                                         TooltipItem.DependencyUseShortName)
                                          });
                    }
                    break;

            }

            // The list holds the rows of the matched case only, or nothing when the step had no
            // case.
            return list;
        }

        /// <summary>
        /// Returns group name by parent host step
        /// </summary>
        /// <param name="wizardStep"> Host Wizardstep</param>
        /// <returns>Group name</returns>
        public static string GetGroupName(WizardStep wizardStep)
        {
            // Captions are English string literals, not GuiStrings resources, so they are not
            // localized the way checkbox labels and tooltips are. Several steps share a caption,
            // and any step without a case throws instead of returning a fallback.
            switch (wizardStep)
            {
                // The first three captions name wizard steps that have no checkbox rows in
                // GetCheckBoxItems, so a caption can exist for a step whose checkbox list is
                // empty.
                case WizardStep.Output:
                    return "Output Format";
                case WizardStep.ObjectTypes:
                    return "Object Types";
                case WizardStep.DataSource:
                    return "Data Source";
                case WizardStep.DependencyOptions:
                    return "Dependency options";
                // DatabaseDetailsOptions and DatabaseOptions both return "Database details".
                case WizardStep.DatabaseDetailsOptions:
                    return "Database details";
                case WizardStep.RelationshipOptions:
                    return "Relationship options";
                case WizardStep.IndexOptions:
                    return "Index options";
                case WizardStep.TriggerOptions:
                    return "Trigger options";
                // PerformanceTableOptions further down returns the same "Table options" text as
                // this case.
                case WizardStep.TableOptions:
                    return "Table options";
                case WizardStep.ViewOptions:
                    return "View options";
                case WizardStep.UserOptions:
                    return "User options";
                case WizardStep.RoleOptions:
                    return "Role options";
                case WizardStep.RuleOptions:
                    return "Rule options";
                case WizardStep.ProcedureOptions:
                    return "Procedure options";
                case WizardStep.FunctionOptions:
                    return "Function options";
                case WizardStep.DefaultOptions:
                    return "Default options";
                case WizardStep.DataTypeOptions:
                    return "DataType options";
                case WizardStep.AssemblyOptions:
                    return "Assembly options";
                case WizardStep.SequenceOptions:
                    return "Sequence options";
                case WizardStep.SearchPropertyListOptions:
                    return "Search property list options";
                case WizardStep.SynonymOptions:
                    return "Synonym options";
                case WizardStep.PartitionFunctionOptions:
                    return "Partition Function options";
                case WizardStep.PartitionSchemaOptions:
                    return "Partition Scheme options";
                case WizardStep.FullTextCatalogOptions:
                    return "Fulltext Catalog options";
                case WizardStep.FullTextStopListOptions:
                    return "Fulltext Stoplist options";
                case WizardStep.SchemaOptions:
                    return "Schema options";
                case WizardStep.XmlSchemaCollectionOptions:
                    return "XML Schema Collection options";
                case WizardStep.DdlTriggerOptions:
                    return "DDL Trigger options";
                case WizardStep.MessageTypeOptions:
                    return "Message Type options";
                case WizardStep.ContractOptions:
                    return "Contract options";
                case WizardStep.QueueOptions:
                    return "Queue options";
                case WizardStep.ServiceOptions:
                    return "Service options";
                case WizardStep.RouteOptions:
                    return "Route options";
                case WizardStep.EventNotificationOptions:
                    return "Event Notification options";
                case WizardStep.RemoteServiceBindingOptions:
                    return "Remote Service Binding options";
                case WizardStep.AsymmetricKeyOptions:
                    return "Asymmetric Key options";
                case WizardStep.SymmetricKeyOptions:
                    return "Symmetric Key options";
                case WizardStep.CertificateOptions:
                    return "Certificate options";
                case WizardStep.AdditionalGroupings:
                    return "Additional Groupings";
                case WizardStep.OptionalItems:
                    return "Optional items";
                // The performance steps get short captions ("Table options", "Database options",
                // "DDL options", "Miscellaneous") that repeat or resemble captions of other steps.
                case WizardStep.PerformanceTableOptions:
                    return "Table options";
                case WizardStep.PerformanceDatabaseOptions:
                    return "Database options";
                case WizardStep.PerformanceDdlScriptOptions:
                    return "DDL options";
                // PerformanceResultSet and DatabaseMiscellaneous both read "Miscellaneous", and
                // their checkbox lists share the ResultSet and Bookmarks rows.
                case WizardStep.PerformanceResultSet:
                    return "Miscellaneous";
                case WizardStep.ServerDetails:
                    return "Server details";
                case WizardStep.DatabaseOptions:
                    return "Database details";
                case WizardStep.TocOptions:
                    return "ToC options";
                case WizardStep.DatabaseMiscellaneous:
                    return "Miscellaneous";
                case WizardStep.ExtendedProperties:
                    return "Extended properties";
                case WizardStep.IntegrationServicesDetails:
                    return "Package details";
                case WizardStep.AnalysisEngineMultidimensionalDetails:
                    return "Analysis engine multidimensional details";
                case WizardStep.SqlAgent:
                    return "Sql agent";
                case WizardStep.Databases:
                    return "Databases";
                case WizardStep.DatabaseMail:
                    return "Database mail";
                // Each plain server step and its SqlServerEngine counterpart share one caption, as
                // here for server roles and below for backup devices and credentials, while
                // GetObjectType keeps them apart.
                case WizardStep.ServerRoles:
                    return "Server roles";
                case WizardStep.SqlServerEngineServerRoles:
                    return "Server roles";
                case WizardStep.AvailabilityGroups:
                    return "Availability groups";
                case WizardStep.SystemDataTypes:
                    return "System data types";
                case WizardStep.SystemMessages:
                    return "System messages";
                case WizardStep.UserDefinedMessages:
                    return "User defined messages";
                case WizardStep.ServiceMasterKey:
                    return "Service master key";
                case WizardStep.EndPoints:
                    return "End points";
                case WizardStep.Collations:
                    return "Collations";
                case WizardStep.Audits:
                    return "Audits";
                case WizardStep.ServerAuditSpecifications:
                    return "Server audit specifications";
                case WizardStep.BackupDevices:
                    return "Backup devices";
                case WizardStep.SqlServerEngineBackupDevices:
                    return "Backup devices";
                case WizardStep.Credentials:
                    return "Credentials";
                case WizardStep.SqlServerEngineCredentials:
                    return "Credentials";
                case WizardStep.CryptographicProviders:
                    return "Cryptographic providers";
                case WizardStep.Languages:
                    return "Languages";
                case WizardStep.FullTextService:
                    return "Full text service";
                case WizardStep.SqlServerEngineLinkedServers:
                    return "Full text service";
                case WizardStep.LinkedServers:
                    return "Linked servers";
                case WizardStep.ServerTriggers:
                    return "Server triggers";
                case WizardStep.SqlServerEngineLogins:
                    return "Logins";
                case WizardStep.AvailabilityReplica:
                    return "Availability replica";
                case WizardStep.DatabaseReplicaState:
                    return "Database replica state";
                case WizardStep.Account:
                    return "Account";
                case WizardStep.AvailabilityDatabase:
                    return "Availability database";
                case WizardStep.GroupListener:
                    return "Group listener";
                case WizardStep.ListenerIpAdress:
                    return "Listener ip adress";
                case WizardStep.ConfigurationValue:
                    return "Configuration value";
                case WizardStep.AlertCategory:
                    return "Alert category";
                case WizardStep.ServerAlert:
                    return "Server alert";
                case WizardStep.AletSystem:
                    return "Alet system";
                case WizardStep.JobCategory:
                    return "Job category";
                case WizardStep.ServerJob:
                    return "Server job";
                case WizardStep.OperatorCategory:
                    return "Operator category";
                case WizardStep.ServerOperator:
                    return "Server operator";
                case WizardStep.ProxyAccount:
                    return "Proxy account";
                case WizardStep.Schedule:
                    return "Schedule";
                case WizardStep.TargetServerGroup:
                    return "Target server group";
                case WizardStep.TargetServer:
                    return "Target server";
                // Unlike the other throwing mappings, this message does not include the step
                // value. Steps that do have checkbox rows but no case here, such as
                // AnalysisEngineTabularDetails, the reporting steps, DataModels,
                // DatabaseObjectTypes and the four single-row dependency steps, arrive at this
                // throw.
                default:
                    throw new ArgumentException("Given WizardStep enumeration is not supported.");
            }
        }

        /// <summary>
        /// Get load part by host step
        /// </summary>
        /// <param name="id"> Host step</param>
        /// <returns>Load part</returns>
        public static PartForLoad GetLoadPart(WizardStep id)
        {
            // Any step without a case returns PartForLoad.All instead of throwing, so
            // IndexOptions, RelationshipOptions, TocOptions and every filter step except
            // SearchPropertyListFilter resolve to All.
            switch (id)
            {
                case WizardStep.Output:
                    return PartForLoad.Options;
                case WizardStep.Formatting:
                    return PartForLoad.Style;
                case WizardStep.CustomText:
                    return PartForLoad.CustomText;
                case WizardStep.Naming:
                    return PartForLoad.OutputNaming;
                case WizardStep.Copyright:
                    return PartForLoad.Copyright;
                case WizardStep.HxsAttributes:
                    return PartForLoad.OutputHxS;
                case WizardStep.ServerObjectFilter:
                    return PartForLoad.ServerObjectTypes;
                // The Login step maps to SrvEngineObjectTypes, while ServerObjectFilter maps to
                // ServerObjectTypes, so the two server pages load different parts.
                case WizardStep.Login:
                    return PartForLoad.SrvEngineObjectTypes;
                case WizardStep.ObjectTypes:
                    return PartForLoad.ObjectTypes;
                // DataSource loads the Databases part.
                case WizardStep.DataSource:
                    return PartForLoad.Databases;
                case WizardStep.DependencyOptions:
                    return PartForLoad.DependecyOptions;
                // DatabaseDetailsOptions gives DbInfo, while DatabaseOptions further down gives
                // DatabaseInfo, two distinct enum values.
                case WizardStep.DatabaseDetailsOptions:
                    return PartForLoad.DbInfo;
                case WizardStep.TriggerOptions:
                    return PartForLoad.Trigger;
                case WizardStep.TableOptions:
                    return PartForLoad.Table;
                case WizardStep.ViewOptions:
                    return PartForLoad.View;
                case WizardStep.UserOptions:
                    return PartForLoad.User;
                case WizardStep.RoleOptions:
                    return PartForLoad.Role;
                case WizardStep.RuleOptions:
                    return PartForLoad.Rule;
                case WizardStep.ProcedureOptions:
                    return PartForLoad.Procedure;
                case WizardStep.FunctionOptions:
                    return PartForLoad.Function;
                case WizardStep.DefaultOptions:
                    return PartForLoad.Default;
                case WizardStep.DataTypeOptions:
                    return PartForLoad.DataType;
                case WizardStep.AssemblyOptions:
                    return PartForLoad.Assembly;
                case WizardStep.SequenceOptions:
                    return PartForLoad.Sequence;
                case WizardStep.SynonymOptions:
                    return PartForLoad.Synonym;
                case WizardStep.PartitionFunctionOptions:
                    return PartForLoad.PartitionFunction;
                case WizardStep.PartitionSchemaOptions:
                    return PartForLoad.PartitionScheme;
                case WizardStep.FullTextCatalogOptions:
                    return PartForLoad.FullTextCatalog;
                case WizardStep.FullTextStopListOptions:
                    return PartForLoad.FullTextStoplist;
                case WizardStep.SchemaOptions:
                    return PartForLoad.Schema;
                case WizardStep.XmlSchemaCollectionOptions:
                    return PartForLoad.XMLSchemaCollection;
                case WizardStep.DdlTriggerOptions:
                    return PartForLoad.DDLTrigger;
                case WizardStep.MessageTypeOptions:
                    return PartForLoad.MessageType;
                case WizardStep.ContractOptions:
                    return PartForLoad.Contract;
                case WizardStep.QueueOptions:
                    return PartForLoad.Queue;
                case WizardStep.ServiceOptions:
                    return PartForLoad.Service;
                case WizardStep.RouteOptions:
                    return PartForLoad.Route;
                case WizardStep.EventNotificationOptions:
                    return PartForLoad.EventNotification;
                case WizardStep.RemoteServiceBindingOptions:
                    return PartForLoad.RemoteServiceBinding;
                case WizardStep.AsymmetricKeyOptions:
                    return PartForLoad.AsymmetricKey;
                case WizardStep.SymmetricKeyOptions:
                    return PartForLoad.SymmetricKey;
                case WizardStep.CertificateOptions:
                    return PartForLoad.Certificate;
                // Both performance steps load the same PerfomanseIntensive part.
                // PerformanceTableOptions, PerformanceDdlScriptOptions and PerformanceResultSet
                // have no case and fall through to All.
                case WizardStep.PerformanceDatabaseOptions:
                    return PartForLoad.PerfomanseIntensive;
                case WizardStep.PerformanceOptions:
                    return PartForLoad.PerfomanseIntensive;
                case WizardStep.ServerDetails:
                    return PartForLoad.ServerOptions;
                case WizardStep.DatabaseOptions:
                    return PartForLoad.DatabaseInfo;
                case WizardStep.ObjectFilter:
                    return PartForLoad.ObjectTypes;
                case WizardStep.IntegrationServicesDetails:
                    return PartForLoad.SSIS;
                // The search property list options step and its filter step share the
                // SearchProperty part; this is the only filter step given a specific part.
                case WizardStep.SearchPropertyListOptions:
                    return PartForLoad.SearchProperty;
                case WizardStep.SearchPropertyListFilter:
                    return PartForLoad.SearchProperty;
                // Stacked case labels send both reporting steps to SSRS, and the two analysis
                // steps below to SSAS, without repeating the return.
                case WizardStep.ReportingEngineReportDetails:
                case WizardStep.ReportingEngineSharedItemsDetails:
                    return PartForLoad.SSRS;
                case WizardStep.AnalysisEngineMultidimensionalDetails:
                case WizardStep.AnalysisEngineTabularDetails:
                    return PartForLoad.SSAS;
                // The default is a value, not an exception, so a new WizardStep that should load a
                // narrower part needs its own case here.
                default:
                    return PartForLoad.All;
            }
        }

        /// <summary>
        /// Gets object type by host step
        /// </summary>
        /// <param name="id"> Host step</param>
        /// <returns>Object type</returns>
        public static ObjectType GetObjectType(WizardStep id)
        {
            // Options steps and filter steps for the same kind return the same value, for example
            // TableOptions and TableFilter both give ObjectType.Table. Steps with no case, such as
            // Output, DataSource or DependencyOptions, throw. The result can be passed to
            // IsServerType to tell server-level kinds from database-level ones.
            switch (id)
            {
                // IndexOptions has no filter counterpart here, and GetLoadPart returns All for it
                // even though this method gives a concrete type.
                case WizardStep.IndexOptions:
                    return ObjectType.Index;
                case WizardStep.TriggerOptions:
                    return ObjectType.Trigger;
                case WizardStep.TableOptions:
                    return ObjectType.Table;
                case WizardStep.ViewOptions:
                    return ObjectType.View;
                case WizardStep.UserOptions:
                    return ObjectType.User;
                case WizardStep.RoleOptions:
                    return ObjectType.Role;
                case WizardStep.RuleOptions:
                    return ObjectType.Rule;
                case WizardStep.ProcedureOptions:
                    return ObjectType.Procedure;
                case WizardStep.FunctionOptions:
                    return ObjectType.Function;
                case WizardStep.DefaultOptions:
                    return ObjectType.Default;
                case WizardStep.DataTypeOptions:
                    return ObjectType.Datatype;
                case WizardStep.AssemblyOptions:
                    return ObjectType.Assembly;
                case WizardStep.SynonymOptions:
                    return ObjectType.Synonym;
                case WizardStep.PartitionFunctionOptions:
                    return ObjectType.PartitionFunction;
                case WizardStep.PartitionSchemaOptions:
                    return ObjectType.PartitionScheme;
                case WizardStep.FullTextCatalogOptions:
                    return ObjectType.FullTextCatalog;
                case WizardStep.FullTextStopListOptions:
                    return ObjectType.FullTextStopList;
                case WizardStep.SchemaOptions:
                    return ObjectType.Schema;
                case WizardStep.XmlSchemaCollectionOptions:
                    return ObjectType.XMLSchemaCollection;
                case WizardStep.DdlTriggerOptions:
                    return ObjectType.DDLTrigger;
                case WizardStep.MessageTypeOptions:
                    return ObjectType.MessageType;
                case WizardStep.ContractOptions:
                    return ObjectType.Contract;
                case WizardStep.QueueOptions:
                    return ObjectType.Queue;
                case WizardStep.ServiceOptions:
                    return ObjectType.Service;
                case WizardStep.RouteOptions:
                    return ObjectType.Route;
                case WizardStep.EventNotificationOptions:
                    return ObjectType.EventNotification;
                case WizardStep.RemoteServiceBindingOptions:
                    return ObjectType.RemoteServiceBinding;
                case WizardStep.AsymmetricKeyOptions:
                    return ObjectType.AsymmetricKey;
                case WizardStep.SymmetricKeyOptions:
                    return ObjectType.SymmetricKey;
                case WizardStep.CertificateOptions:
                    return ObjectType.Certificate;
                case WizardStep.SequenceOptions:
                    return ObjectType.Sequence;
                // These server steps, such as Alerts, Jobs and Login, produce types that
                // IsServerType reports as true. For example, GetObjectType(Jobs) gives Job, and
                // IsServerType(Job) returns true.
                case WizardStep.Alerts:
                    return ObjectType.Alert;
                case WizardStep.BackupDevices:
                    return ObjectType.BackupDevice;
                // Each SqlServerEngine step maps to its own ObjectType, separate from the plain
                // server step, and IsServerType lists both variants as server types.
                case WizardStep.SqlServerEngineBackupDevices:
                    return ObjectType.SqlServerEngineBackupDevice;
                case WizardStep.Credentials:
                    return ObjectType.Credential;
                case WizardStep.SqlServerEngineCredentials:
                    return ObjectType.SqlServerEngineCredential;
                case WizardStep.Jobs:
                    return ObjectType.Job;
                case WizardStep.LinkedServers:
                    return ObjectType.LinkedServer;
                case WizardStep.SqlServerEngineLinkedServers:
                    return ObjectType.SqlServerEngineLinkedServer;
                case WizardStep.Login:
                    return ObjectType.Login;
                case WizardStep.Operators:
                    return ObjectType.Operator;
                case WizardStep.ServerRoles:
                    return ObjectType.ServerRole;
                case WizardStep.SqlServerEngineServerRoles:
                    return ObjectType.SqlServerEngineServerRole;
                // The filter steps start here. Each one repeats the mapping of the matching
                // options step, so adding a new object kind needs a case in both places.
                case WizardStep.DataTypeFilter:
                    return ObjectType.Datatype;
                case WizardStep.DefaultFilter:
                    return ObjectType.Default;
                case WizardStep.FullTextCatalogFilter:
                    return ObjectType.FullTextCatalog;
                case WizardStep.FullTextStopListFilter:
                    return ObjectType.FullTextStopList;
                case WizardStep.FunctionFilter:
                    return ObjectType.Function;
                case WizardStep.ProcedureFilter:
                    return ObjectType.Procedure;
                case WizardStep.RoleFilter:
                    return ObjectType.Role;
                case WizardStep.RuleFilter:
                    return ObjectType.Rule;
                case WizardStep.TableFilter:
                    return ObjectType.Table;
                case WizardStep.TriggerFilter:
                    return ObjectType.Trigger;
                case WizardStep.UserFilter:
                    return ObjectType.User;
                case WizardStep.ViewFilter:
                    return ObjectType.View;
                case WizardStep.AssemblyFilter:
                    return ObjectType.Assembly;
                case WizardStep.AsymmetricKeyFilter:
                    return ObjectType.AsymmetricKey;
                case WizardStep.CertificateFilter:
                    return ObjectType.Certificate;
                case WizardStep.ContractFilter:
                    return ObjectType.Contract;
                case WizardStep.DdlTriggerFilter:
                    return ObjectType.DDLTrigger;
                case WizardStep.EventNotificationFilter:
                    return ObjectType.EventNotification;
                case WizardStep.MessageTypeFilter:
                    return ObjectType.MessageType;
                case WizardStep.PartitionFunctionFilter:
                    return ObjectType.PartitionFunction;
                case WizardStep.PartitionSchemaFilter:
                    return ObjectType.PartitionScheme;
                case WizardStep.QueueFilter:
                    return ObjectType.Queue;
                case WizardStep.RemoteServiceBindingFilter:
                    return ObjectType.RemoteServiceBinding;
                case WizardStep.RouteFilter:
                    return ObjectType.Route;
                case WizardStep.SchemaFilter:
                    return ObjectType.Schema;
                case WizardStep.ServiceFilter:
                    return ObjectType.Service;
                case WizardStep.SymmetricKeyFilter:
                    return ObjectType.SymmetricKey;
                case WizardStep.SynonymFilter:
                    return ObjectType.Synonym;
                case WizardStep.XmlSchemaCollectionFilter:
                    return ObjectType.XMLSchemaCollection;
                case WizardStep.SequenceFilter:
                    return ObjectType.Sequence;
                // SearchPropertyListOptions maps to SearchPropertyList, a value IsServerType does
                // not list, so it counts as database-level.
                case WizardStep.SearchPropertyListOptions:
                    return ObjectType.SearchPropertyList;
                case WizardStep.SqlAgent:
                    return ObjectType.SqlAgent;
                // Databases maps to ObjectType.Database, which IsServerType lists, so the database
                // node itself is treated as a server object.
                case WizardStep.Databases:
                    return ObjectType.Database;
                case WizardStep.DatabaseMail:
                    return ObjectType.DatabaseMail;
                case WizardStep.AvailabilityGroups:
                    return ObjectType.AvailabilityGroup;
                case WizardStep.SystemDataTypes:
                    return ObjectType.SystemDataType;
                case WizardStep.SystemMessages:
                    return ObjectType.SystemMessage;
                case WizardStep.UserDefinedMessages:
                    return ObjectType.UserDefinedMessage;
                case WizardStep.ServiceMasterKey:
                    return ObjectType.ServiceMasterKey;
                case WizardStep.EndPoints:
                    return ObjectType.EndPoint;
                case WizardStep.Collations:
                    return ObjectType.Collation;
                case WizardStep.Audits:
                    return ObjectType.Audit;
                case WizardStep.ServerAuditSpecifications:
                    return ObjectType.ServerAuditSpecification;
                case WizardStep.CryptographicProviders:
                    return ObjectType.CryptographicProvider;
                case WizardStep.Languages:
                    return ObjectType.Language;
                case WizardStep.FullTextService:
                    return ObjectType.FullTextService;
                case WizardStep.ServerTriggers:
                    return ObjectType.ServerTrigger;
                case WizardStep.SqlServerEngineLogins:
                    return ObjectType.SqlServerEngineLogin;
                // The availability, mail and agent-detail types from here down to TargetServer are
                // not listed in IsServerType, so it returns false for them. For example, the
                // AvailabilityReplica step gives AvailabilityReplica, which is reported as not a
                // server type.
                case WizardStep.AvailabilityReplica:
                    return ObjectType.AvailabilityReplica;
                case WizardStep.DatabaseReplicaState:
                    return ObjectType.DatabaseReplicaState;
                case WizardStep.Account:
                    return ObjectType.Account;
                case WizardStep.AvailabilityDatabase:
                    return ObjectType.AvailabilityDatabase;
                case WizardStep.GroupListener:
                    return ObjectType.GroupListener;
                case WizardStep.ListenerIpAdress:
                    return ObjectType.ListenerIpAdress;
                case WizardStep.ConfigurationValue:
                    return ObjectType.ConfigurationValue;
                // MailProfile has a case here but none in GetGroupName, so the two mappings do not
                // cover the same set of steps.
                case WizardStep.MailProfile:
                    return ObjectType.MailProfile;
                case WizardStep.AlertCategory:
                    return ObjectType.AlertCategory;
                case WizardStep.ServerAlert:
                    return ObjectType.ServerAlert;
                case WizardStep.AletSystem:
                    return ObjectType.AletSystem;
                case WizardStep.JobCategory:
                    return ObjectType.JobCategory;
                case WizardStep.ServerJob:
                    return ObjectType.ServerJob;
                case WizardStep.OperatorCategory:
                    return ObjectType.OperatorCategory;
                case WizardStep.ServerOperator:
                    return ObjectType.ServerOperator;
                case WizardStep.ProxyAccount:
                    return ObjectType.ProxyAccount;
                case WizardStep.Schedule:
                    return ObjectType.Schedule;
                case WizardStep.TargetServerGroup:
                    return ObjectType.TargetServerGroup;
                case WizardStep.TargetServer:
                    return ObjectType.TargetServer;
                // The message is built with InvariantCulture and includes the step, either its
                // name or the number for an undefined value.
                default:
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported type {0}", id));
            }
        }

        /// <summary>
        /// Returns whether given parameter is server object
        /// </summary>
        /// <param name="type"> Sql object type</param>
        /// <returns>Is server object</returns>
        public static bool IsServerType(ObjectType type)
        {
            // The stacked labels return true for 29 ObjectType values; anything else, including a
            // value added to the enum later, returns false. For example, Table gives false and
            // SqlServerEngineLogin gives true. A new server-level kind must be added here to be
            // classified as one.
            switch (type)
            {
                // Database is grouped with the server-level types.
                case ObjectType.Database:
                case ObjectType.Alert:
                case ObjectType.BackupDevice:
                case ObjectType.Credential:
                case ObjectType.Job:
                case ObjectType.LinkedServer:
                case ObjectType.Login:
                case ObjectType.Operator:
                case ObjectType.ServerRole:
                case ObjectType.SqlAgent:
                case ObjectType.DatabaseMail:
                case ObjectType.AvailabilityGroup:
                case ObjectType.SystemDataType:
                case ObjectType.SystemMessage:
                case ObjectType.UserDefinedMessage:
                case ObjectType.ServiceMasterKey:
                case ObjectType.EndPoint:
                case ObjectType.Collation:
                case ObjectType.Audit:
                case ObjectType.ServerAuditSpecification:
                case ObjectType.CryptographicProvider:
                case ObjectType.Language:
                case ObjectType.FullTextService:
                case ObjectType.ServerTrigger:
                // All five SqlServerEngine variants are listed next to their plain counterparts,
                // so both variants of a kind get the same answer.
                case ObjectType.SqlServerEngineServerRole:
                case ObjectType.SqlServerEngineBackupDevice:
                case ObjectType.SqlServerEngineCredential:
                case ObjectType.SqlServerEngineLinkedServer:
                case ObjectType.SqlServerEngineLogin:
                    return true;
                // The false result covers every database-level type and also several server-side
                // types produced by GetObjectType, such as ServerJob and MailProfile.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets step screen Description text and header text
        /// </summary>
        /// <param name="wizardStep"> Host step</param>
        /// <param name="header"> Out header text </param>
        /// <param name="description"> Out description text</param>
        internal static void GetHeaderDescription(WizardStep wizardStep, out string header, out string description)
        {
            // Every path assigns both out values before returning, as C# requires, and the method
            // never throws. Texts are English literals, and a step without a case gets two empty
            // strings.
            switch (wizardStep)
            {
                // The data source, server details, server object filter and object types screens
                // have headers and descriptions written out individually.
                case WizardStep.DataSource:
                    header = "Choose Data Source";
                    description = "Select Data source and corresponding settings.";
                    break;
                case WizardStep.ServerDetails:
                    header = "Server Details";
                    description = "Optional Server Attributes to Document.";
                    break;
                case WizardStep.ServerObjectFilter:
                    header = "Server Object Filter";
                    description = "Choose Server Objects Types.";
                    break;
                case WizardStep.ObjectTypes:
                    header = "Select objects for documenting";
                    description = "Choose Objects types.";
                    break;
                // Every options step shown from here to XmlSchemaCollectionOptions follows the
                // pattern "<Kind> Options" with "Optional <Kind> Attributes to Document."
                case WizardStep.DataTypeOptions:
                    header = "DataType Options";
                    description = "Optional DataType Attributes to Document.";
                    break;
                case WizardStep.DefaultOptions:
                    header = "Default Options";
                    description = "Optional Default Attributes to Document.";
                    break;
                case WizardStep.FullTextCatalogOptions:
                    header = "FullText Catalog Options";
                    description = "Optional FullText Catalog Attributes to Document.";
                    break;
                case WizardStep.FullTextStopListOptions:
                    header = "FullText Stoplist Options";
                    description = "Optional FullText Stoplist Attributes to Document.";
                    break;
                case WizardStep.FunctionOptions:
                    header = "Function Options";
                    description = "Optional Function Attributes to Document.";
                    break;
                case WizardStep.ProcedureOptions:
                    header = "Procedure Options";
                    description = "Optional Procedure Attributes to Document.";
                    break;
                case WizardStep.RoleOptions:
                    header = "Role Options";
                    description = "Optional Role Attributes to Document.";
                    break;
                case WizardStep.RuleOptions:
                    header = "Rule Options";
                    description = "Optional Rule Attributes to Document.";
                    break;
                case WizardStep.TableOptions:
                    header = "Table Options";
                    description = "Optional Table Attributes to Document.";
                    break;
                case WizardStep.TriggerOptions:
                    header = "Trigger Options";
                    description = "Optional Trigger Attributes to Document.";
                    break;
                case WizardStep.UserOptions:
                    header = "User Options";
                    description = "Optional User Attributes to Document.";
                    break;
                case WizardStep.ViewOptions:
                    header = "View Options";
                    description = "Optional View Attributes to Document.";
                    break;
                case WizardStep.AssemblyOptions:
                    header = "Assembly Options";
                    description = "Optional Assembly Attributes to Document.";
                    break;
                case WizardStep.SequenceOptions:
                    header = "Sequence Options";
                    description = "Optional Sequence Attributes to Document.";
                    break;
                case WizardStep.SearchPropertyListOptions:
                    header = "Search Property List Options";
                    description = "Optional Search Property List Attributes to Document.";
                    break;
                case WizardStep.AsymmetricKeyOptions:
                    header = "Asymmetric Key Options";
                    description = "Optional Asymmetric Key Attributes to Document.";
                    break;
                case WizardStep.CertificateOptions:
                    header = "Certificate Options";
                    description = "Optional Certificate Attributes to Document.";
                    break;
                case WizardStep.ContractOptions:
                    header = "Contract Options";
                    description = "Optional Contract Attributes to Document.";
                    break;
                case WizardStep.DdlTriggerOptions:
                    header = "DDL Trigger Options";
                    description = "Optional DDL Trigger Attributes to Document.";
                    break;
                case WizardStep.EventNotificationOptions:
                    header = "Event Notification Options";
                    description = "Optional Event Notification Attributes to Document.";
                    break;
                case WizardStep.MessageTypeOptions:
                    header = "Message Type Options";
                    description = "Optional Message Type Attributes to Document.";
                    break;
                case WizardStep.PartitionFunctionOptions:
                    header = "Partition Function Options";
                    description = "Optional Partition Function Attributes to Document.";
                    break;
                // The step name says Schema while both texts say Scheme, matching the group
                // caption and the checkbox paths.
                case WizardStep.PartitionSchemaOptions:
                    header = "Partition Scheme Options";
                    description = "Optional Partition Scheme Attributes to Document.";
                    break;
                case WizardStep.QueueOptions:
                    header = "Queue Options";
                    description = "Optional Queue Attributes to Document.";
                    break;
                case WizardStep.RemoteServiceBindingOptions:
                    header = "Remote Service Binding Options";
                    description = "Optional Remote Service Binding Attributes to Document.";
                    break;
                case WizardStep.RouteOptions:
                    header = "Route Options";
                    description = "Optional Route Attributes to Document.";
                    break;
                case WizardStep.SchemaOptions:
                    header = "Schema Options";
                    description = "Optional Schema Attributes to Document.";
                    break;
                case WizardStep.ServiceOptions:
                    header = "Service Options";
                    description = "Optional Service Attributes to Document.";
                    break;
                case WizardStep.SymmetricKeyOptions:
                    header = "Symmetric Key Options";
                    description = "Optional Symmetric Key Attributes to Document.";
                    break;
                case WizardStep.SynonymOptions:
                    header = "Synonym Options";
                    description = "Optional Synonym Attributes to Document.";
                    break;
                case WizardStep.XmlSchemaCollectionOptions:
                    header = "XML Schema Collection Options";
                    description = "Optional XML Schema Collection Attributes to Document.";
                    break;
                case WizardStep.ObjectFilter:
                    header = "Object Filter";
                    description = "Choose Object Types.";
                    break;
                // The DatabaseOptions description mentions groupings, but GetCheckBoxItems has no
                // case for DatabaseOptions; its grouping rows come from the AdditionalGroupings
                // step.
                case WizardStep.DatabaseOptions:
                    header = "Database Options";
                    description = "Optional Groupings and Documentation Attributes at the Database Level.";
                    break;
                case WizardStep.DependencyOptions:
                    header = "Dependency Options";
                    description = "Options for setting dependency properties for sql objects.";
                    break;
                // PerformanceDatabaseOptions is the only performance step with texts. The table,
                // DDL script and result set performance steps reach the default and get empty
                // strings.
                case WizardStep.PerformanceDatabaseOptions:
                    header = "Performance Intesive Options";
                    description = "Options that are time consuming and could significantly slow down documentation process.";
                    break;
                // The output-related screens from Output to HxsAttributes each have their own
                // header and a one-line description.
                case WizardStep.Output:
                    header = "Output Format";
                    description = "Select Output Format.";
                    break;
                case WizardStep.Formatting:
                    header = "Formatting";
                    description = "Stylesheet File Name to be Used in Documentation.";
                    break;
                case WizardStep.CustomText:
                    header = "Custom Text";
                    description = "Top and Bottom Custom Text to Show on Each Documentation Page.";
                    break;
                case WizardStep.Naming:
                    header = "Output File/Title Naming";
                    description = "Affect Documentation Title and File Name.";
                    break;
                case WizardStep.Copyright:
                    header = "Copyright Settings";
                    description = "Set copyright settings for project.";
                    break;
                case WizardStep.HxsAttributes:
                    header = "HxS Attributes";
                    description = "HxS Attributes.";
                    break;
                // From here on, each filter screen reads "Choose <Kind>" with a description that
                // says a subset is picked by a regular expression filter. The matching itself is
                // not done in this method.
                case WizardStep.Alerts:
                    header = "Choose Alerts";
                    description = "Allows for a subset of Alerts to be documented via Regular Expression Filter";
                    break;
                case WizardStep.BackupDevices:
                    header = "Choose Backup Devices";
                    description = "Allows for a subset of BackupDevices to be documented via Regular Expression Filter";
                    break;
                case WizardStep.Credentials:
                    header = "Choose Credentials";
                    description = "Allows for a subset of Credentials to be documented via Regular Expression Filter";
                    break;
                case WizardStep.Jobs:
                    header = "Choose Jobs";
                    description = "Allows for a subset of Jobs to be documented via Regular Expression Filter";
                    break;
                case WizardStep.LinkedServers:
                    header = "Choose LinkedServers";
                    description = "Allows for a subset of Linked Servers to be documented via Regular Expression Filter";
                    break;
                case WizardStep.Login:
                    header = "Choose Logins";
                    description = "Allows for a subset of Logins to be documented via Regular Expression Filter";
                    break;
                case WizardStep.Operators:
                    header = "Choose Operators";
                    description = "Allows for a subset of Operators to be documented via Regular Expression Filter";
                    break;
                case WizardStep.ServerRoles:
                    header = "Choose Server Roles";
                    description = "Allows for a subset of ServerRoles to be documented via Regular Expression Filter";
                    break;
                case WizardStep.DataTypeFilter:
                    header = "Choose Datatypes";
                    description = "Allows for a subset of Datatypes to be documented via Regular Expression Filter";
                    break;
                case WizardStep.DefaultFilter:
                    header = "Choose Default";
                    description = "Allows for a subset of Defaults to be documented via Regular Expression Filter";
                    break;
                case WizardStep.FullTextCatalogFilter:
                    header = "Choose Fulltext Catalog";
                    description = "Allows for a subset of Fulltext Catalogs to be documented via Regular Expression Filter";
                    break;
                case WizardStep.FunctionFilter:
                    header = "Choose Function";
                    description = "Allows for a subset of Functions to be documented via Regular Expression Filter";
                    break;
                case WizardStep.ProcedureFilter:
                    header = "Choose Procedures";
                    description = "Allows for a subset of Procedures to be documented via Regular Expression Filter";
                    break;
                case WizardStep.RoleFilter:
                    header = "Choose Roles";
                    description = "Allows for a subset of Roles to be documented via Regular Expression Filter";
                    break;
                case WizardStep.RuleFilter:
                    header = "Choose Rules";
                    description = "Allows for a subset of Rules to be documented via Regular Expression Filter";
                    break;
                case WizardStep.TableFilter:
                    header = "Choose Tables";
                    description = "Allows for a subset of Tables to be documented via Regular Expression Filter";
                    break;
                case WizardStep.TriggerFilter:
                    header = "Choose Triggers";
                    description = "Allows for a subset of Triggers to be documented via Regular Expression Filter";
                    break;
                case WizardStep.UserFilter:
                    header = "Choose Users";
                    description = "Allows for a subset of Users to be documented via Regular Expression Filter";
                    break;
                case WizardStep.ViewFilter:
                    header = "Choose Views";
                    description = "Allows for a subset of Views to be documented via Regular Expression Filter";
                    break;
                case WizardStep.AssemblyFilter:
                    header = "Choose Assemblies";
                    description = "Allows for a subset of Assemblies to be documented via Regular Expression Filter";
                    break;
                case WizardStep.SequenceFilter:
                    header = "Choose Sequences";
                    description = "Allows for a subset of Sequences to be documented via Regular Expression Filter";
                    break;
                // SearchPropertyListFilter gets its own texts here, although GetObjectType has no
                // case for it.
                case WizardStep.SearchPropertyListFilter:
                    header = "Choose Search Property List";
                    description = "Allows for a subset of Search Property List to be documented via Regular Expression Filter";
                    break;
                case WizardStep.AsymmetricKeyFilter:
                    header = "Choose Asymmetric Keys";
                    description = "Allows for a subset of Asymmetric Keys to be documented via Regular Expression Filter";
                    break;
                case WizardStep.CertificateFilter:
                    header = "Choose Certificates";
                    description = "Allows for a subset of Certificates to be documented via Regular Expression Filter";
                    break;
                case WizardStep.ContractFilter:
                    header = "Choose Contracts";
                    description = "Allows for a subset of Contracts to be documented via Regular Expression Filter";
                    break;
                case WizardStep.DdlTriggerFilter:
                    header = "Choose DDLTriggers";
                    description = "Allows for a subset of DDL Triggers to be documented via Regular Expression Filter";
                    break;
                case WizardStep.EventNotificationFilter:
                    header = "Choose Event Notifications";
                    description = "Allows for a subset of Event Notifications to be documented via Regular Expression Filter";
                    break;
                case WizardStep.MessageTypeFilter:
                    header = "Choose Message Types";
                    description = "Allows for a subset of Message Types to be documented via Regular Expression Filter";
                    break;
                case WizardStep.PartitionFunctionFilter:
                    header = "Choose Partition Functions";
                    description = "Allows for a subset of Partition Functions to be documented via Regular Expression Filter";
                    break;
                case WizardStep.PartitionSchemaFilter:
                    header = "Choose Partition Schemas";
                    description = "Allows for a subset of Partition Schemas to be documented via Regular Expression Filter";
                    break;
                case WizardStep.QueueFilter:
                    header = "Choose Queues";
                    description = "Allows for a subset of Queues to be documented via Regular Expression Filter";
                    break;
                case WizardStep.RemoteServiceBindingFilter:
                    header = "Choose Remote Service Bindings";
                    description = "Allows for a subset of Remote Service Bindings to be documented via Regular Expression Filter";
                    break;
                case WizardStep.RouteFilter:
                    header = "Choose Routes";
                    description = "Allows for a subset of Routes to be documented via Regular Expression Filter";
                    break;
                case WizardStep.SchemaFilter:
                    header = "Choose Schemas";
                    description = "Allows for a subset of Schemas to be documented via Regular Expression Filter";
                    break;
                case WizardStep.ServiceFilter:
                    header = "Choose Services";
                    description = "Allows for a subset of Services to be documented via Regular Expression Filter";
                    break;
                case WizardStep.SymmetricKeyFilter:
                    header = "Choose Symmetric Keys";
                    description = "Allows for a subset of Symmetric Keys to be documented via Regular Expression Filter";
                    break;
                case WizardStep.SynonymFilter:
                    header = "Choose Synonyms";
                    description = "Allows for a subset of Synonyms to be documented via Regular Expression Filter";
                    break;
                case WizardStep.XmlSchemaCollectionFilter:
                    header = "Choose XML Schema Collections";
                    description = "Allows for a subset of XMLSchema Collections to be documented via Regular Expression Filter";
                    break;
                // Steps such as IndexOptions, RelationshipOptions, DatabaseDetailsOptions and
                // TocOptions have no case and reach this branch. A caller therefore needs to
                // handle empty strings rather than expect an exception.
                default:
                    header = string.Empty;
                    description = string.Empty;
                    break;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Rows made with only a label and a path get TipNone, Navy and false. CheckBoxItem takes
        /// the tooltip before the property path, the reverse of this method's parameter order.
        /// Because the two types differ, swapping them would not compile.
        /// </summary>
        private static CheckBoxItem CreateItem(string description, string propertyName)
        {
            return new CheckBoxItem(description, SelsaRen.Common.Documenter.Controls.Classes.TooltipItem.TipNone, propertyName, Color.Navy, false);
        }

        /// <summary>
        /// Most rows that carry a tooltip use this overload, which keeps the Navy default and
        /// passes false for the last flag.
        /// </summary>
        private static CheckBoxItem CreateItem(string description, string propertyName, SelsaRen.Common.Documenter.Controls.Classes.TooltipItem tooltipName)
        {
            return new CheckBoxItem(description, tooltipName, propertyName, Color.Navy, false);
        }

        /// <summary>
        /// The compiler picks between this overload and the TooltipItem one by the static type of
        /// the third argument, a Color or a TooltipItem value.
        /// </summary>
        private static CheckBoxItem CreateItem(string description, string propertyName, Color propertyColor)
        {
            return new CheckBoxItem(description, SelsaRen.Common.Documenter.Controls.Classes.TooltipItem.TipNone, propertyName, propertyColor, false);
        }

        /// <summary>
        /// This is the only overload that lets the caller set CheckBoxItem's last constructor
        /// argument; every other overload passes false. No call in GetCheckBoxItems uses it.
        /// </summary>
        private static CheckBoxItem CreateItem(string description, string propertyName, Color propertyColor, bool ident)
        {
            return new CheckBoxItem(description, SelsaRen.Common.Documenter.Controls.Classes.TooltipItem.TipNone, propertyName, propertyColor, ident);
        }

        /// <summary>
        /// Three rows in GetCheckBoxItems use this overload, all with KnownColor.ControlText: the
        /// system objects row of DatabaseDetailsOptions, ShowDefaultOwner in DatabaseMiscellaneous,
        /// and the package source row of IntegrationServicesDetails.
        /// </summary>
        private static CheckBoxItem CreateItem(string description, string propertyName, SelsaRen.Common.Documenter.Controls.Classes.TooltipItem tooltipName, Color propertyColor)
        {
            return new CheckBoxItem(description, tooltipName, propertyName, propertyColor, false);
        }

        #endregion
    }
}
