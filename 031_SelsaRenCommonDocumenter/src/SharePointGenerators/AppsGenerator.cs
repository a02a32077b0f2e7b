/*
 * Writes the applications section of a SharePoint farm document into a DocumentGenerator.
 * Farm-wide data comes from FarmHelper.FarmMetadata and per-web-application data from
 * FarmHelper.WebApps. Generate is the entry point: it writes an h2 heading and then up to five h3
 * sub-sections in a fixed order. Three of them are gated by their own SharePointOptions flag;
 * store settings and app catalog are written whenever the section runs. The list sub-sections open
 * their table lazily, writing heading and captions only on the first qualifying item, so an empty
 * source leaves no heading behind.
 */
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using System;
using System.Globalization;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
    /// <summary>
    /// Generates document text related to SharePoint apps
    /// </summary>
    class AppsGenerator : Generators.Generator
    {
        /// <summary>
        /// Generates SharePoint apps documentation
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // If none of the three flags is set, the method returns before logging or writing
            // anything. Store settings and app catalog have no flag of their own, so they are
            // reached only when at least one of these three is true.
            if (!generator.Options.SharePointOptions.ApplicationUrls &&
                !generator.Options.SharePointOptions.MonitoredApplications &&
                !generator.Options.SharePointOptions.ApplicationsLicenses) return;

            Logger.Info("SharePoint apps generation started");
            // Once past the guard, the h2 heading is written even if every sub-section below then
            // finds no data.
            generator.InsertHtml($"<h2>{SharePointStrings.APPLICATIONS}</h2>");
            if (generator.Options.SharePointOptions.ApplicationUrls)
                GenerateAppUrls(generator);
            if (generator.Options.SharePointOptions.MonitoredApplications)
                GenerateMonitoredApps(generator);
            if (generator.Options.SharePointOptions.ApplicationsLicenses)
                GenerateAppLicenses(generator);
            // These two always run when the section is produced, but each writes output only if
            // some web application passes its marketplace check.
            GenerateStoreSettings(generator);
            GenerateAppCatalog(generator);
            Logger.Info("SharePoint apps generation finished");
        }

        /// <summary>
        /// Adds a property row to the current table in the generator
        /// </summary>
        /// <param name="generator">The generator to add the property row to</param>
        /// <param name="property">The property title</param>
        /// <param name="value">The property value</param>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            // Writes one two-column row, with the caption in the first cell and the value in the
            // second. It assumes a table is open and sets no style, so the caller chooses the row
            // style beforehand.
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// Generates the app catalog information
        /// </summary>
        /// <param name="generator">The document generator instance.</param>
        private void GenerateAppCatalog(DocumentGenerator generator)
        {
            // tableExist means both "heading written" and "table open". It flips on the first
            // qualifying web app and decides whether EndTable is called. With zero qualifying web
            // apps, no heading and no table are written.
            bool tableExist = false;
            foreach (WebApplicationMetadata webApp in FarmHelper.WebApps)
            {
                // This filter is the same as the one in GenerateStoreSettings, so both tables list
                // the same web applications in the same order.
                if (webApp.MarketplaceSettings != null &&
                    webApp.MarketplaceSettings.HostSiteExist)
                {
                    if (!tableExist)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml($"<h3>{SharePointStrings.APP_CATALOG}</h3>");

                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        //create header for table columns
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Four columns of 25 sum to 100, while the table itself is given a width
                        // of 95.
                        generator.StartTable(new[]
                            {
                                new WidthDescription(25),
                                new WidthDescription(25),
                                new WidthDescription(25),
                                new WidthDescription(25)
                            }, new WidthDescription(95));

                        // The first caption cell is inserted between SaveStyle and RestoreStyle.
                        // The same bracket is used around the first cell of every caption and data
                        // row in these generators.
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.WEB_APPLICATION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SITE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.URL);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.PRIMARY_ADMINISTRATOR);
                        generator.EndRow();

                        // The style is switched to Table before the flag flips, so the data rows
                        // that follow start from it.
                        generator.SetStyle(StyleTypes.Table);
                        tableExist = true;
                    }

                    //table entries for columns
                    generator.SaveStyle();
                    // Each data row saves the current style, sets Table for its first cell and
                    // restores the saved style after that cell. Every row therefore goes through
                    // the same style sequence, whatever the iteration.
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    // Data cells are written through InsertHyperlink, whereas the caption row uses
                    // Write.
                    generator.InsertHyperlink(webApp.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(webApp.AppCatalog.HostSiteName);
                    generator.InsertCell();
                    // HostSiteFullUrl is converted with ToString, and that text is what fills the
                    // URL column.
                    generator.InsertHyperlink(webApp.AppCatalog.HostSiteFullUrl.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(webApp.AppCatalog.PrimaryAdministrator);
                    generator.EndRow();
                }
            }
            // EndTable is called only when the loop opened a table, so StartTable and EndTable
            // stay paired.
            if (tableExist) generator.EndTable();
        }

        /// <summary>
        /// Generates the app licenses information
        /// </summary>
        /// <param name="generator">The document generator instance.</param>
        private void GenerateAppLicenses(DocumentGenerator generator)
        {
            bool tableExist = false;
            // Both FarmMetadata and its AppLicenses collection are checked for null. Either one
            // being null, or an empty collection, yields no output for this sub-section.
            if (FarmHelper.FarmMetadata != null && FarmHelper.FarmMetadata.AppLicenses != null)
            {
                foreach (var appLicense in FarmHelper.FarmMetadata.AppLicenses)
                {
                    // The heading and caption row are written on the first licence only;
                    // tableExist then stays true for the rest of the loop.
                    if (!tableExist)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml($"<h3>{SharePointStrings.APP_LICENSES}</h3>");

                        generator.SetStyle(StyleTypes.SecondaryHeader);

                        //create header for overview table
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Five columns of 20 sum to 100 within a table width of 95.
                        generator.StartTable(new[]
                            {
                                new WidthDescription(20),
                                new WidthDescription(20),
                                new WidthDescription(20),
                                new WidthDescription(20),
                                new WidthDescription(20)
                            }, new WidthDescription(95));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();

                        generator.Write(SharePointStrings.APP_NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.LICENSE_TYPE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.TOTAL_USERS);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.USERS_ASSIGNED);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.EXPIRATION_DATE);
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);
                        tableExist = true;
                    }

                    //table entries for overview
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(appLicense.LicensedAppInfo.AppName);
                    generator.InsertCell();
                    generator.InsertHyperlink(appLicense.OmexLicenseType.ToString());
                    generator.InsertCell();
                    // A value of -1 in MaxUserCount or CurrentUserCount produces an empty cell;
                    // any other value, for example 50, is written as "50".
                    generator.InsertHyperlink(appLicense.MaxUserCount != -1 ? appLicense.MaxUserCount.ToString() : string.Empty);
                    generator.InsertCell();
                    generator.InsertHyperlink(appLicense.CurrentUserCount != -1 ? appLicense.CurrentUserCount.ToString() : string.Empty);
                    generator.InsertCell();
                    // DateTime.MaxValue leaves the cell empty. Any other date is formatted with
                    // the current culture, so the text depends on the machine's locale.
                    generator.InsertHyperlink(appLicense.ExpirationDate != DateTime.MaxValue ? appLicense.ExpirationDate.ToString(CultureInfo.CurrentCulture) : string.Empty);
                    generator.EndRow();
                }
            }

            if (tableExist) generator.EndTable();
        }

        /// <summary>
        /// Generates the app urls information
        /// </summary>
        /// <param name="generator">The document generator instance.</param>
        private void GenerateAppUrls(DocumentGenerator generator)
        {
            // FarmMetadata, AppDomain and AppPrefix must all be non-null. If either string is
            // null, the whole App URLs table, heading included, is skipped. There is no loop here,
            // so at most one two-row table is written.
            if (FarmHelper.FarmMetadata != null && FarmHelper.FarmMetadata.AppUrls.AppDomain != null && FarmHelper.FarmMetadata.AppUrls.AppPrefix != null)
            {
                generator.SetStyle(StyleTypes.Header);

                //create header for overview table
                generator.SetStyle(StyleTypes.TableCaption);
                // Two 50/50 columns hold the property/value pairs.
                generator.StartTable(new[]
                    {
                        new WidthDescription(50),
                        new WidthDescription(50)
                    }, new WidthDescription(95));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);

                generator.InsertHtml($"<h3>{SharePointStrings.APP_URLS}</h3>");

                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();

                generator.SaveStyle();
                // The two property rows below are written under the Table style, since
                // AddPropertyRow sets none itself.
                generator.SetStyle(StyleTypes.Table);

                // The rows are fixed in order: domain first, prefix second.
                AddPropertyRow(generator, SharePointStrings.APP_DOMAIN, FarmHelper.FarmMetadata.AppUrls.AppDomain);
                AddPropertyRow(generator, SharePointStrings.APP_PREFIX, FarmHelper.FarmMetadata.AppUrls.AppPrefix);

                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates the monitored apps information
        /// </summary>
        /// <param name="generator">The document generator instance.</param>
        private void GenerateMonitoredApps(DocumentGenerator generator)
        {
            bool tableExist = false;
            // This uses the same lazy-table pattern as GenerateAppLicenses, driven by
            // FarmMetadata.MonitoredApps. A null collection or an empty one writes nothing.
            if (FarmHelper.FarmMetadata != null && FarmHelper.FarmMetadata.MonitoredApps != null)
            {
                foreach (var monitoredApp in FarmHelper.FarmMetadata.MonitoredApps)
                {
                    if (!tableExist)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml($"<h3>{SharePointStrings.MONITORED_APPS}</h3>");

                        generator.SetStyle(StyleTypes.SecondaryHeader);

                        //create header for overview table
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Four columns of 25 sum to 100 within a table width of 95.
                        generator.StartTable(new[]
                            {
                                new WidthDescription(25),
                                new WidthDescription(25),
                                new WidthDescription(25),
                                new WidthDescription(25)
                            }, new WidthDescription(95));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();

                        generator.Write(SharePointStrings.NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SOURCE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.STATUS);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.RUNTIME_ERROR_COUNT);
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);
                        tableExist = true;
                    }

                    //table entries for overview
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(monitoredApp.Name);
                    generator.InsertCell();
                    // Source and RuntimeErrorCount are converted with ToString, while Status is
                    // inserted as stored.
                    generator.InsertHyperlink(monitoredApp.Source.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(monitoredApp.Status);
                    generator.InsertCell();
                    generator.InsertHyperlink(monitoredApp.RuntimeErrorCount.ToString());
                    generator.EndRow();
                }
            }

            if (tableExist) generator.EndTable();
        }

        /// <summary>
        /// Generates the store settings information
        /// </summary>
        /// <param name="generator">The document generator instance.</param>
        private void GenerateStoreSettings(DocumentGenerator generator)
        {
            bool tableExist = false;
            // One row is written per web application that has marketplace settings with an
            // existing host site, the same set that GenerateAppCatalog lists.
            foreach (WebApplicationMetadata webApp in FarmHelper.WebApps)
            {
                if (webApp.MarketplaceSettings != null &&
                    webApp.MarketplaceSettings.HostSiteExist)
                {
                    if (!tableExist)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml($"<h3>{SharePointStrings.STORE_SETTINGS}</h3>");

                        generator.SetStyle(StyleTypes.SecondaryHeader);

                        //create header for table columns
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Three columns of 33.33 sum to 99.99 within a table width of 95.
                        generator.StartTable(new[]
                            {
                                new WidthDescription(33.33),
                                new WidthDescription(33.33),
                                new WidthDescription(33.33)
                            }, new WidthDescription(95));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.WEB_APPLICATION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.APP_PURCHASES);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.APPS_FOR_OFFICE_FROM_THE_STORE);
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);
                        tableExist = true;
                    }

                    //table entries for columns
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(webApp.DisplayName);
                    generator.InsertCell();
                    // Both settings are written through ToString, one column each, next to the web
                    // application's display name.
                    generator.InsertHyperlink(webApp.MarketplaceSettings.CanPurchaseApps.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(webApp.OfficeExtensionSettings.AllowOfficeExtensionsFromMarketplace.ToString());
                    generator.EndRow();
                }
            }
            // The table is closed only if at least one web application opened it.
            if (tableExist) generator.EndTable();
        }
    }
}
