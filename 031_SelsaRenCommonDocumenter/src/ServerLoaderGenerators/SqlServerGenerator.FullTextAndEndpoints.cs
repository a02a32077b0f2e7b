/*
 * Writes the server-level sections of a SQL Server documentation page through a DocumentGenerator:
 * endpoints, the full-text service, basic information with its databases, languages and linked
 * servers. Every section follows the same call sequence on the generator: a heading inserted as
 * HTML, SetStyle(TableCaption), StartTable with column widths, a heading row, SetStyle(Table),
 * data rows built from InsertCell and EndRow, then EndTable. The data comes from the Loader and
 * Server members shared across the partial class. All sections except basic information consult
 * generator.Filter.IsFilteredServerEngineObject, and per-object detail tables are filled through
 * AddPropertyRow. Endpoints and linked servers can also add a SQL code table rendered by
 * GetSqlScript.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.ObjectLoaders;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ServerLoader;
using ActiproSoftware.SyntaxEditor;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
    /// <summary>
    /// Generates documentation of SQL Server
    /// </summary>
    internal partial class SqlServerGenerator : global::SelsaRen.Common.Documenter.Generators.Generator
    {
        /// <summary>
        /// Writes the Endpoints section as a summary table with one Name/ID row for each endpoint
        /// that passes the filter. It then writes one property table per endpoint, plus a SQL code
        /// table when the endpoint yields script lines. An endpoint that the filter rejects appears
        /// in neither part.
        /// </summary>
        private void DocumentEndpoints(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Endpoints</h3>");

            generator.SetStyle(StyleTypes.TableCaption);
            // Two columns of width 50 inside a table of width 95; all two-column tables in this
            // file use these same widths.
            generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),new WidthDescription(50, true)}, new WidthDescription(95, true));

            // Saves the TableCaption style set above, so that RestoreStyle after the first
            // InsertCell brings it back for the column headings.
            generator.SaveStyle();
            //headers
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("ID");
            generator.EndRow();

            // All rows after the heading row are written in the Table style.
            generator.SetStyle(StyleTypes.Table);
            // The query is deferred, so it runs each time a foreach walks it. The filter is
            // therefore called again for every endpoint in the description loop below. Both loops
            // list the same endpoints only while Loader.Endpoints and the filter return the same
            // results.
            var filteredEndpoints = Loader.Endpoints.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.EndPoint, x.Name));
            foreach (var endpoint in filteredEndpoints)
            {
                //values
                generator.InsertCell();
                generator.InsertHyperlink(endpoint.Name);
                generator.InsertCell();
                generator.InsertHyperlink(endpoint.ID.ToString());
                generator.EndRow();
            }

            generator.EndTable();

            //description

            foreach (var endpoint in filteredEndpoints)
            {
                // Each endpoint gets its own table, built with the same width layout as the
                // summary table.
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),new WidthDescription(50, true)}, new WidthDescription(95, true));

                // The h4 heading is inserted in the Header style. RestoreStyle at the first cell
                // then returns to the caption style saved here for the Property/Value headings.
                generator.SaveStyle();
                //headers
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h4>{endpoint.Name}</h4>");

                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, "Endpoint state", endpoint.EndpointState.ToString());
                AddPropertyRow(generator, "Endpoint type", endpoint.EndpointType.ToString());
                AddPropertyRow(generator, "ID", endpoint.ID.ToString());
                AddPropertyRow(generator, "Is admin endpoint", endpoint.IsAdminEndpoint.ToString());
                AddPropertyRow(generator, "Is system object", endpoint.IsSystemObject.ToString());
                AddPropertyRow(generator, "Owner", endpoint.Owner);
                // When Payload is null, the null-conditional operator skips the rest of the chain,
                // ToString included. AddPropertyRow therefore receives null instead of the call
                // throwing, and the same holds for Protocol on the next line.
                AddPropertyRow(generator, "Payload state", endpoint.Payload?.State.ToString());
                AddPropertyRow(generator, "Protocol state", endpoint.Protocol?.State.ToString());
                AddPropertyRow(generator, "Protocol type", endpoint.ProtocolType.ToString());

                generator.EndTable();

                // Script() is called here for the count and again below for the text. The SQL code
                // table is written only when it yields at least one line.
                if (endpoint.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    //SQL code
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] {new WidthDescription(100, true)}, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    // The script lines are joined with Environment.NewLine, so the lines A and B
                    // become one string with a newline between them. GetSqlScript turns that
                    // string into HTML with inline styles, which fills the single cell.
                    generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, endpoint.Script().Cast<string>().ToList()), HtmlExportType.InlineStyles));
                    generator.EndRow();

                    generator.EndTable();
                    generator.InsertLineBreak();
                }
            }
        }

        /// <summary>
        /// Writes the Full text service section as one Property name/Value table, followed by a
        /// property table per system language and per system semantic language. The whole section,
        /// language tables included, is skipped when the filter rejects the service name.
        /// </summary>
        private void DocumentFullTextService(DocumentGenerator generator)
        {
            if (!generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.FullTextService, Loader.FullTextService.Name))
                return;

            // The heading is written only after the filter check, so a rejected service leaves no
            // trace in the document.
            generator.InsertHtml("<h3>Full text service</h3>");

            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

            generator.SaveStyle();
            //headers
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Property name");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // This SaveStyle/RestoreStyle pair wraps only the first data cell and saves the Table
            // style set on the line above.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.InsertHyperlink("Name");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.DefaultPath);
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("Allow unsigned binaries");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.AllowUnsignedBinaries.ToString());
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("Catalog upgrade option");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.CatalogUpgradeOption.ToString());
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("Connect timeout");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.ConnectTimeout.ToString());
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("Data timeout");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.DataTimeout.ToString());
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("Default path");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.DefaultPath);
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("Load OS resources enabled");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.LoadOSResourcesEnabled.ToString());
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("Full text service");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.Name);
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("Resource usage");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.ResourceUsage.ToString());
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("System languages");
            generator.InsertCell();
            // Only the sizes of the two language collections go into this table; their members are
            // described in the sections that follow.
            generator.InsertHyperlink(Loader.FullTextService.SystemLanguages.Count.ToString());
            generator.EndRow();

            generator.InsertCell();
            generator.InsertHyperlink("System semantic languages");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.FullTextService.SystemSemanticLanguages.Count.ToString());
            generator.EndRow();

            generator.EndTable();
            //description

            if (Loader.FullTextService.SystemLanguages.Count != 0)
            {
                generator.InsertHtml("<h4>System languages</h4>");
                foreach (var language in Loader.FullTextService.SystemLanguages)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) },
                        new WidthDescription(95, true));

                    generator.SaveStyle();
                    //headers
                    generator.SetStyle(StyleTypes.Header);
                    // The heading is inserted after StartTable in the Header style, then
                    // RestoreStyle at the first cell returns to the caption style for the column
                    // headings.
                    generator.InsertHtml("<h5>" + language.Name + "</h5>");

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    // These ten rows match those written for each language in DocumentLanguages
                    // and for semantic languages below, so a change to the language properties
                    // must be made in all three places.
                    AddPropertyRow(generator, "Alias", language.Alias);
                    AddPropertyRow(generator, "Date format", language.DateFormat);
                    AddPropertyRow(generator, "Days", language.Days);
                    AddPropertyRow(generator, "First day of week", language.FirstDayOfWeek.ToString());
                    AddPropertyRow(generator, "Lang ID", language.LangID.ToString());
                    AddPropertyRow(generator, "Locale ID", language.LocaleID.ToString());
                    AddPropertyRow(generator, "Months", language.Months);
                    AddPropertyRow(generator, "Msg lang ID", language.MsgLangID.ToString());
                    AddPropertyRow(generator, "Short months", language.ShortMonths);
                    AddPropertyRow(generator, "Upgrade", language.Upgrade.ToString());

                    generator.EndTable();
                }
            }

            // Same layout as the system languages block, driven by SystemSemanticLanguages;
            // nothing is written for it when that collection is empty.
            if (Loader.FullTextService.SystemSemanticLanguages.Count != 0)
            {
                generator.InsertHtml("<h4>System semantic languages</h4>");
                foreach (var language in Loader.FullTextService.SystemSemanticLanguages)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) },
                        new WidthDescription(95, true));

                    generator.SaveStyle();
                    //headers
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>" + language.Name + "</h5>");

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    AddPropertyRow(generator, "Alias", language.Alias);
                    AddPropertyRow(generator, "Date format", language.DateFormat);
                    AddPropertyRow(generator, "Days", language.Days);
                    AddPropertyRow(generator, "First day of week", language.FirstDayOfWeek.ToString());
                    AddPropertyRow(generator, "Lang ID", language.LangID.ToString());
                    AddPropertyRow(generator, "Locale ID", language.LocaleID.ToString());
                    AddPropertyRow(generator, "Months", language.Months);
                    AddPropertyRow(generator, "Msg lang ID", language.MsgLangID.ToString());
                    AddPropertyRow(generator, "Short months", language.ShortMonths);
                    AddPropertyRow(generator, "Upgrade", language.Upgrade.ToString());

                    generator.EndTable();
                }
            }
        }

        /// <summary>
        /// Writes the Basic information section: server properties sorted by name, then a table of
        /// every loaded database. Databases are not passed through the filter.
        /// </summary>
        private void DocumentInformation(DocumentGenerator generator)
        {
            // The section is skipped only when Properties exists and is empty. When Properties is
            // null, null == 0 is false and the method goes on; the foreach below then throws, the
            // catch logs it, and an Information table with only its heading row is written.
            if (Loader.Information.Properties?.Count == 0)
                return;

            generator.InsertHtml("<h3>Basic information </h3>");

            generator.InsertHtml("<h4>Information</h4>");

            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

            generator.SaveStyle();
            //headers
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Property name");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // Properties are copied into a list first so they can be sorted. If enumeration throws
            // part-way, the properties read before the exception are kept and the exception is
            // logged.
            List<SqlProperty> properties = new List<SqlProperty>();
            try
            {
                foreach (SqlProperty property in Loader.Information.Properties)
                {
                    properties.Add(property);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
            // OrderBy uses the default string comparer and keeps equal names in their original
            // order. For example, Edition, Collation and BuildNumber come out as BuildNumber,
            // Collation, Edition.
            properties = properties.OrderBy(x => x.Name).ToList();

            // An exception while writing a row is logged and ends the loop. EndTable below still
            // runs because it sits outside the try.
            try
            {
                foreach (SqlProperty info in properties)
                {
                    generator.InsertCell();
                    generator.InsertHyperlink(info?.Name);
                    generator.InsertCell();
                    // When Value is null, the null-conditional operators pass null to
                    // InsertHyperlink instead of throwing.
                    generator.InsertHyperlink(info?.Value?.ToString());
                    generator.EndRow();
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            generator.EndTable();

            // The Databases table is written whenever the method gets this far, even if no
            // databases were loaded.
            generator.InsertHtml("<h4>Databases</h4>");

            generator.SetStyle(StyleTypes.TableCaption);
            // Three columns of width 30 each, for name, create date and size.
            generator.StartTable(new WidthDescription[] { new WidthDescription(30, true), new WidthDescription(30, true), new WidthDescription(30, true) }, new WidthDescription(95, true));

            generator.SaveStyle();
            //headers
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Create date");
            generator.InsertCell();
            generator.Write("Size [KB]");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // A null Databases collection produces a table with only its heading row.
            if (Loader.Databases != null)
            {
                foreach (var database in Loader.Databases)
                {
                    generator.InsertCell();
                    generator.InsertHyperlink(database.Name);
                    generator.InsertCell();
                    // ToShortDateString formats with the current culture's short date pattern, so
                    // the same date reads differently on machines with different culture settings.
                    generator.InsertHyperlink(database.CreateDate.ToShortDateString());
                    generator.InsertCell();
                    // Size is written exactly as loaded under the Size [KB] heading; this method
                    // does no unit conversion.
                    generator.InsertHyperlink(database.Size.ToString());
                    generator.EndRow();
                }
            }

            generator.EndTable();

        }

        /// <summary>
        /// Writes the Languages section as a Name/Alias summary of the languages the filter
        /// accepts, followed by a property table for each of them.
        /// </summary>
        private void DocumentLanguages(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Languages</h3>");

            //Langauages table
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) },
                    new WidthDescription(95, true));

            generator.SaveStyle();
            //headers
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Alias");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // Deferred like the endpoint query: the filter runs once per language in the summary
            // loop and again in the description loop.
            var filteredLanguage = Loader.Languages.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.Language, x.Name));
            foreach (var language in filteredLanguage)
            {
                //rows
                generator.InsertCell();
                generator.InsertHyperlink(language.Name);
                generator.InsertCell();
                generator.InsertHyperlink(language.Alias);
                generator.EndRow();
            }
            generator.EndTable();
            //Description

            foreach (var language in filteredLanguage)
            {
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                //headers
                generator.SetStyle(StyleTypes.Header);
                // The heading sits between SaveStyle and RestoreStyle, so only it uses the Header
                // style.
                generator.InsertHtml("<h4>" + language.Name + "</h4>");

                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, "Alias", language.Alias);
                AddPropertyRow(generator, "Date format", language.DateFormat);
                AddPropertyRow(generator, "Days", language.Days);
                AddPropertyRow(generator, "First day of week", language.FirstDayOfWeek.ToString());
                AddPropertyRow(generator, "Lang ID", language.LangID.ToString());
                AddPropertyRow(generator, "Locale ID", language.LocaleID.ToString());
                AddPropertyRow(generator, "Months", language.Months);
                AddPropertyRow(generator, "Msg lang ID", language.MsgLangID.ToString());
                AddPropertyRow(generator, "Short months", language.ShortMonths);
                AddPropertyRow(generator, "Upgrade", language.Upgrade.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the Linked servers section as a Name/Location summary of the filtered linked
        /// servers. Each of them then gets a property table, an optional SQL code table and, when
        /// it has logins, the output of GenerateLinkedServerLogins.
        /// </summary>
        private void DocumentLinkedServers(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Linked servers</h3>");

            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

            generator.SaveStyle();
            //headers
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Location");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // Filters by ObjectType.SqlServerEngineLinkedServer; the query is deferred, so the
            // filter runs again in the second loop.
            var filteredLinkedServers = Loader.LinkedServers.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.SqlServerEngineLinkedServer, x.Name));
            foreach (var linkedServer in filteredLinkedServers)
            {
                generator.InsertCell();
                generator.InsertHyperlink(linkedServer.Name);
                generator.InsertCell();
                generator.InsertHyperlink(linkedServer.Location);
                generator.EndRow();
            }

            generator.EndTable();

            // Walks the same filtered query again, so the detail tables follow the order of the
            // summary rows as long as Loader.LinkedServers keeps its order.
            foreach (var linkedServer in filteredLinkedServers)
            {
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),new WidthDescription(50, true)}, new WidthDescription(95, true));

                generator.SaveStyle();
                //headers
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h4>{linkedServer.Name}</h4>");

                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                // Rows are written in alphabetical order of their labels, as in the endpoint and
                // language tables. A null string property reaches AddPropertyRow as null.
                AddPropertyRow(generator, "Catalog", linkedServer.Catalog);
                AddPropertyRow(generator, "Collation compatible", linkedServer.CollationCompatible.ToString());
                AddPropertyRow(generator, "Collation name", linkedServer.CollationName);
                AddPropertyRow(generator, "Connect timeout", linkedServer.ConnectTimeout.ToString());
                AddPropertyRow(generator, "Data access", linkedServer.DataAccess.ToString());
                AddPropertyRow(generator, "Data source", linkedServer.DataSource);
                AddPropertyRow(generator, "Date last modified", linkedServer.DateLastModified.ToString());
                AddPropertyRow(generator, "Dist publisher", linkedServer.DistPublisher.ToString());
                AddPropertyRow(generator, "Distributor", linkedServer.Distributor.ToString());
                AddPropertyRow(generator, "Is promotion of distributed transactions for RPC enabled", linkedServer.IsPromotionofDistributedTransactionsForRPCEnabled.ToString());
                AddPropertyRow(generator, "Lazy schema validation", linkedServer.LazySchemaValidation.ToString());
                AddPropertyRow(generator, "Location", linkedServer.Location);
                AddPropertyRow(generator, "Product name", linkedServer.ProductName);
                AddPropertyRow(generator, "Provider name", linkedServer.ProviderName);
                AddPropertyRow(generator, "Provider string", linkedServer.ProviderString);
                AddPropertyRow(generator, "Publisher", linkedServer.Publisher.ToString());
                AddPropertyRow(generator, "Query timeout", linkedServer.QueryTimeout.ToString());
                AddPropertyRow(generator, "Rpc", linkedServer.Rpc.ToString());
                AddPropertyRow(generator, "Rpc out", linkedServer.RpcOut.ToString());
                AddPropertyRow(generator, "Subscriber", linkedServer.Subscriber.ToString());
                AddPropertyRow(generator, "Use remote collaion", linkedServer.UseRemoteCollation.ToString());


                generator.EndTable();

                // The SQL code table is written only when Script() yields lines; it uses the same
                // layout as the endpoint SQL code table.
                if (linkedServer.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    //SQL code
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, linkedServer.Script().Cast<string>().ToList()), HtmlExportType.InlineStyles));
                    generator.EndRow();

                    generator.EndTable();
                    generator.InsertLineBreak();
                }

                // GenerateLinkedServerLogins receives only the linked server's name, not the
                // object. It runs after the SQL code table, so a server's logins follow its
                // script.
                if (linkedServer.LinkedServerLogins.Any())
                {
                    GenerateLinkedServerLogins(generator, linkedServer.Name);
                }
            }
        }



    }
}
