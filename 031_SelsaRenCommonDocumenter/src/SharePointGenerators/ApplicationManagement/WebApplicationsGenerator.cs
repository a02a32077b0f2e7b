/*
 * Writes the web application chapter of a SharePoint farm document through a DocumentGenerator,
 * reading every web application from FarmHelper.WebApps. Generate writes a heading and a
 * two-column summary table with one row per web application. It then hands off to
 * GenerateWebApplication, which writes a property table for each web application followed by
 * thirteen section tables in a fixed order. Each section method takes only a display name and
 * scans FarmHelper.WebApps again for matches, so the methods share no state beyond the farm list
 * and the generator's current style. Every table follows the same call order: set a caption style,
 * StartTable, write a header row, switch to the Table style, write data rows, then EndTable.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using System.Linq;

namespace SelsaRen.Common.Documenter.SharePointGenerators.ApplicationManagement
{
    /// <summary>
    /// Holds no fields. Every method reads FarmHelper.WebApps at the time it runs, so the output
    /// reflects whatever that list contains during Generate, and the thirteen sections of one web
    /// application are built from thirteen separate scans of it.
    /// </summary>
    internal class WebApplicationsGenerator : Generator
    {
        /// <summary>
        /// Builds the whole chapter in two passes over FarmHelper.WebApps: first the compact
        /// name/URL summary, then the per-application detail. The summary table is closed before
        /// GenerateWebApplication runs, so the tables that method opens are not nested inside it.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // The start and finish messages bracket all output. If something in between throws,
            // the finish line is not logged, which makes the failing run visible in the log.
            Logger.Info("SharePoint web apps generation started");

            // The h3 heading is the top level of this chapter. GenerateWebApplication uses h4 for
            // each web application, and the section methods use h5 beneath that.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml($"<h3>{SharePointStrings.WEB_APPLICATIONS}</h3>");

            // SecondaryHeader and TableCaption are set back to back with nothing written between
            // them, so TableCaption is the style current when the summary table starts.
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.SetStyle(StyleTypes.TableCaption);
            // Two columns of 40 and 60 add up to 100, with a separate 95 description for the table
            // as a whole. Every table in this class passes 95 as that second argument.
            generator.StartTable(new WidthDescription[] {
                new WidthDescription(40, true),
                new WidthDescription(60, true)
            }, new WidthDescription(95, true));
            // SaveStyle and RestoreStyle are wrapped around the first InsertCell of every header
            // row and data row in this class. Keep that pairing when adding a table so that its
            // rows are written the same way as the others.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write(SharePointStrings.NAME);
            generator.InsertCell();
            generator.Write(SharePointStrings.URL);
            generator.EndRow();
            // The Table style is set only after the header row's EndRow, so it does not affect the
            // caption-styled header cells.
            generator.SetStyle(StyleTypes.Table);

            // Rows follow the enumeration order of FarmHelper.WebApps. An empty list leaves a
            // table that holds only the NAME/URL header row.
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                // Each data row sets Table inside the save/restore pair before opening its first
                // cell. The style saved there is therefore the Table style set after the header
                // row.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                // Summary cells go through InsertHyperlink rather than Write. So do the data cells
                // of every list-style table in this class, while the property tables write their
                // cells with Write through AddPropertyRow.
                generator.InsertHyperlink(webApplication.DisplayName);
                generator.InsertCell();
                generator.InsertHyperlink(webApplication.Url);
                generator.EndRow();
            }

            generator.EndTable();

            // Detail output starts only after the summary table is closed, so the summary lists
            // every web application before any of them is described.
            GenerateWebApplication(generator);

            Logger.Info("SharePoint web apps generation finished");
        }

        /// <summary>
        /// Writes one label/value row as two cells followed by EndRow, and sets no style of its
        /// own. The caller must already have started a two-column table and set the row style;
        /// every property section does this by setting StyleTypes.Table just before its first call.
        /// Values arrive as strings, so booleans and numbers are converted by the caller with
        /// ToString.
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator,
            string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// Writes the alternate access mapping section for the web application or applications
        /// whose DisplayName equals webAppDisplayName. A match whose AlternateUrls is null gets no
        /// output at all, not even the heading. A non-null but empty list produces the heading and
        /// the header row only.
        /// </summary>
        private void GenerateAlternateAccessMappings(DocumentGenerator generator,
            string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                // Matching is by exact, case-sensitive string comparison of DisplayName. A display
                // name shared by two web applications therefore produces two sections here, one
                // for each.
                if (webApplication.DisplayName != webAppDisplayName ||
                    webApplication.AlternateUrls == null) continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.ALTERNATE_ACCESS_MAPPING}</h5>");

                generator.SetStyle(StyleTypes.TableCaption);

                // Three columns of 33.33 add up to 99.99, which is the same three-way split the
                // user policy and feature tables make with 25 and 16.66.
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(33.33, true),
                    new WidthDescription(33.33, true),
                    new WidthDescription(33.33, true),
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.INTERNAL_URL);
                generator.InsertCell();
                generator.Write(SharePointStrings.ZONE);
                generator.InsertCell();
                generator.Write(SharePointStrings.URL);
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                // Each alternate URL becomes one row. The zone cell is UrlZone.ToString(), the
                // same conversion GenerateIisSetting applies to its zone keys, so the two sections
                // name zones alike.
                foreach (AlternateUrlMetadata url in webApplication.AlternateUrls)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(url.IncomingUrl);
                    generator.InsertCell();
                    generator.InsertHyperlink(url.UrlZone.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(url.IncomingUrl);
                    generator.EndRow();
                }

                generator.EndTable();
            }

        }

        /// <summary>
        /// Writes the data retrieval service property table for each web application whose
        /// DisplayName matches. Unlike the list sections, no collection is checked for null, so
        /// every match gets the heading and all seven rows. The values come from
        /// InheritDataRetrievalSettings and from the DataRetrievalProvider object's own members.
        /// </summary>
        private void GenerateDataRetrievalService(DocumentGenerator generator,
            string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName) continue;

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                // The h5 heading is inserted after StartTable, between SaveStyle and the Header
                // style, and RestoreStyle follows the first InsertCell. Every property section in
                // this class uses this order: heading inside the just-started table, then the
                // PROPERTY/VALUE header row.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.DATA_RETRIEVAL_SERVICE}</h5>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                // The first row gives Name rather than DisplayName. It matches the NAME row of the
                // main property table, which ties this section back to its web application.
                AddPropertyRow(generator, SharePointStrings.WEB_APPLICATION,
                    webApplication.Name);
                AddPropertyRow(generator, SharePointStrings.INHERIT_THE_GLOBAL_SETTINGS,
                    webApplication.InheritDataRetrievalSettings.ToString());
                // Enabled, UpdateAllowed, DataSourceControlEnabled, MaximumResponseSize and
                // RequestTimeout are each converted with ToString. Booleans appear as True or
                // False, and the size and timeout appear in whatever form their types print.
                AddPropertyRow(generator, SharePointStrings.ENABLE_THESE_DATA_RETRIEVAL_SERVICE,
                    webApplication.DataRetrievalProvider.Enabled.ToString());
                AddPropertyRow(generator, SharePointStrings.ENABLE_UPDATE_QUERY_SUPPORT,
                    webApplication.DataRetrievalProvider.UpdateAllowed.ToString());
                AddPropertyRow(generator, SharePointStrings.ENABLE_THESE_DATASOURCE_CONTROLS,
                    webApplication.DataRetrievalProvider.DataSourceControlEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.RESPONSE_SIZE_LIMIT,
                    webApplication.DataRetrievalProvider.MaximumResponseSize.ToString());
                AddPropertyRow(generator, SharePointStrings.REQUEST_TIMEOUT,
                    webApplication.DataRetrievalProvider.RequestTimeout.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the extended web applications table, with one row for each entry in the matching
        /// web application's IisSettings. A null IisSettings skips the section entirely. Zones
        /// other than Default list the web application's Name as the source and the zone's
        /// ServerComment as the extension, while the Default zone produces a row of two empty
        /// cells.
        /// </summary>
        private void GenerateExtendedWebApps(DocumentGenerator generator,
            string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName ||
                    webApplication.IisSettings == null) continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.EXTENDED_WEB_APPLICATIONS}</h5>");

                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.SOURCE_WEB_APPLICATION);
                generator.InsertCell();
                generator.Write(SharePointStrings.EXTENSION_WEB_APPLICATION);
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                // IisSettings is enumerated as key/value pairs, with the zone as the key and the
                // zone's IIS settings as the value. Rows appear in that enumeration order.
                foreach (var iis in webApplication.IisSettings)
                {
                    var iisSettings = iis.Value;

                    // For example, settings for Default and Intranet give one blank row plus one
                    // row holding Name and the Intranet ServerComment. Blank cells are written
                    // with InsertHyperlink(string.Empty), so the row keeps both columns.
                    if (iis.Key != UrlZone.Default)
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(webApplication.Name);
                        generator.InsertCell();
                        generator.InsertHyperlink(iisSettings.ServerComment);
                        generator.EndRow();
                    }
                    else
                    {
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(string.Empty);
                        generator.InsertCell();
                        generator.InsertHyperlink(string.Empty);
                        generator.EndRow();
                    }

                }

                generator.EndTable();
            }

        }

        /// <summary>
        /// Writes the general settings property table with twenty rows for each web application
        /// whose DisplayName matches. The parameter is named webAppName but is compared against
        /// DisplayName, as in every other section. All values are written with ToString except the
        /// change log period, which is reduced to its Days.
        /// </summary>
        private void GenerateGeneralSettings(DocumentGenerator generator,
            string webAppName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppName) continue;

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.GENERAL_SETTINGS}</h5>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, SharePointStrings.PRESENCE_ENABLED,
                    webApplication.PresenceEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.MAXIMUM_FILE_SIZE,
                    webApplication.MaximumFileSize.ToString());
                AddPropertyRow(generator, SharePointStrings.ALERTS_ENABLED,
                    webApplication.AlertsEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.ALERTS_MAXIMUM,
                    webApplication.AlertsMaximum.ToString());
                AddPropertyRow(generator, SharePointStrings.ALERTS_LIMITED,
                    webApplication.AlertsLimited.ToString());
                AddPropertyRow(generator, SharePointStrings.SYNDICATION_ENABLED,
                    webApplication.SyndicationEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.META_WEBLOG_ENABLED,
                    webApplication.MetaWeblogEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.META_WEBLOG_AUTHENTICATION_ENABLED,
                    webApplication.MetaWeblogAuthenticationEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.FORM_DIGEST_SETTINGS_ENABLED,
                    webApplication.FormDigestSettingsEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.FORM_DIGEST_SETTINGS_EXPIRES,
                    webApplication.FormDigestSettingsExpires.ToString());
                AddPropertyRow(generator, SharePointStrings.FORM_DIGEST_SETTINGS_TIMEOUT,
                    webApplication.FormDigestSettingsTimeout.ToString());
                AddPropertyRow(generator, SharePointStrings.SEND_LOGIN_CREDENTIALS_BY_EMAIL,
                    webApplication.SendLoginCredentialsByEmail.ToString());
                AddPropertyRow(generator, SharePointStrings.EVENT_HANDLERS_ENABLED,
                    webApplication.EventHandlersEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.CHANGE_LOG_EXPIRATION_ENABLED,
                    webApplication.ChangeLogExpirationEnabled.ToString());
                // Only the Days member of ChangeLogRetentionPeriod is written, whereas
                // RecycleBinRetentionPeriod below prints its whole value. The same Days figure
                // appears again as the DELETE_CHANGE_LOG row in the resource throttling section.
                AddPropertyRow(generator, SharePointStrings.CHANGE_LOG_RETENTION_PERIOD,
                    webApplication.ChangeLogRetentionPeriod.Days.ToString());
                AddPropertyRow(generator, SharePointStrings.RECYCLE_BIN_ENABLED,
                    webApplication.RecycleBinEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.RECYCLE_BIN_CLEANUP_ENABLED,
                    webApplication.RecycleBinCleanupEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.RECYCLE_BIN_RETENTION_PERIOD,
                    webApplication.RecycleBinRetentionPeriod.ToString());
                AddPropertyRow(generator, SharePointStrings.SECOND_STAGE_RECYCLE_BIN_QUOTA,
                    webApplication.SecondStageRecycleBinQuota.ToString());
                AddPropertyRow(generator, SharePointStrings.BROWSER_FILE_HANDLING,
                    webApplication.BrowserFileHandling.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes an eleven-column IIS table for the matching web application, with one row per
        /// IisSettings entry; a null IisSettings skips the section. Some cells are zone-specific
        /// (port, bindings, zone, path, authentication, SSL, claims), while the name, application
        /// pool, pool identity and CEIP flag belong to the web application and repeat on every row.
        /// </summary>
        private void GenerateIisSetting(DocumentGenerator generator,
          string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName ||
                    webApplication.IisSettings == null) continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.IIS_SETTINGS}</h5>");

                generator.SetStyle(StyleTypes.TableCaption);

                // Eleven columns of 9.09 add up to 99.99.
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true),
                    new WidthDescription(9.09, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PORT);
                generator.InsertCell();
                generator.Write(SharePointStrings.WEB_APPLICATION);
                generator.InsertCell();
                generator.Write(SharePointStrings.BINDINGS);
                generator.InsertCell();
                generator.Write(SharePointStrings.ZONE_NAME);
                generator.InsertCell();
                generator.Write(SharePointStrings.PATH);
                generator.InsertCell();
                generator.Write(SharePointStrings.AUTHENTICATION);
                generator.InsertCell();
                generator.Write(SharePointStrings.APPLICATION_POOL);
                generator.InsertCell();
                generator.Write(SharePointStrings.APP_POOL_IDENTITY);
                generator.InsertCell();
                generator.Write(SharePointStrings.SSL);
                generator.InsertCell();
                generator.Write(SharePointStrings.CLAIMS_AUTH);
                generator.InsertCell();
                generator.Write(SharePointStrings.CEIP);
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                // AlternateUrls is searched for every zone here and may be null, as in the
                // alternate access mapping section.
                foreach (var iis in webApplication.IisSettings)
                {
                    var iisSettings = iis.Value;
                    // FirstOrDefault takes the first alternate URL whose zone equals this IIS
                    // zone. If several mappings share the zone, only the first supplies the port
                    // and path. If none matches, alt is null.
                    var alt = webApplication.AlternateUrls?.
                        FirstOrDefault(x => x.UrlZone == iis.Key);

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(alt?.Uri.Port.ToString() ?? string.Empty);
                    generator.InsertCell();
                    generator.InsertHyperlink(webApplication.Name);
                    generator.InsertCell();
                    // Bindings is written as the string held by the zone's settings, without
                    // further formatting.
                    generator.InsertHyperlink(iisSettings.Bindings);
                    generator.InsertCell();
                    generator.InsertHyperlink(iis.Key.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(alt?.Uri.AbsolutePath ?? string.Empty);
                    generator.InsertCell();
                    // Only two texts are possible: a DisableKerberos of true yields NTLM, and
                    // false yields Kerberos.
                    generator.InsertHyperlink(iisSettings.DisableKerberos ? "NTLM" : "Kerberos");
                    generator.InsertCell();
                    // The application pool name and username come from the web application, so
                    // every zone row shows the same pool and identity.
                    generator.InsertHyperlink(webApplication.ApplicationPool.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(webApplication.ApplicationPool.Username);
                    generator.InsertCell();
                    generator.InsertHyperlink(iisSettings.SSL.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(iisSettings.UseClaimsAuthentication.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(webApplication.BrowserCEIPEnabled.ToString());
                    generator.EndRow();
                }

                generator.EndTable();
            }

        }

        /// <summary>
        /// Writes the managed paths table: one row per Prefix in the matching web application's
        /// Prefixes, giving its Name and PrefixType.ToString(). A null Prefixes skips the section,
        /// heading included, and an empty list leaves only the NAME/TYPE header row.
        /// </summary>
        private void GenerateManagedPaths(DocumentGenerator generator,
            string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName ||
                    webApplication.Prefixes == null) continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.MANAGED_PATHS}</h5>");

                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.NAME);
                generator.InsertCell();
                generator.Write(SharePointStrings.TYPE);
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                foreach (Prefix prefix in webApplication.Prefixes)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(prefix.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(prefix.PrefixType.ToString());
                    generator.EndRow();
                }

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the object cache accounts property table, with five rows, for each web
        /// application whose DisplayName matches. The two account strings are passed straight to
        /// AddPropertyRow, while the two permission flags are converted with ToString.
        /// </summary>
        private void GenerateObjectsCacheAccounts(DocumentGenerator generator,
            string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName) continue;

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.OBJECT_CACHE_ACCOUNTS}</h5>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, SharePointStrings.WEB_APPLICATION,
                    webApplication.Name);
                AddPropertyRow(generator, SharePointStrings.PORTAL_SUPER_USER_ACCOUNT,
                    webApplication.PortalSuperUserAccount);
                AddPropertyRow(generator, SharePointStrings.SUPER_USER_HAS_FULL_CONTROL,
                    webApplication.PortalSuperUserHasFullControl.ToString());
                AddPropertyRow(generator, SharePointStrings.PORTAL_SUPER_READER_ACCOUNT,
                    webApplication.PortalSuperReaderAccount);
                AddPropertyRow(generator, SharePointStrings.SUPER_READER_HAS_FULL_READ,
                    webApplication.PortalSuperReadeHasFullRead.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the resource throttling property table, with nine rows, for each web application
        /// whose DisplayName matches. The thresholds come from the MaxItems and
        /// MaxQuery/MaxUniquePerm members and are written with ToString. The parameter is named
        /// webAppName but is matched against DisplayName.
        /// </summary>
        private void GenerateResourceThrottling(DocumentGenerator generator,
            string webAppName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppName) continue;

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.RESOURCE_THROTTLING}</h5>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, SharePointStrings.LIST_VIEW_THRESHOLD,
                    webApplication.MaxItemsPerThrottledOperation.ToString());
                AddPropertyRow(generator, SharePointStrings.LIST_VIEW_WARNING_THRESHOLD,
                    webApplication.MaxItemsPerThrottledOperationWarningLevel.ToString());
                AddPropertyRow(generator, SharePointStrings.ALLOW_OBJECT_MODEL_OVERRIDE,
                    webApplication.AllowOMCodeOverrideThrottleSettings.ToString());
                AddPropertyRow(generator, SharePointStrings.LIST_VIEW_THRESHOLD_FOR_AUDITIORS_AND_ADMINISTRATORS,
                    webApplication.MaxItemsPerThrottledOperationOverride.ToString());
                AddPropertyRow(generator, SharePointStrings.LIST_VIEW_LOOKUP_THRESHOLD,
                    webApplication.MaxQueryLookupFields.ToString());
                AddPropertyRow(generator, SharePointStrings.LIST_UNIQUE_PERMISSION_THRESHOLD,
                    webApplication.MaxUniquePermScopesPerList.ToString());
                // This row reads EventHandlersEnabled, the same member as the
                // EVENT_HANDLERS_ENABLED row in the general settings section, so both rows always
                // show the same value.
                AddPropertyRow(generator, SharePointStrings.BACKWARD_COMPATIBLE_EVENT_HANDLERS,
                    webApplication.EventHandlersEnabled.ToString());
                // When HttpThrottleSettings is null, the whole ?. chain is null and ?? substitutes
                // "False". That text matches bool.ToString(), so the cell reads the same way as
                // when the settings exist with PerformThrottle set to false.
                AddPropertyRow(generator, SharePointStrings.MONITOR_HTTP_REQUESTS,
                    webApplication.HttpThrottleSettings?.PerformThrottle.ToString() ?? "False");
                // This row writes only the Days of ChangeLogRetentionPeriod, the same figure the
                // general settings section shows as the change log retention period.
                AddPropertyRow(generator, SharePointStrings.DELETE_CHANGE_LOG,
                    webApplication.ChangeLogRetentionPeriod.Days.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the self-service site creation property table, with seven rows, for each web
        /// application whose DisplayName matches. The quota template, parent site URL and custom
        /// form URL are strings passed unchanged to AddPropertyRow, while the flags are converted
        /// with ToString.
        /// </summary>
        private void GenerateSelfServiceSiteCreation(DocumentGenerator generator,
            string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName) continue;

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.SELF_SERVICE_SITE_CREATION}</h5>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, SharePointStrings.SELF_SERVICE_SITE_CREATION_ENABLED,
                    webApplication.SelfServiceSiteCreationEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.SELF_SERVICE_SITE_CREATION_QUOTA_TEMPLATE,
                    webApplication.SelfServiceCreationQuotaTemplate);
                AddPropertyRow(generator, SharePointStrings.SELF_SERVICE_SITE_CREATION_SHOW_START_A_SITE_MENU_ITEM,
                    webApplication.ShowStartASiteMenuItem.ToString());
                AddPropertyRow(generator, SharePointStrings.SELF_SERVICE_SITE_CREATION_PARENT_SITE_URL,
                    webApplication.SelfServiceCreationParentSiteUrl);
                AddPropertyRow(generator, SharePointStrings.SELF_SERVICE_SITE_CREATION_CREATE_INDIVIDUAL_SITES,
                    webApplication.SelfServiceCreateIndividualSite.ToString());
                AddPropertyRow(generator, SharePointStrings.SELF_SERVICE_SITE_CREATION_SITE_CUSTOM_FORM_URL,
                     webApplication.SelfServiceSiteCustomFormUrl);
                AddPropertyRow(generator, SharePointStrings.SELF_SERVICE_SITE_CREATION_REQUIRE_SECONDARY_CONTACT,
                    webApplication.RequireContactForSelfServiceSiteCreation.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the user policy table, with one row per Policy in the matching web application's
        /// Policies, giving zone name, display name, user name and the system-user flag. A null
        /// Policies skips the section and its heading, and four columns of 25 fill 100.
        /// </summary>
        private void GenerateUserPolicy(DocumentGenerator generator,
           string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName ||
                    webApplication.Policies == null) continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.USER_POLICY}</h5>");

                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(25, true),
                    new WidthDescription(25, true),
                    new WidthDescription(25, true),
                    new WidthDescription(25, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.ZONE_NAME);
                generator.InsertCell();
                generator.Write(SharePointStrings.DISPLAY_NAME);
                generator.InsertCell();
                generator.Write(SharePointStrings.USERNAME);
                generator.InsertCell();
                generator.Write(SharePointStrings.SYSTEM_USER);
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                // Each row fills all four cells, so a Policy with a null ZoneName still keeps the
                // row's column count, because the cell is opened before the text is inserted.
                foreach (Policy policy in webApplication.Policies)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(policy.ZoneName);
                    generator.InsertCell();
                    generator.InsertHyperlink(policy.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(policy.UserName);
                    generator.InsertCell();
                    generator.InsertHyperlink(policy.IsSystemUser.ToString());
                    generator.EndRow();
                }

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the web application features table, with one row per FeatureDefinitionMetadata in
        /// FeatureDefinitions, giving title, id, version, active flag, custom flag and solution
        /// name. A null FeatureDefinitions skips the section entirely, and six columns of 16.66 add
        /// up to 99.96.
        /// </summary>
        private void GenerateWebAppFeatures(DocumentGenerator generator,
           string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName ||
                    webApplication.FeatureDefinitions == null) continue;

                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.WEB_APPLICATION_FEATURES}</h5>");

                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(16.66, true),
                    new WidthDescription(16.66, true),
                    new WidthDescription(16.66, true),
                    new WidthDescription(16.66, true),
                    new WidthDescription(16.66, true),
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

                foreach (FeatureDefinitionMetadata featureDefinition in webApplication.FeatureDefinitions)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(featureDefinition.Title);
                    generator.InsertCell();
                    // Id and Version are converted with ToString, so the cells show whatever those
                    // types print. Title and SolutionName are passed as they are.
                    generator.InsertHyperlink(featureDefinition.Id.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(featureDefinition.Version.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(featureDefinition.IsActive.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(featureDefinition.IsCustom.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(featureDefinition.SolutionName);
                    generator.EndRow();
                }

                generator.EndTable();
            }
        }

        /// <summary>
        /// For every web application, in FarmHelper.WebApps order, writes an h4 heading with its
        /// display name inside a property table and then calls the thirteen section methods.
        /// Because each section finds its data by display name, two web applications sharing a
        /// display name each get both sets of section tables under their own heading.
        /// </summary>
        private void GenerateWebApplication(DocumentGenerator generator)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The h4 heading uses the raw DisplayName inside the HTML string, the same value
                // that the section methods below receive for matching.
                generator.InsertHtml($"<h4>{webApplication.DisplayName}</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, SharePointStrings.NAME,
                    webApplication.Name);
                AddPropertyRow(generator, SharePointStrings.DISPLAY_NAME,
                    webApplication.DisplayName);
                AddPropertyRow(generator, SharePointStrings.URL,
                    webApplication.Url);
                // The invited-users count is written here, before the time zone row, and again
                // further down in the same table.
                AddPropertyRow(generator, SharePointStrings.NUMBER_OF_INVITED_USERS,
                    webApplication.NumberOfInvitedUsers.ToString());

                // DefaultTimeZoneInfo is optional. When it is null, the DEFAULT_TIME_ZONE row is
                // left out, and the table is one row shorter instead of showing an empty value.
                if (webApplication.DefaultTimeZoneInfo != null)
                {
                    AddPropertyRow(generator, SharePointStrings.DEFAULT_TIME_ZONE,
                        webApplication.DefaultTimeZoneInfo.Information.ToString());
                }

                AddPropertyRow(generator, SharePointStrings.AUTOMATICALLY_DELETE_UNUSED_SITE_COLLECTIONS,
                    webApplication.AutomaticallyDeleteUnusedSiteCollections.ToString());
                AddPropertyRow(generator, SharePointStrings.SEND_UNUSED_SITE_COLLECTION_NOTIFICATIONS,
                    webApplication.SendUnusedSiteCollectionNotifications.ToString());
                AddPropertyRow(generator, SharePointStrings.UNUSED_SITE_NOTIFICATION_PERIOD,
                    webApplication.UnusedSiteNotificationPeriod.ToString());
                AddPropertyRow(generator, SharePointStrings.UNUSED_SITE_NOTIFICATIONS_BEFORE_DELETION,
                    webApplication.UnusedSiteNotificationsBeforeDeletion.ToString());
                AddPropertyRow(generator, SharePointStrings.NUMBER_OF_INVITED_USERS,
                    webApplication.NumberOfInvitedUsers.ToString());
                // The value is the negation of AlertsLimited, so a web application with
                // AlertsLimited set to true shows False under the unlimited alerts label, and the
                // reverse.
                AddPropertyRow(generator, SharePointStrings.UNLIMITED_NUMBER_OF_ALERTS_THAT_USER_CAN_CREATE,
                    (!webApplication.AlertsLimited).ToString());
                AddPropertyRow(generator, SharePointStrings.SECURITY_VALIDATION,
                    webApplication.SecurityValidation.ToString());
                AddPropertyRow(generator, SharePointStrings.SECURITY_VALIDATION_EXPIRES,
                    webApplication.SecurityValidationExpires.ToString());
                // Only the Days member of SecurityValidationTimeout is written, matching the
                // label's day unit. Any remainder smaller than a day is not shown.
                AddPropertyRow(generator, SharePointStrings.SECURITY_VALIDATION_TIMEOUT_PERIOD_DAYS,
                    webApplication.SecurityValidationTimeout.Days.ToString());
                AddPropertyRow(generator, SharePointStrings.SECOND_RECYCLE_BIN,
                    webApplication.SecondStageRecycleBin.ToString());
                AddPropertyRow(generator, SharePointStrings.SECOND_RECYCLE_BIN_QUOTA,
                    webApplication.SecondStageRecycleBinQuota.ToString());
                // UnusedSiteCollectionScheduleType, DocumentConversionsSchedule and
                // ConfigureCrossFirewallAccessZone are strings and go in without ToString. The
                // neighbouring schedule hour, minute and active flag are converted.
                AddPropertyRow(generator, SharePointStrings.UNUSED_SITE_COLLECTION_SCHEDULE_TYPE,
                    webApplication.UnusedSiteCollectionScheduleType);
                AddPropertyRow(generator, SharePointStrings.UNUSED_SITE_COLLECTION_SCHEDULE_HOUR,
                    webApplication.UnusedSiteCollectionScheduleHour.ToString());
                AddPropertyRow(generator, SharePointStrings.UNUSED_SITE_SCHEDULE_MINUTE,
                    webApplication.UnusedSiteCollectionScheduleMinute.ToString());
                AddPropertyRow(generator, SharePointStrings.UNUSED_SITE_SCHEDULE_ACTIVE,
                    webApplication.UnusedSiteCollectionScheduleActive.ToString());
                AddPropertyRow(generator, SharePointStrings.SCOPE_EXTERNAL_CONNECTIONS_TO_SITE_SUBSCRIPTIONS,
                    webApplication.ScopeExternalConnectionsToSiteSubscriptions.ToString());
                AddPropertyRow(generator, SharePointStrings.DOCUMENT_CONVERSIONS_ENABLED,
                    webApplication.DocumentConversionsEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.LOAD_BALANCER_SERVER_ID,
                    webApplication.DocumentConversionsLoadBalancerServerId.ToString());
                AddPropertyRow(generator, SharePointStrings.PROCESS_BLOCKS_OF_CONVERSIONS,
                    webApplication.DocumentConversionsSchedule);
                AddPropertyRow(generator, SharePointStrings.CONFIGURE_CROSS_FIREWALL_ACCESS_ZONE,
                    webApplication.ConfigureCrossFirewallAccessZone);
                AddPropertyRow(generator, SharePointStrings.USER_WARNING_EMAIL_STORAGE,
                    webApplication.UserWarningEmailStorage.ToString());
                AddPropertyRow(generator, SharePointStrings.STORAGE_MAXIMUM_LEVEL,
                     webApplication.StorageMaximumLevel.ToString());
                AddPropertyRow(generator, SharePointStrings.STORAGE_WARNING_LEVEL,
                    webApplication.StorageWarningLevel.ToString());

                // The main property table is closed before the sections start, because each
                // section opens and closes its own table.
                generator.EndTable();

                // These calls set the order of the sections in the document. Each one reads only
                // the farm list and the generator, so reordering them changes the layout and
                // nothing else.
                GenerateGeneralSettings(generator, webApplication.DisplayName);
                GenerateResourceThrottling(generator, webApplication.DisplayName);
                GenerateWorkflowSettings(generator, webApplication.DisplayName);
                GenerateWebAppFeatures(generator, webApplication.DisplayName);
                GenerateManagedPaths(generator, webApplication.DisplayName);
                GenerateSelfServiceSiteCreation(generator, webApplication.DisplayName);
                GenerateWebPartSecurity(generator, webApplication.DisplayName);
                GenerateUserPolicy(generator, webApplication.DisplayName);
                GenerateAlternateAccessMappings(generator, webApplication.DisplayName);
                GenerateIisSetting(generator, webApplication.DisplayName);
                GenerateObjectsCacheAccounts(generator, webApplication.DisplayName);
                GenerateExtendedWebApps(generator, webApplication.DisplayName);
                GenerateDataRetrievalService(generator, webApplication.DisplayName);
            }
        }

        /// <summary>
        /// Writes the web part security property table, with three rows, for each web application
        /// whose DisplayName matches. It shows the part-to-part communication, web part catalog
        /// access and scriptable web part flags as True or False.
        /// </summary>
        private void GenerateWebPartSecurity(DocumentGenerator generator,
           string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName) continue;

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.WEB_PART_SECURITY}</h5>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, SharePointStrings.WEB_PART_CONNECTIONS,
                    webApplication.AllowPartToPartCommunication.ToString());
                AddPropertyRow(generator, SharePointStrings.ONLINE_WEB_PART_GALLERY,
                    webApplication.AllowAccessToWebPartCatalog.ToString());
                AddPropertyRow(generator, SharePointStrings.SCRIPTABLE_WEB_PARTS,
                    webApplication.AllowContributorsToEditScriptableParts.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the workflow settings property table, with three rows, for each web application
        /// whose DisplayName matches. It shows whether user-defined workflows are allowed, whether
        /// participants without permission get e-mail, and whether external participants are
        /// allowed.
        /// </summary>
        private void GenerateWorkflowSettings(DocumentGenerator generator,
           string webAppDisplayName)
        {
            foreach (WebApplicationMetadata webApplication in FarmHelper.WebApps)
            {
                if (webApplication.DisplayName != webAppDisplayName) continue;

                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml($"<h5>{SharePointStrings.WORKFLOW_SETTINGS}</h5>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);

                // All three workflow values are booleans converted with ToString, so each cell
                // reads True or False.
                AddPropertyRow(generator, SharePointStrings.ALLOW_USER_DEFINED_WORKFLOW,
                   webApplication.UserDefinedWorkflowsEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.ALERT_INTERNAL_USERS,
                    webApplication.EmailToNoPermissionWorkflowParticipantsEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.ALLOW_EXTERNAL,
                    webApplication.ExternalWorkflowParticipantsEnabled.ToString());

                generator.EndTable();
            }
        }
    }
}
