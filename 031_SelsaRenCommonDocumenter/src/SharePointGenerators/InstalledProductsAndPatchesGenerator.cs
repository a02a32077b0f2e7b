/*
 * Writes the upgrade and migration section of a SharePoint farm document into a DocumentGenerator:
 * an h2 heading followed by up to two tables, chosen by the InstalledProducts and PatchStatus
 * options. Generate checks the options and then calls one helper for each enabled option. Each
 * helper walks every server in FarmHelper.Servers and every entry in that server's
 * SharePointProductsAndPatches. Both tables are built from the same entries and differ only in
 * their columns. Each helper opens its heading and table on the first entry, so a farm with no
 * entries gets no table for that option.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.SharePointGenerators;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
    internal class InstalledProductsAndPatchesGenerator : Generator
    {
        /// <summary>
        /// When both options are on, output goes into the shared generator in call order, so the
        /// installed products table comes before the patch status table.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // With both options off the method returns before logging or writing anything, so not
            // even the h2 heading appears.
            if (!generator.Options.SharePointOptions.InstalledProducts &&
            !generator.Options.SharePointOptions.PatchStatus)
            {
                return;
            }

            Logger.Info("SharePoint upgrade and migration generation started");
            // The h2 is written whenever either option is on, even if no server has any product
            // entry.
            generator.InsertHtml("<h2>" + SharePointStrings.UPGRADE_AND_MIGRATION + "</h2>");

            if (generator.Options.SharePointOptions.InstalledProducts)
            {
                GenerateInstalledProducts(generator);
            }

            if (generator.Options.SharePointOptions.PatchStatus)
            {
                GeneratePatchStatus(generator);
            }

            Logger.Info("SharePoint upgrade and migration generation finished");
        }

        /// <summary>
        /// Emits one row per product entry, with server, product and version columns. The flag
        /// records whether the h3 heading, table and header row exist yet. They are written inside
        /// the loop on the first entry, so no empty table is produced. For example, two servers
        /// with three and zero entries give one heading, one header row and three data rows.
        /// </summary>
        private void GenerateInstalledProducts(DocumentGenerator generator)
        {
            bool areTablesGenerated = false;

            foreach (SharePointLoader.Data.Metadata.ServerMetadata server in FarmHelper.Servers)
            {
                foreach (SharePointLoader.Data.Metadata.Administration.Server.SharePointProductInfo sharePointProduct in server.SharePointProductsAndPatches)
                {
                    if (!areTablesGenerated)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h3>" + SharePointStrings.INSTALLED_PRODUCTS + "</h3>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Three columns of 33.33 each, about a third of the table apiece.
                        generator.StartTable(
                            new WidthDescription[] { new WidthDescription(33.33, true), new WidthDescription(33.33, true), new WidthDescription(33.33, true) },
                            new WidthDescription(95, true));

                        // The header cells are written in the same order as the data cells filled
                        // below.
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.SERVER);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.PRODUCT);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.VERSION);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        areTablesGenerated = true;
                    }
                    // Each data row uses the same sequence before its first cell: save the style,
                    // set Table, insert the cell, restore. Unlike the header, which uses Write,
                    // values go through InsertHyperlink.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(sharePointProduct.Server);
                    generator.InsertCell();
                    generator.InsertHyperlink(sharePointProduct.Product);
                    generator.InsertCell();
                    generator.InsertHyperlink(sharePointProduct.Version);

                    generator.EndRow();
                }
            }

            // EndTable runs only when StartTable ran, which happens only if at least one entry was
            // seen.
            if (areTablesGenerated)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Follows the same pattern as GenerateInstalledProducts over the same entries, but has
        /// five columns that add each entry's SKU name and status. Its heading, table and flag are
        /// its own.
        /// </summary>
        private void GeneratePatchStatus(DocumentGenerator generator)
        {
            bool areTablesGenerated = false;

            foreach (SharePointLoader.Data.Metadata.ServerMetadata server in FarmHelper.Servers)
            {
                foreach (SharePointLoader.Data.Metadata.Administration.Server.SharePointProductInfo sharePointProduct in server.SharePointProductsAndPatches)
                {
                    if (!areTablesGenerated)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h3>" + SharePointStrings.PATCH_STATUS + "</h3>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Five equal columns of 20, one per header cell.
                        generator.StartTable(
                            new WidthDescription[] { new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true)},
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.SERVER);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SKU_NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.PRODUCT);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.VERSION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.STATUS);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        areTablesGenerated = true;
                    }
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(sharePointProduct.Server);
                    generator.InsertCell();
                    generator.InsertHyperlink(sharePointProduct.SkuName);
                    generator.InsertCell();
                    generator.InsertHyperlink(sharePointProduct.Product);
                    generator.InsertCell();
                    generator.InsertHyperlink(sharePointProduct.Version);
                    generator.InsertCell();
                    generator.InsertHyperlink(sharePointProduct.Status);

                    generator.EndRow();
                }
            }

            if (areTablesGenerated)
            {
                generator.EndTable();
            }
        }
    }
}
