/*
 * Documents the site collections of every web application returned by
 * FarmHelper.WebAppsWithTopology as four tables written through a DocumentGenerator: a list of
 * sites, usage and properties, quota templates, and site-collection quotas. Generate writes the
 * section heading and the first table, then calls the three private methods in that fixed order,
 * so the order of the tables in the document follows those calls. Each table uses the same
 * sequence: header style, heading HTML, caption styles, StartTable with column widths, a header
 * row of labels, a switch to table style, one row per item, then EndTable. Every site table walks
 * each site of each web application in nested loops.
 */
using System;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Quota;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using System.Linq;

namespace SelsaRen.Common.Documenter.SharePointGenerators.ApplicationManagement
{
    /// <summary>
    /// Generates documentation about all SharePoint site collection elements
    /// </summary>
    class SiteCollectionsGenerator : Generator
    {
        /// <summary>
        /// Start SP site collection documentation generation
        /// </summary>
        /// <param name="generator">The DocumentGenerator instance</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // The start and finish log entries bracket the whole section; the finish entry is
            // written only if none of the calls in between throws.
            Logger.Info("SharePoint site collections generation started");

            generator.SetStyle(StyleTypes.Header);

            generator.SaveStyle();

            // The section heading is inserted as raw HTML at h3 level, and each table below gets
            // an h4 heading, so the tables sit under this heading in the document outline.
            generator.InsertHtml("<h3>" + SharePointStrings.SITE_COLLECTIONS + "</h3>");
            // Show site collections per each Web Application

            generator.InsertHtml("<h4>" + SharePointStrings.SITE_COLLECTIONS_LIST + "</h4>");

            generator.SetStyle(StyleTypes.SecondaryHeader);

            generator.SetStyle(StyleTypes.TableCaption);

            // Six columns at 16.66 each add up to 99.96, so they fill almost all of the table,
            // whose own width is given as 95. The number of width entries must match the number of
            // cells written in each row, which is six here.
            generator.StartTable(new[]
                {
                    // Web application
                    new WidthDescription(16.66, true),
                    // Title
                    new WidthDescription(16.66, true),
                    // URL
                    new WidthDescription(16.66, true),
                    // Primary Administrator
                    new WidthDescription(16.66, true),
                    // Secondary Administrator
                    new WidthDescription(16.66, true),
                    // Database
                    new WidthDescription(16.66, true)
                },
                new WidthDescription(95, true));

            // The header row starts with a SaveStyle, InsertCell, RestoreStyle sequence around the
            // first cell. After that, each InsertCell opens the cell that the next Write fills,
            // and the last label is followed by EndRow instead of another InsertCell.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();

            generator.Write(SharePointStrings.WEB_APPLICATION);
            generator.InsertCell();

            generator.Write(SharePointStrings.TITLE);
            generator.InsertCell();

            generator.Write(SharePointStrings.URL);
            generator.InsertCell();

            generator.Write(SharePointStrings.PRIMARY_ADMINISTRATOR);
            generator.InsertCell();

            generator.Write(SharePointStrings.SECONDARY_ADMINISTRATOR);
            generator.InsertCell();

            generator.Write(SharePointStrings.DATABASE);
            generator.EndRow();

            // The table style is set once before the loop so that the data rows are written in
            // table style rather than in the caption style used for the header labels.
            generator.SetStyle(StyleTypes.Table);

            // Create table rows
            foreach (WebApplicationMetadata webApp in FarmHelper.WebAppsWithTopology)
            {
                // Each site of each web application gives one row. A web application with no sites
                // adds no rows, and if there are no sites at all the table has only its header
                // row.
                foreach (var site in webApp.Sites)
                {
                    // Table row style
                    generator.SaveStyle();
                    // Each data row repeats the save, set, insert-cell and restore sequence used
                    // for the header, so the first cell of every row is opened the same way.
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(webApp.Name);
                    generator.InsertCell();

                    // A missing root web, owner, secondary contact or content database leaves an
                    // empty cell through the ?? String.Empty fallback. The URL on the next cell is
                    // written without such a fallback.
                    generator.InsertHyperlink(site.RootWeb?.Title ?? String.Empty);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.Url);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.Owner?.LoginName ?? String.Empty);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.SecondaryContact?.LoginName ?? String.Empty);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.ContentDatabase?.Name ?? String.Empty);
                    generator.EndRow();
                }
            }

            // The first table is closed before the sub-sections because each of them opens its own
            // table with its own heading.
            generator.EndTable();

            // Usage and properties
            GenerateUsageAndProperties(generator);

            // Quota templates
            GenerateQuotaTemplates(generator);

            // Site collection quotas
            GenerateSiteCollectionQuotas(generator);

            Logger.Info("SharePoint site collections generation finished");
        }

        /// <summary>
        /// Generates all quota templates for all web application found on farm.
        /// </summary>
        /// <param name="generator">The <see cref="DocumentGenerator"/> instance</param>
        void GenerateQuotaTemplates(DocumentGenerator generator)
        {
            // Sets up the heading and caption styles in the same order as the site list in
            // Generate, so all four tables look alike.
            generator.SetStyle(StyleTypes.Header);

            generator.SaveStyle();
            generator.InsertHtml("<h4>" + SharePointStrings.QUOTA_TEMPLATE + "</h4>");
            // Site collection quota templates

            generator.SetStyle(StyleTypes.SecondaryHeader);

            generator.SetStyle(StyleTypes.TableCaption);

            // Six columns of 16.66 give a total of 99.96, with one column for each quota template
            // field written in the rows below.
            generator.StartTable(new[]
                {
                    // Template name
                    new WidthDescription(16.66, true),
                    // Storage maximum level
                    new WidthDescription(16.66, true),
                    // Storage warning level
                    new WidthDescription(16.66, true),
                    // Invited user maximum level
                    new WidthDescription(16.66, true),
                    // User code maximum level
                    new WidthDescription(16.66, true),
                    // User code warning level
                    new WidthDescription(16.66, true)
                },
                new WidthDescription(95, true));

            // The header-row cell pattern is the same as in the site list: the first cell is
            // opened between SaveStyle and RestoreStyle, and each later label is written into the
            // cell opened just before it.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();

            generator.Write(SharePointStrings.TEMPLATE_NAME);
            generator.InsertCell();

            generator.Write(SharePointStrings.STORAGE_MAXIMUM_LEVEL);
            generator.InsertCell();

            generator.Write(SharePointStrings.STORAGE_WARNING_LEVEL);
            generator.InsertCell();

            generator.Write(SharePointStrings.INVITED_USER_MAXIMUM_LEVEL);
            generator.InsertCell();

            generator.Write(SharePointStrings.USER_CODE_MAXIMUM_LEVEL);
            generator.InsertCell();

            generator.Write(SharePointStrings.USER_CODE_WARNING_LEVEL);
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // Create table rows
            foreach (WebApplicationMetadata webApp in FarmHelper.WebAppsWithTopology)
            {
                // Templates are read from each web application's WebService, so a template listed
                // by several web applications' services appears once for each of them. WebService
                // itself is not null-checked.
                foreach (QuotaTemplate quota in webApp.WebService.QuotaTemplates)
                {
                    // Table row style
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(quota.Name);
                    generator.InsertCell();

                    // Template levels are written as raw values through ToString with no unit
                    // conversion. This differs from the site-collection quota table, which divides
                    // its storage levels by 1024 twice.
                    generator.InsertHyperlink(quota.StorageMaximumLevel.ToString());
                    generator.InsertCell();

                    generator.InsertHyperlink(quota.StorageWarningLevel.ToString());
                    generator.InsertCell();

                    generator.InsertHyperlink(quota.InvitedUserMaximumLevel.ToString());
                    generator.InsertCell();

                    generator.InsertHyperlink(quota.UserCodeMaximumLevel.ToString());
                    generator.InsertCell();

                    generator.InsertHyperlink(quota.UserCodeWarningLevel.ToString());
                    generator.EndRow();
                }
            }

            generator.EndTable();
        }

        /// <summary>
        /// Generates all site collection quotas for all web application found on farm.
        /// </summary>
        /// <param name="generator">The <see cref="DocumentGenerator"/> instance</param>
        void GenerateSiteCollectionQuotas(DocumentGenerator generator)
        {
            // Opens the site-collection quota section with the same heading and caption style
            // sequence as the other tables.
            generator.SetStyle(StyleTypes.Header);

            generator.SaveStyle();
            // Site collection quotas
            generator.InsertHtml("<h4>" + SharePointStrings.SITE_COLLECTION_QUOTAS + "</h4>");

            generator.SetStyle(StyleTypes.SecondaryHeader);

            generator.SetStyle(StyleTypes.TableCaption);

            // Eight columns of 12.50 add up to exactly 100, matching the eight cells written in
            // each row.
            generator.StartTable(new[]
                {
                    // Web application
                    new WidthDescription(12.50, true),
                    // Title
                    new WidthDescription(12.50, true),
                    // URL
                    new WidthDescription(12.50, true),
                    // Quota name
                    new WidthDescription(12.50, true),
                    // Lock status
                    new WidthDescription(12.50, true),
                    // Storage maximum level
                    new WidthDescription(12.50, true),
                    // Storage warning level
                    new WidthDescription(12.50, true),
                    // Usage storage
                    new WidthDescription(12.50, true)
                },
                new WidthDescription(95, true));

            // The header labels follow the column order declared in StartTable: web application,
            // title, URL, quota name, lock status, the two storage levels, and usage.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();

            generator.Write(SharePointStrings.WEB_APPLICATION);
            generator.InsertCell();

            generator.Write(SharePointStrings.TITLE);
            generator.InsertCell();

            generator.Write(SharePointStrings.URL);
            generator.InsertCell();

            generator.Write(SharePointStrings.QUOTA_NAME);
            generator.InsertCell();

            generator.Write(SharePointStrings.LOCK_STATUS);
            generator.InsertCell();

            generator.Write(SharePointStrings.STORAGE_MAXIMUM_LEVEL);
            generator.InsertCell();

            generator.Write(SharePointStrings.STORAGE_WARNING_LEVEL);
            generator.InsertCell();

            generator.Write(SharePointStrings.USAGE_STORAGE);
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // Create table rows
            foreach (WebApplicationMetadata webApp in FarmHelper.WebAppsWithTopology)
            {
                foreach (var site in webApp.Sites)
                {
                    // The quota name stays empty when the site's quota ID is not 0 and no template
                    // on the web application's service has that ID.
                    string quotaName = String.Empty;
                    // A quota ID of 0 is shown as the literal label "Individual Quota" instead of
                    // being looked up among the templates.
                    if (site.Quota.QuotaID == 0)
                    {
                        quotaName = "Individual Quota";
                    }
                    else
                    {
                        // Only the current web application's templates are searched, and
                        // FirstOrDefault returns the first template with a matching ID if there
                        // are several. For example, a site with QuotaID 3 gets the name of the
                        // first template whose QuotaID is 3.
                        var quota = webApp.WebService.QuotaTemplates.FirstOrDefault(x => x.QuotaID == site.Quota.QuotaID);
                        if (quota != null)
                        {
                            quotaName = quota.Name;
                        }
                    }

                    // Table row style
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(webApp.Name);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.RootWeb?.Title ?? String.Empty);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.Url);
                    generator.InsertCell();

                    generator.InsertHyperlink(quotaName);
                    generator.InsertCell();

                    // The lock status is written as whatever its ToString returns, with no mapping
                    // to a localized string.
                    generator.InsertHyperlink(site.LockStatus.ToString());
                    generator.InsertCell();

                    // Dividing by 1024 twice scales the raw value by 1,048,576, so 5,368,709,120
                    // becomes 5120. If the field is an integer type, any remainder is dropped, so
                    // 1,572,864 becomes 1, not 1.5.
                    generator.InsertHyperlink((site.Quota.StorageMaximumLevel / 1024 / 1024).ToString());
                    generator.InsertCell();

                    generator.InsertHyperlink((site.Quota.StorageWarningLevel / 1024 / 1024).ToString());
                    generator.InsertCell();

                    // Usage storage is scaled in the same way as the quota levels, so the three
                    // numeric columns of a row share one unit.
                    generator.InsertHyperlink((site.Usage.Storage / 1024 / 1024).ToString());
                    generator.EndRow();
                }
            }

            generator.EndTable();
        }

        /// <summary>
        /// Generates usage and properties for all sites collections on farm.
        /// </summary>
        /// <param name="generator">The <see cref="DocumentGenerator"/> instance</param>
        void GenerateUsageAndProperties(DocumentGenerator generator)
        {
            // Opens the usage and properties section, which Generate writes directly after the
            // site list.
            generator.SetStyle(StyleTypes.Header);

            generator.SaveStyle();
            generator.InsertHtml("<h4>" + SharePointStrings.USAGE_AND_PROPERTIES + "</h4>");

            generator.SetStyle(StyleTypes.SecondaryHeader);

            generator.SetStyle(StyleTypes.TableCaption);

            // The eight unlabeled widths of 12.50 each map, in order, to the eight header labels
            // written below, from web application to storage.
            generator.StartTable(new[]
                {
                    new WidthDescription(12.50, true),
                    new WidthDescription(12.50, true),
                    new WidthDescription(12.50, true),
                    new WidthDescription(12.50, true),
                    new WidthDescription(12.50, true),
                    new WidthDescription(12.50, true),
                    new WidthDescription(12.50, true),
                    new WidthDescription(12.50, true)
                },
                new WidthDescription(95, true));

            // The first header cell, for the web application, is opened between SaveStyle and
            // RestoreStyle, just as in the other tables.
            generator.SaveStyle();
            // Web Application
            generator.InsertCell();
            generator.RestoreStyle();

            generator.Write(SharePointStrings.WEB_APPLICATION);
            generator.InsertCell();

            generator.Write(SharePointStrings.TITLE);
            generator.InsertCell();

            generator.Write(SharePointStrings.URL);
            generator.InsertCell();

            generator.Write(SharePointStrings.LANGUAGE);
            generator.InsertCell();

            generator.Write(SharePointStrings.TEMPLATE);
            generator.InsertCell();

            generator.Write(SharePointStrings.NUMBER_OF_SITES);
            generator.InsertCell();

            generator.Write(SharePointStrings.UI_VERSION);
            generator.InsertCell();

            generator.Write(SharePointStrings.STORAGE_GB);
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // Create table rows
            foreach (WebApplicationMetadata webApp in FarmHelper.WebAppsWithTopology)
            {
                foreach (var site in webApp.Sites)
                {
                    // Table row style
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(webApp.Name);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.RootWeb?.Title ?? String.Empty);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.Url);
                    generator.InsertCell();

                    // A null root web gives an empty language cell; the Locale on a present root
                    // web is used without a null check.
                    generator.InsertHyperlink(site.RootWeb?.Locale.NativeName ?? String.Empty);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.RootWeb?.WebTemplateFriendlyName ?? String.Empty);
                    generator.InsertCell();

                    generator.InsertHyperlink(site.AllWebs?.Count.ToString());
                    generator.InsertCell();

                    // The UI version is converted to text only when a root web exists; otherwise
                    // the cell is empty.
                    generator.InsertHyperlink(site.RootWeb?.UIVersion.ToString() ?? String.Empty);
                    generator.InsertCell();

                    // Dividing by 1024d three times uses floating-point arithmetic and formats the
                    // result with two decimals. For example, 5,368,709,120 becomes "5.00" and
                    // 1,610,612,736 becomes "1.50". This column therefore keeps fractions, unlike
                    // the whole-number divisions in the quota table.
                    generator.InsertHyperlink((site.Usage.Storage / 1024d / 1024d / 1024d).ToString("0.00"));
                    generator.EndRow();
                }
            }

            // Closing this table finishes the usage section before Generate moves on to the quota
            // template table.
            generator.EndTable();
        }
    }
}
