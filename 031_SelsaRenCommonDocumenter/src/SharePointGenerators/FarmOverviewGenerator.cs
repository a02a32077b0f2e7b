/*
 * Writes a farm overview section into the document through the DocumentGenerator. It starts with a
 * two-column property table for the farm, then adds up to three optional tables for servers, web
 * applications and content databases, each behind its own SharePoint option flag. All data is read
 * from the static FarmHelper (aliased BaseFarmHelper), whose getters call the loader on first read
 * and cache the result, so the first run here triggers those loads. Each table follows the same
 * order: set caption styles, start the table with column widths, save the style, write a header
 * row, switch to the Table style for content rows, then end the table.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.SharePointGenerators;
using SelsaRen.Common.Logging;
using System;
using BaseFarmHelper = SelsaRen.Common.Documenter.SharePointGenerators.FarmHelper;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
	/// <summary>
	/// Farm overview generator
	/// </summary>
	internal class FarmOverviewGenerator : Generator
	{
		/// <summary>
		/// Generate SharePoint farm overview
		/// </summary>
		/// <param name="generator">Document generator</param>
		internal override void Generate(DocumentGenerator generator)
		{
            // When none of the three options is set, the method returns before writing anything,
            // including the farm property table and both log lines.
            if(!generator.Options.SharePointOptions.ServersInFarm &&
                !generator.Options.SharePointOptions.WebApplicationsAndSiteCollections && 
                !generator.Options.SharePointOptions.ContentDatabases)
            {
                return;
            }

            Logger.Info("Farm overview generation started");

			generator.SetStyle(StyleTypes.Header);
			generator.SetStyle(StyleTypes.TableCaption);

			// Two columns of 50 each inside a table width of 95.
			generator.StartTable(new WidthDescription[]
			{
				new WidthDescription(50, true),
				new WidthDescription(50, true),
			}, new WidthDescription(95, true));
			generator.SaveStyle();

			// insert header row
			generator.SetStyle(StyleTypes.Header);
			// The heading is inserted after the table is started and before its first cell, so it
			// stands above the table.
			generator.InsertHtml("<h2>" + SharePointStrings.FARM_OVERVIEW + "</h2>");
			// RestoreStyle returns to the style saved right after StartTable, which drops the
			// Header style that was set for the heading.
			generator.InsertCell();
            generator.RestoreStyle();
			generator.Write(SharePointStrings.PROPERTY);
			generator.InsertCell();
			generator.Write(SharePointStrings.VALUE);
			generator.EndRow();
			// The style is saved again before switching to Table, so the property rows below are
			// written in the Table style.
			generator.SaveStyle();
			generator.SetStyle(StyleTypes.Table);

			// insert content rows
			AddPropertyRow(generator, SharePointStrings.FARM_NAME, BaseFarmHelper.FarmMetadata.Name);
			AddPropertyRow(generator, SharePointStrings.CONFIG_DATABASE_NAME, BaseFarmHelper.FarmMetadata.ConfigurationDatabaseName);
			AddPropertyRow(generator, SharePointStrings.FARM_EDITION, BaseFarmHelper.FarmMetadata.EditionName.ToString());
			AddPropertyRow(generator, SharePointStrings.USER_LICENSING_ENABLED, BaseFarmHelper.FarmMetadata.UserLicensingEnabled.ToString());

			// The farm table is closed here, so each optional section below builds its own table.
			generator.EndTable();

            // Servers in SharePoint farm
            if (generator.Options.SharePointOptions.ServersInFarm)
            {
                // Here the heading is inserted before the styles are set and before StartTable,
                // whereas the farm heading was inserted inside its table.
                generator.InsertHtml("<h3>" + SharePointStrings.SERVERS_IN_FARM + "</h3>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[]
                {
                    new WidthDescription(25, true),
                    new WidthDescription(25, true),
                    new WidthDescription(25, true),
                    new WidthDescription(25, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();

                // insert header row
                generator.InsertCell();
                // Restoring after the first cell is opened gives the header row the style that was
                // saved right after StartTable.
                generator.RestoreStyle();
                generator.Write(SharePointStrings.SERVER_NAME);
                generator.InsertCell();
                generator.Write(SharePointStrings.ROLE);
                generator.InsertCell();
                generator.Write(SharePointStrings.OPERATING_SYSTEM);
                generator.InsertCell();
                generator.Write(SharePointStrings.MEMORY_GB);
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                // insert content rows
                foreach (var item in BaseFarmHelper.Servers)
                {
                    // Each row saves the current style, sets Table, opens its first cell and then
                    // restores, so the row ends in the same style it started with.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(item.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(item.Role.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(item.OperatingSystem);
                    generator.InsertCell();
                    // TotalPhysicalMemory is divided by 1024 cubed and rounded to two places,
                    // treating the value as bytes; for example, 12884901888 gives 12 and
                    // 1000000000 gives 0.93. Math.Round uses banker's rounding by default, and
                    // ToString follows the current culture's decimal separator.
                    generator.InsertHyperlink(Math.Round(item.TotalPhysicalMemory / Math.Pow(1024, 3), 2).ToString());
                    generator.EndRow();
                }

                generator.EndTable();
            }

            // Web applications in SharePoint farm
            if (generator.Options.SharePointOptions.WebApplicationsAndSiteCollections)
            {
                generator.InsertHtml("<h3>" + SharePointStrings.WEB_APPS_AND_SITE_COLLECTIONS + "</h3>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[]
                {
                    new WidthDescription(25, true),
                    new WidthDescription(50, true),
                    new WidthDescription(25, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();

                // insert header row
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.WEB_APP);
                generator.InsertCell();
                generator.Write(SharePointStrings.SITE_COLLECTION);
                generator.InsertCell();
                generator.Write(SharePointStrings.STATUS);
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                // insert content rows
                foreach (var webApp in BaseFarmHelper.WebApps)
                {
                    // Rows come from WebApps and not from WebAppsWithTopology, so no topology is
                    // loaded for web applications here. Each web application gives one row, with
                    // its Url placed in the site collection column.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(webApp.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(webApp.Url);
                    generator.InsertCell();
                    generator.InsertHyperlink(webApp.Status.ToString());
                    generator.EndRow();
                }

                generator.EndTable();
            }

            // Content databases in SharePoint farm
            if (generator.Options.SharePointOptions.ContentDatabases)
            {
                generator.InsertHtml("<h3>" + SharePointStrings.CONTENT_DATABASES + "</h3>");
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.SetStyle(StyleTypes.TableCaption);

                // A single column spanning the full width, since this table lists only names.
                generator.StartTable(new WidthDescription[]
                {
                    new WidthDescription(100, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();

                // insert header row
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.NAME);
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                // insert content rows
                foreach (var contentDb in BaseFarmHelper.ContentDatabases)
                {
                    // ContentDatabases keeps only databases whose Type is Content, filtered from
                    // GetDatabases on its first read. Each database gives a row holding just its
                    // name.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(contentDb.Name);
                    generator.EndRow();
                }

                generator.EndTable();
            }
            // This is reached only when at least one option was set.
            Logger.Info("Farm overview generation finished");
        }

		/// <summary>
		/// Add row in generator
		/// </summary>
		/// <param name="generator">Document generator</param>
		/// <param name="property">Property</param>
		/// <param name="value">Value</param>
		private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
		{
			// Both cells are written with Write rather than InsertHyperlink, unlike the content
			// rows of the later tables, and they take whatever style is current when the row is
			// added.
			generator.InsertCell();
			generator.Write(property);
			generator.InsertCell();
			generator.Write(value);
			generator.EndRow();
		}
	}
}
