/*
 * Writes the general application settings section of a SharePoint farm document: an h2 heading,
 * then h3 sections for external service connections, InfoPath Forms Services, content deployment
 * and SharePoint Designer settings, each with its own h4 sub-tables. Generate is the only entry
 * point; it checks the option flags and calls the section methods, and these call the sub-table
 * methods in a fixed order, so the headings come out in document order. All data is read from the
 * static FarmHelper (FormService, FarmMetadata, WebApps), and all output goes through the single
 * DocumentGenerator passed down, whose open table, cell and style state carries over from one call
 * to the next. Most sub-tables write their heading and column header only when their first data
 * row arrives, so an empty collection leaves no heading and no table behind.
 */
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader;
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.FormsService;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.WebApplication;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
    /// <summary>
    /// Holds no fields of its own; all state lives in the DocumentGenerator argument and in
    /// FarmHelper. That is why every private method takes the generator and reads FarmHelper
    /// directly instead of receiving data as parameters.
    /// </summary>
    internal class GeneralApplicationSettingsGenerator : Generators.Generator
    {
        /// <summary>
        /// Generates general application settings
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // When all three flags are off, the method returns before writing anything, not even
            // the h2 heading. If any one flag is on, the heading is written, and content
            // deployment is documented as well.
            if (!generator.Options.SharePointOptions.ExternalServiceConnections &&
                !generator.Options.SharePointOptions.InfoPathServices &&
                !generator.Options.SharePointOptions.SharePointDesignerSettings)
                return;

            // Start and finish log lines bracket the whole section. A run that logs the start
            // message but not the finish message therefore stopped inside one of the section
            // methods below.
            Logger.Info("SharePoint general app settings generation started");

            // The h2 is the parent heading for every h3 written by the section methods. It must
            // come before them, or the sub-sections would appear under the previous chapter.
            generator.InsertHtml("<h2>" + SharePointStrings.GENERAL_APPLICATION_SETTINGS + "</h2>");

            // Each flag controls one h3 section. External service connections also pull in the
            // document conversion table, because GenerateExternalServiceConnections calls
            // GenerateDocumentConversion at its end.
            if (generator.Options.SharePointOptions.ExternalServiceConnections)
                GenerateExternalServiceConnections(generator);

            if (generator.Options.SharePointOptions.InfoPathServices)
                GenerateInfoPathFormsServices(generator);

            // Content deployment has no flag of its own. It runs whenever Generate gets past the
            // early return, that is, whenever at least one of the three flags above is set.
            GenerateContentDeployment(generator);

            // Designer settings are written last, after content deployment, so they close the
            // general application settings section.
            if (generator.Options.SharePointOptions.SharePointDesignerSettings)
                GenerateSharePointDesignerSettings(generator);

            Logger.Info("SharePoint general app settings generation finished");
        }

        /// <summary>
        /// Adds row in table for property / value pairs
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            // Writes exactly one two-cell row: the label in the first cell and the value in the
            // second, then ends the row. The caller must already have opened a two-column table
            // and set the row style; this helper touches neither the table nor the style.
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            // Ending the row here lets callers chain AddPropertyRow calls back to back. Each call
            // adds one row, so sixteen calls give sixteen data rows under the header.
            generator.EndRow();
        }

        /// <summary>
        /// Generates configuration settings
        /// </summary>
        private void GenerateConfiguration(DocumentGenerator generator)
        {
            // The whole table is skipped when FormService is null: no heading, no header row and
            // no EndTable. The StartTable and EndTable calls below therefore stay balanced.
            if (FarmHelper.FormService != null)
            {
                generator.SetStyle(StyleTypes.Header);
                generator.SetStyle(StyleTypes.TableCaption);

                // Two columns of 60 and 40 inside a table described as 95 hold the property label
                // and its value. The column count must match the two InsertCell calls that
                // AddPropertyRow makes for each row.
                generator.StartTable(new[]
                {
                    new WidthDescription(60, true),
                    new WidthDescription(40, true)
                }, new WidthDescription(95, true));

                // The style is saved after StartTable and before the heading and header cells.
                // RestoreStyle further down returns to this point before the header captions are
                // written.
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Header);
                // The h4 heading is written after StartTable and before the first InsertCell. The
                // same order is used in GenerateContentDeployment, so both property tables open in
                // the same way.
                generator.InsertHtml("<h4>" + SharePointStrings.GENERAL_SETTINGS + "</h4>");
                generator.InsertCell();

                // The Property and Value captions are written after RestoreStyle. This header row
                // is built from direct Write calls because it needs the restored style, which
                // AddPropertyRow does not set.
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                // This second SaveStyle is followed by SetStyle(Table), so every AddPropertyRow
                // below writes its cells with the Table style.
                generator.SaveStyle();

                // All the data rows below share the single Table style set here. AddPropertyRow
                // changes no style, so no SaveStyle and RestoreStyle pair is needed around each
                // row.
                generator.SetStyle(StyleTypes.Table);

                // Boolean and numeric settings go through ToString, so booleans print as True or
                // False, and numbers print in the form their own ToString gives.
                AddPropertyRow(generator, SharePointStrings.ALLOW_USER_FORM_BROWSER_ENABLING,
                    FarmHelper.FormService.AllowUserFormBrowserEnabling.ToString());
                AddPropertyRow(generator, SharePointStrings.ALLOW_USER_FORM_BROWSER_RENDERING,
                    FarmHelper.FormService.AllowUserFormBrowserRendering.ToString());
                AddPropertyRow(generator, SharePointStrings.DEFAULT_DATA_CONNECTION_TIMEOUT,
                    FarmHelper.FormService.DefaultDataConnectionTimeout.ToString());
                AddPropertyRow(generator, SharePointStrings.MAX_DATA_CONNECTION_TIMEOUT,
                    FarmHelper.FormService.MaxDataConnectionTimeout.ToString());
                AddPropertyRow(generator, SharePointStrings.MAX_DATA_CONNECTION_RESPONSE_SIZE,
                    FarmHelper.FormService.MaxDataConnectionResponseSize.ToString());
                AddPropertyRow(generator, SharePointStrings.REQUIRE_SSL_FOR_DATA_CONNECTIONS,
                    FarmHelper.FormService.RequireSslForDataConnections.ToString());
                AddPropertyRow(generator, SharePointStrings.ALLOW_EMBEDDED_SQL_FOR_DATA_CONNECTIONS,
                    FarmHelper.FormService.AllowEmbeddedSqlForDataConnections.ToString());
                AddPropertyRow(generator, SharePointStrings.ALLOW_UDC_AUTHENTICATION_FOR_DATA_CONNECTION,
                    FarmHelper.FormService.AllowUdcAuthenticationForDataConnections.ToString());
                AddPropertyRow(generator, SharePointStrings.ALLOW_USER_FORM_CROSS_DOMAIN_DATA_CONNECTIONS,
                    FarmHelper.FormService.AllowUserFormCrossDomainDataConnections.ToString());
                // The stored size is divided by 1024 before display, so a value of 4194304 shows
                // as 4096. Any remainder below 1024 is dropped when the property is an integer
                // type.
                AddPropertyRow(generator, SharePointStrings.MAX_SIZE_OF_FORM_SESSION_STATE,
                    (FarmHelper.FormService.MaxSizeOfFormSessionState / 1024).ToString());
                AddPropertyRow(generator, SharePointStrings.MAX_POSTBACKS_PER_SESSION,
                    FarmHelper.FormService.MaxPostbacksPerSession.ToString());
                AddPropertyRow(generator, SharePointStrings.MAX_USER_ACTIONS_PER_POSTBACK,
                    FarmHelper.FormService.MaxUserActionsPerPostback.ToString());
                AddPropertyRow(generator, SharePointStrings.ACTIVE_SESSIONS_TIMEOUT,
                    FarmHelper.FormService.ActiveSessionsTimeout.ToString());
                // This row shows the negation of AllowViewState, so a farm with AllowViewState
                // true prints False here. The row below prints the flag itself, so the two rows
                // always show opposite values.
                AddPropertyRow(generator, SharePointStrings.STATE_OPTION_SQL_ONLY,
                    (!FarmHelper.FormService.AllowViewState).ToString());
                // This row shows AllowViewState as is. Together with the row above, exactly one of
                // the two reads True.
                AddPropertyRow(generator, SharePointStrings.VIEW_STATE_THRESHOLD,
                    FarmHelper.FormService.AllowViewState.ToString());
                // The threshold is scaled by 1024 in the same way as the session state size above,
                // so 40960 prints as 40.
                AddPropertyRow(generator, SharePointStrings.VIEW_STATE_THRESHOLD_SIZE,
                    (FarmHelper.FormService.ViewStateThreshold / 1024).ToString());

                // EndTable sits inside the null check, so it runs only for the table this method
                // opened.
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates content deployment settings
        /// </summary>
        private void GenerateContentDeployment(DocumentGenerator generator)
        {
            // A null FarmMetadata skips the settings table, but the paths and jobs calls at the
            // end still run. Both of those make their own null check on FarmMetadata.
            if (FarmHelper.FarmMetadata != null)
            {
                generator.SetStyle(StyleTypes.Header);
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new[]
                {
                    new WidthDescription(60, true),
                    new WidthDescription(40, true)
                }, new WidthDescription(95, true));

                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h3>" + SharePointStrings.CONTENT_DEPLOYMENT + "</h3>");
                generator.InsertHtml("<h4>" + SharePointStrings.SETTINGS + "</h4>");
                generator.InsertCell();

                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                // The first ContentDeploymentSettings is read without a null check, so these rows
                // assume FarmMetadata always carries a settings object.
                AddPropertyRow(generator, SharePointStrings.ACCEPT_CONTENT_DEPLOYMENT_JOBS,
                    FarmHelper.FarmMetadata.ContentDeploymentSettings.AcceptIncomingJobs.ToString());
                // Server names and the temporary folder are plain strings and are passed through
                // unchanged. The remaining settings are converted with ToString.
                AddPropertyRow(generator, SharePointStrings.IMPORT_SERVER,
                    FarmHelper.FarmMetadata.ContentDeploymentSettings.ImportWebServer);
                AddPropertyRow(generator, SharePointStrings.EXPORT_SERVER,
                    FarmHelper.FarmMetadata.ContentDeploymentSettings.ExportWebServer);
                AddPropertyRow(generator, SharePointStrings.REQUIRES_SECURE_CONNECTION,
                    FarmHelper.FarmMetadata.ContentDeploymentSettings.RequiresSecureConnection.ToString());
                AddPropertyRow(generator, SharePointStrings.TEMPORARY_FOLDER,
                    FarmHelper.FarmMetadata.ContentDeploymentSettings.TemporaryFolder);
                AddPropertyRow(generator, SharePointStrings.NUMBER_OF_REPORTS_TO_RETAIN_FOR_EACH_JOB,
                    FarmHelper.FarmMetadata.ContentDeploymentSettings.DefaultReportsPerJob.ToString());

                generator.EndTable();
            }

            // Paths come before jobs, because each job row belongs to a path listed in the table
            // above it. Both run even when the settings table was skipped.
            GeneratePaths(generator);
            GenerateJobs(generator);
        }

        /// <summary>
        /// Generates data connection files
        /// </summary>
        private void GenerateDataConnectionFiles(DocumentGenerator generator)
        {
            // This flag drives the lazy-header pattern used by most tables in this class. The
            // heading, column captions and StartTable are written on the first loop pass, and
            // EndTable runs only if that happened.
            bool tableHeaderInserted = false;

            // A null FormService, or an empty DataConnectionFiles collection, leaves the flag
            // false. Nothing is then written, not even the h4 heading.
            if (FarmHelper.FormService != null)
                foreach (DataConnectionFile dcf in FarmHelper.FormService.DataConnectionFiles)
                {
                    // The block runs once, before the first row. For three data connection files
                    // the output is one heading, one header row and three data rows.
                    if (!tableHeaderInserted)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.DATA_CONNECTION_FILES + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Four equal columns of 25 match the four captions and the four cells that
                        // each data row writes.
                        generator.StartTable(new[]
                        {
                            new WidthDescription(25, true),
                            new WidthDescription(25, true),
                            new WidthDescription(25, true),
                            new WidthDescription(25, true)
                        }, new WidthDescription(95, true));

                        generator.SaveStyle();

                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.DISPLAY_NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.CATEGORY);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.ALLOW_HTTP_ACCESS);
                        generator.EndRow();

                        // The Table style set here is in effect when the loop below writes the
                        // first data row.
                        generator.SetStyle(StyleTypes.Table);

                        tableHeaderInserted = true;
                    }

                    // Each data row repeats the same steps: SaveStyle, SetStyle(Table),
                    // InsertCell, then RestoreStyle. The first cell is therefore opened under the
                    // Table style, and the restore happens after that cell exists.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    // Every value, including booleans turned into strings, goes through
                    // InsertHyperlink rather than Write. This matches how all the data tables in
                    // this class write their values.
                    generator.InsertHyperlink(dcf.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(dcf.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(dcf.Category);
                    generator.InsertCell();
                    // WebAccessible fills the column captioned with the HTTP access label.
                    generator.InsertHyperlink(dcf.WebAccessible.ToString());
                    generator.EndRow();
                }

            // The table is closed only if the loop opened it, which keeps StartTable and EndTable
            // paired when the collection is empty.
            if (tableHeaderInserted) generator.EndTable();
        }

        /// <summary>
        /// Generates document conversion
        /// </summary>
        private void GenerateDocumentConversion(DocumentGenerator generator)
        {
            // Rows come from a nested loop over web applications and their converters. A web
            // application with no converters adds no rows, and if none have converters the section
            // is left out entirely.
            bool tableHeaderInserted = false;

            // FarmHelper.WebApps is iterated with no null check here, or in the proxy and designer
            // methods.
            foreach (WebApplicationMetadata wam in FarmHelper.WebApps)
                foreach (DocumentConverter dcv in wam.DocumentConverters)
                {
                    if (!tableHeaderInserted)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.DOCUMENT_CONVERSIONS + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Ten equal columns of 10, one for each of the ten captions and the ten
                        // cells that each row writes.
                        generator.StartTable(new[]
                        {
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true)
                        }, new WidthDescription(95, true));

                        generator.SaveStyle();

                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.WEB_APPLICATION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.ALLOWED_CONVERSION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.LOAD_BALANCER_SERVER_ID);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SCHEDULE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.CONVERTER);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.TYPE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.ALL_LIBRARIES);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.TIMEOUT);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.MAX_RETRIES);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.MAXIMUM_FILE_SIZE);
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        tableHeaderInserted = true;
                    }

                    // Each converter gets its own row, and the web application's conversion
                    // settings repeat on every row. A web application with three converters shows
                    // its name, enabled flag, load balancer id and schedule three times.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(wam.Name);
                    generator.InsertCell();
                    // The Allowed conversion column shows the web application's
                    // DocumentConversionsEnabled flag, not a value of the converter.
                    generator.InsertHyperlink(wam.DocumentConversionsEnabled.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wam.DocumentConversionsLoadBalancerServerId.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(wam.DocumentConversionsSchedule);
                    generator.InsertCell();
                    generator.InsertHyperlink(dcv.Name);
                    generator.InsertCell();
                    // The type cell joins the source and target with " > ". A converter from docx
                    // to html shows as "docx > html".
                    generator.InsertHyperlink(dcv.ConvertFrom + " > " + dcv.ConvertTo);
                    generator.InsertCell();
                    generator.InsertHyperlink(dcv.DisplayInUI.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(dcv.Timeout.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(dcv.Retries.ToString());
                    generator.InsertCell();
                    // FriendlyMaxFileSize is already a string, so it is written as is, without
                    // ToString.
                    generator.InsertHyperlink(dcv.FriendlyMaxFileSize);
                    generator.EndRow();
                }

            // Closes the conversion table only if at least one converter produced a row.
            if (tableHeaderInserted) generator.EndTable();
        }

        /// <summary>
        /// Generates external service connections
        /// </summary>
        private void GenerateExternalServiceConnections(DocumentGenerator generator)
        {
            // Unlike the lazy tables, this section writes its h3 unconditionally, before the loop.
            // The External service connections heading therefore appears even when no web
            // application has any official file hosts.
            bool tableHeaderInserted = false;

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>" + SharePointStrings.EXTERNAL_SERVICE_CONNECTIONS + "</h3>");

            // One row is written for each official file host of each web application. A web
            // application with two hosts appears on two rows.
            foreach (WebApplicationMetadata wam in FarmHelper.WebApps)
                foreach (OfficialFileHost ofh in wam.OfficialFileHosts)
                {
                    if (!tableHeaderInserted)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.SEND_TO_CONNECTIONS + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(new[]
                        {
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true)
                        }, new WidthDescription(95, true));

                        generator.SaveStyle();

                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.WEB_APPLICATION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.DISPLAY_NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SEND_TO_URL);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.ALLOW_MANUAL_SUBMISSION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SEND_TO_ACTION);
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        tableHeaderInserted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(wam.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(ofh.OfficialFileName);
                    generator.InsertCell();
                    // OfficialFileUrl goes through ToString, so the URL text is written without
                    // further formatting.
                    generator.InsertHyperlink(ofh.OfficialFileUrl.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(ofh.ShowOnSendToMenu.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(ofh.Action.ToString());
                    generator.EndRow();
                }

            // The send-to table must be closed before the document conversion call below, because
            // that method may open a new table of its own.
            if (tableHeaderInserted) generator.EndTable();

            // Document conversions are nested under the external service connections h3. They are
            // written only when the ExternalServiceConnections flag led Generate into this method.
            GenerateDocumentConversion(generator);
        }

        /// <summary>
        /// Generates InfoPath Forms Services settings
        /// </summary>
        private void GenerateInfoPathFormsServices(DocumentGenerator generator)
        {
            // Same lazy-header flag as the other tables. Here it controls only the form templates
            // table; the three sub-tables called at the end manage their own headers.
            bool tableHeaderInserted = false;

            // The InfoPath h3 is written unconditionally, so it appears even when FormService is
            // null and every sub-table below writes nothing.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>" + SharePointStrings.INFOPATH_FORMS_SERVICES + "</h3>");

            // A null FormService skips the template loop. GenerateConfiguration and
            // GenerateDataConnectionFiles make the same check, while GenerateProxyConfiguration
            // reads only WebApps and still produces rows.
            if (FarmHelper.FormService != null)
                foreach (FormTemplate ft in FarmHelper.FormService.FormTemplates)
                {
                    if (!tableHeaderInserted)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.FORM_TEMPLATES + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(new[]
                        {
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true),
                            new WidthDescription(20, true)
                        }, new WidthDescription(95, true));

                        generator.SaveStyle();

                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.VERSION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.LAST_MODIFIED_BY);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.CATEGORY);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.WORKFLOW_ENABLED);
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        tableHeaderInserted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(ft.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(ft.Version.ToString());
                    generator.InsertCell();
                    // The modification time is formatted with the current culture. The same
                    // template can therefore print differently on machines with different regional
                    // settings.
                    generator.InsertHyperlink(
                        ft.ModifiedTimeUtc.ToString(CultureInfo.CurrentCulture));
                    generator.InsertCell();
                    generator.InsertHyperlink(ft.Category);
                    generator.InsertCell();
                    generator.InsertHyperlink(ft.WorkflowEnabled.ToString());
                    generator.EndRow();
                }

            // The templates table has to be closed before the next sub-table opens its own table.
            if (tableHeaderInserted) generator.EndTable();

            // The order here sets the document order under the InfoPath heading: templates,
            // general configuration, data connection files, then proxy configuration.
            GenerateConfiguration(generator);
            GenerateDataConnectionFiles(generator);
            GenerateProxyConfiguration(generator);
        }

        /// <summary>
        /// Generates content deployment jobs
        /// </summary>
        private void GenerateJobs(DocumentGenerator generator)
        {
            // Jobs are collected across all content deployment paths into one table. A path with a
            // null or empty Jobs list adds nothing, and the h4 is written only once the first job
            // is found.
            bool tableHeaderInserted = false;

            if (FarmHelper.FarmMetadata != null)
                foreach (ContentDeploymentPath cd in FarmHelper.FarmMetadata.ContentDeploymentPathList)
                    if (cd.Jobs != null && cd.Jobs.Count > 0)
                        foreach (ContentDeploymentJob cj in cd.Jobs)
                        {
                            // The header block runs once, on the first job of any path, not once
                            // per path. Two paths with two jobs each give one table with four data
                            // rows.
                            if (!tableHeaderInserted)
                            {
                                generator.SetStyle(StyleTypes.Header);
                                generator.InsertHtml("<h4>" + SharePointStrings.JOBS + "</h4>");
                                generator.SetStyle(StyleTypes.SecondaryHeader);
                                generator.SetStyle(StyleTypes.TableCaption);

                                generator.StartTable(new[]
                                {
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true),
                                    new WidthDescription(10, true)
                                }, new WidthDescription(95, true));

                                generator.SaveStyle();

                                generator.InsertCell();
                                generator.RestoreStyle();
                                generator.Write(SharePointStrings.JOB_NAME);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.FREQUENCY_SCHEDULE);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.ENTIRE_SITE_COLLECTION);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.SPECIFIC_SITES_WITHIN_THE_SITE_COLLECTION);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.SELECTED_SITES);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.RUN_THIS_JOB_ON_SCHEDULE);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.ONE_TIME_JOB);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.INCREMENTAL_DEPLOY_RADIO_BUTTON);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.DEPLOY_ONLY_NEW_CHANGED_DELETED_CONTENT);
                                generator.InsertCell();
                                generator.Write(SharePointStrings.DEPLOY_ALL_CONTENT);
                                generator.EndRow();

                                generator.SetStyle(StyleTypes.Table);

                                tableHeaderInserted = true;
                            }

                            // The job counts as covering the entire site collection when any of
                            // its export objects has type Site. A job exporting one Site object
                            // and one Web object is therefore treated as the whole collection.
                            bool contentEntireSiteCollection = cj.ExportObjects.Where(eo =>
                                eo.Type == DeploymentObjectType.Site).Count() > 0;
                            // Starts empty, so a whole-collection job shows an empty Selected
                            // sites cell.
                            string selectedSitesURLs = string.Empty;

                            // The URL list is built only when no Site object was found, because
                            // whole-collection jobs leave that cell blank.
                            if (!contentEntireSiteCollection)
                            {
                                // Inside this branch no object has type Site, so the filter keeps
                                // the URLs of objects whose type is neither Site nor Web.
                                string[] siteUrls = cj.ExportObjects.Where(eo =>
                                        eo.Type != DeploymentObjectType.Web).Select(
                                    eo => eo.Url)
                                    .ToArray();
                                // URLs are joined with a comma and a space. Two matching objects
                                // at /a and /b give "/a, /b", and no matches give an empty string.
                                selectedSitesURLs = string.Join(", ", siteUrls);
                            }

                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.InsertHyperlink(cj.Name);
                            generator.InsertCell();
                            // A job without a timer job definition shows an empty schedule. The
                            // null check protects the Schedule access.
                            generator.InsertHyperlink(
                                cj.TimerJobDefinition != null
                                    ? cj.TimerJobDefinition.Schedule.ScheduleString
                                    : string.Empty);
                            generator.InsertCell();
                            generator.InsertHyperlink(contentEntireSiteCollection.ToString());
                            generator.InsertCell();
                            // The specific-sites column is always the opposite of the
                            // entire-collection column, so each row has exactly one of the two set
                            // to True.
                            generator.InsertHyperlink((!contentEntireSiteCollection).ToString());
                            generator.InsertCell();
                            generator.InsertHyperlink(selectedSitesURLs);
                            generator.InsertCell();
                            // Run on schedule is True exactly when a timer job definition exists,
                            // whatever the schedule type.
                            generator.InsertHyperlink((cj.TimerJobDefinition != null).ToString());
                            generator.InsertCell();
                            // One-time requires both a timer definition and a schedule whose
                            // runtime type is OneTimeSchedule. The && short-circuit keeps a null
                            // definition from being dereferenced.
                            generator.InsertHyperlink(
                                (cj.TimerJobDefinition != null && cj.TimerJobDefinition.Schedule is OneTimeSchedule)
                                    .ToString());
                            generator.InsertCell();
                            // The incremental column repeats the specific-sites value, the
                            // negation of contentEntireSiteCollection, rather than reading
                            // ExportMethod.
                            generator.InsertHyperlink((!contentEntireSiteCollection).ToString());
                            generator.InsertCell();
                            // The last two columns compare ExportMethod with two specific values.
                            // A method equal to neither shows False in both columns.
                            generator.InsertHyperlink((cj.ExportMethod == ExportMethodType.ExportChanges).ToString());
                            generator.InsertCell();
                            generator.InsertHyperlink((cj.ExportMethod == ExportMethodType.ExportAll).ToString());
                            generator.EndRow();
                        }

            // Closes the jobs table only if at least one job from any path was written.
            if (tableHeaderInserted) generator.EndTable();
        }

        /// <summary>
        /// Generates paths
        /// </summary>
        private void GeneratePaths(DocumentGenerator generator)
        {
            // Paths use the lazy-header pattern. A farm with no content deployment paths writes no
            // Paths heading and no table.
            bool tableHeaderInserted = false;

            // A null FarmMetadata skips the loop, which keeps this call safe from
            // GenerateContentDeployment even when its settings table was skipped.
            if (FarmHelper.FarmMetadata != null)
                foreach (ContentDeploymentPath cd in FarmHelper.FarmMetadata.ContentDeploymentPathList)
                {
                    // The header block runs on the first path, so the heading and column captions
                    // appear once, above all path rows.
                    if (!tableHeaderInserted)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.PATHS + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(new[]
                        {
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true),
                            new WidthDescription(10, true)
                        }, new WidthDescription(95, true));

                        generator.SaveStyle();

                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.PATH_NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SOURCE_WEB_APPLICATION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SOURCE_SITE_COLLECTION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.DESTINATION_WEB_APPLICATION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.DESTINATION_SITE_COLLECTION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.AUTHENTICATION_TYPE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.USERNAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.PASSWORD);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.DEPLOY_USERNAMES);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SECURITY_INFO);
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        tableHeaderInserted = true;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(cd.Name);
                    generator.InsertCell();
                    // The source and destination URIs are converted with ToString, while the site
                    // collection values are strings written directly.
                    generator.InsertHyperlink(cd.SourceServerUri.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(cd.SourceSiteCollection);
                    generator.InsertCell();
                    generator.InsertHyperlink(cd.DestinationServerUri.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(cd.DestinationSiteCollection);
                    generator.InsertCell();
                    generator.InsertHyperlink(cd.AuthenticationType);
                    generator.InsertCell();
                    generator.InsertHyperlink(cd.UserId);
                    generator.InsertCell();
                    // The password never reaches the document. A null or empty password gives an
                    // empty cell, and any other value is shown as eight asterisks, whatever its
                    // length.
                    generator.InsertHyperlink(string.IsNullOrEmpty(cd.Password) ? string.Empty : "********");
                    generator.InsertCell();
                    // IncludeUserInfoDateTime fills the deploy user names column, and
                    // IncludeSecurity fills the security info column.
                    generator.InsertHyperlink(cd.IncludeUserInfoDateTime.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(cd.IncludeSecurity.ToString());
                    generator.EndRow();
                }

            // Closes the paths table only if the loop opened it.
            if (tableHeaderInserted) generator.EndTable();
        }

        /// <summary>
        /// Generates proxy configuration
        /// </summary>
        private void GenerateProxyConfiguration(DocumentGenerator generator)
        {
            // The proxy table is one row per web application. It appears whenever WebApps has at
            // least one entry, even when FormService is null.
            bool tableHeaderInserted = false;

            // There is no inner collection here, so the header block runs on the first web
            // application itself.
            foreach (WebApplicationMetadata wam in FarmHelper.WebApps)
            {
                if (!tableHeaderInserted)
                {
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h4>" + SharePointStrings.PROXY_CONFIGURATION + "</h4>");
                    generator.SetStyle(StyleTypes.SecondaryHeader);
                    generator.SetStyle(StyleTypes.TableCaption);

                    // Three columns of 33.33 match the web application name and the two proxy
                    // flags written on each row.
                    generator.StartTable(new[]
                    {
                        new WidthDescription(33.33, true),
                        new WidthDescription(33.33, true),
                        new WidthDescription(33.33, true)
                    }, new WidthDescription(95, true));

                    generator.SaveStyle();

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write(SharePointStrings.WEB_APPLICATION);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.ENABLE_PROXY);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.ENABLE_PROXY_FOR_USER);
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    tableHeaderInserted = true;
                }

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(wam.Name);
                generator.InsertCell();
                // Each row shows the web application's two forms service proxy flags as True or
                // False.
                generator.InsertHyperlink(wam.FormsServiceProxyEnabled.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(wam.FormsServiceProxyForIWEnabled.ToString());
                generator.EndRow();
            }

            // Closes the proxy table only if at least one web application was listed.
            if (tableHeaderInserted) generator.EndTable();
        }

        /// <summary>
        /// Generates SharePoint Designer settings
        /// </summary>
        private void GenerateSharePointDesignerSettings(DocumentGenerator generator)
        {
            // The designer section uses the lazy-header pattern for its h3 as well. With no web
            // applications, not even the SharePoint Designer settings heading is written.
            bool tableHeaderInserted = false;

            // One row is written for each web application, with no inner loop.
            foreach (WebApplicationMetadata wam in FarmHelper.WebApps)
            {
                // The h3 is written inside this block, unlike the external service and InfoPath
                // sections, whose h3 is written before their loops.
                if (!tableHeaderInserted)
                {
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h3>" + SharePointStrings.SHAREPOINT_DESIGNER_SETTINGS + "</h3>");
                    generator.SetStyle(StyleTypes.SecondaryHeader);
                    generator.SetStyle(StyleTypes.TableCaption);

                    // Five equal columns of 20 match the five captions and the five cells written
                    // for each web application.
                    generator.StartTable(new[]
                    {
                        new WidthDescription(20, true),
                        new WidthDescription(20, true),
                        new WidthDescription(20, true),
                        new WidthDescription(20, true),
                        new WidthDescription(20, true)
                    }, new WidthDescription(95, true));

                    generator.SaveStyle();

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write(SharePointStrings.WEB_APPLICATION);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.ENABLED);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.ENABLE_DETACHING_PAGES);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.ENABLE_CUSTOMIZING_PAGES);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.ENABLE_MAPPING);
                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    tableHeaderInserted = true;
                }

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(wam.Name);
                generator.InsertCell();
                // The row maps four web application flags onto the columns in order:
                // AllowDesigner, AllowRevertFromTemplate, AllowMasterPageEditing and
                // ShowURLStructure.
                generator.InsertHyperlink(wam.AllowDesigner.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(wam.AllowRevertFromTemplate.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(wam.AllowMasterPageEditing.ToString());
                generator.InsertCell();
                generator.InsertHyperlink(wam.ShowURLStructure.ToString());
                generator.EndRow();
            }

            // Closes the designer table only when it was opened, keeping StartTable and EndTable
            // paired for an empty WebApps list.
            if (tableHeaderInserted) generator.EndTable();
        }
    }
}
