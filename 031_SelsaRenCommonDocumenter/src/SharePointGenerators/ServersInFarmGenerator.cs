/*
 * Builds the "servers in farm" section of the document from the server list in FarmHelper.Servers.
 * Generate checks four SharePointOptions flags and then runs each enabled sub-table builder in a
 * fixed order: local admins, processors, disks and installed programs. Each builder walks every
 * server and its child collection and emits one row per child item, prefixed in most tables by the
 * server's display name. A table heading and header row are written only when the first row is
 * found, and each builder opens and closes its own table on the shared DocumentGenerator.
 */
using System;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using System.Globalization;
using SelsaRen.Common.SharePointLoader.Data.Metadata;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
	class ServersInFarmGenerator : Generator
	{
		/// <summary>
		/// Returns before writing anything when all four flags are off. Otherwise the h2 heading is
		/// written and the enabled sub-tables follow in the order checked below, which differs from
		/// the order the methods are declared in.
		/// </summary>
		internal override void Generate(DocumentGenerator generator)
		{
            if (!generator.Options.SharePointOptions.LocalAdmins &&
                !generator.Options.SharePointOptions.ProcessorsInfo &&
                !generator.Options.SharePointOptions.DisksInfo &&
                !generator.Options.SharePointOptions.ProgramsList)
			{
				return;
			}

			Logger.Info("SharePoint servers in farm generation started");

			// The heading is written before any data is examined, so if the flags are on but every
			// server collection is empty, the heading stands alone with no tables under it.
			generator.InsertHtml("<h2>" + SharePointStrings.SERVERS_IN_FARM + "</h2>");

			if (generator.Options.SharePointOptions.LocalAdmins)
			{
				GenerateLocalAdmins(generator);
			}

			if (generator.Options.SharePointOptions.ProcessorsInfo)
			{
				GenerateProcessorsInfo(generator);
			}

            if (generator.Options.SharePointOptions.DisksInfo)
            {
                GenerateDiskLists(generator);
            }

            if (generator.Options.SharePointOptions.ProgramsList)
			{
				GenerateProgramsList(generator);
			}

			Logger.Info("SharePoint servers in farm generation finished");
		}

        /// <summary>
        /// Writes one table covering all servers, with one row per disk. The server name is
        /// repeated on every row of that server, so a server with three disks fills three rows.
        /// </summary>
        private void GenerateDiskLists(DocumentGenerator generator)
        {
            // Records whether the heading and table have been started. It makes the header appear
            // exactly once and keeps EndTable paired with StartTable. Example: servers A with no
            // disks and B with two disks start the table on B's first disk, giving one header row
            // and two data rows.
            bool anyInstalledSoftware = false;

            foreach (ServerMetadata server in FarmHelper.Servers)
            {
                foreach (var disk in server.Disks)
                {
                    if (!anyInstalledSoftware)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h3>" + SharePointStrings.DISKS_LIST + "</h3>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Six columns at 16.66 each sum to 99.96 of the row, inside a table set to
                        // 95.
                        generator.StartTable(new[]
                        {
                            new WidthDescription(16.66, true),
                            new WidthDescription(16.66, true),
                            new WidthDescription(16.66, true),
                            new WidthDescription(16.66, true),
                            new WidthDescription(16.66, true),
                            new WidthDescription(16.66, true)
                        }, new WidthDescription(95, true));
                        // The header row's first cell is opened between SaveStyle and
                        // RestoreStyle, the same bracket each data row uses around its own first
                        // cell.
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.SERVER);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.CAPTION);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.VOLUME_NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SIZE_GB);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.FREE_SPACE_GB);
                        generator.EndRow();

                        // From here on, Table is the style every data row saves and then restores.
                        // The cells after the first in each row are therefore inserted under
                        // Table.
                        generator.SetStyle(StyleTypes.Table);
                        anyInstalledSoftware = true;
                    }

                    // The saved style is reapplied after the first cell of the row is opened in
                    // Table style, so the style stays the same from row to row.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(server.DisplayName);
                    generator.InsertCell();
                    generator.InsertHyperlink(disk.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(disk.Caption);
                    generator.InsertCell();
                    generator.InsertHyperlink(disk.VolumeName);
                    generator.InsertCell();
                    // Size and free space are written with a plain ToString(), so no unit
                    // conversion or rounding happens here; the number appears as stored on the
                    // disk object.
                    generator.InsertHyperlink(disk.Size.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(disk.FreeSpace.ToString());
                    generator.EndRow();
                }
            }

            // Without a single disk on any server, no table was started, so none is ended.
            if (anyInstalledSoftware)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes a two-column table of domain and account name for every local administrator on
        /// every server. It has no server column, so the rows do not show which server an
        /// administrator belongs to.
        /// </summary>
        private void GenerateLocalAdmins(DocumentGenerator generator)
		{
			bool anyInstalledSoftware = false;

			foreach (ServerMetadata server in FarmHelper.Servers)
			{
				foreach (SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server.AdministratorMetadata administrator in server.LocalAdministrators)
				{
					if (!anyInstalledSoftware)
					{
						generator.SetStyle(StyleTypes.Header);
						generator.InsertHtml("<h3>" + SharePointStrings.LICENSE_MAPPING + "</h3>");
						generator.SetStyle(StyleTypes.SecondaryHeader);
						generator.SetStyle(StyleTypes.TableCaption);
						generator.StartTable(new[]
						{
							new WidthDescription(50, true),
							new WidthDescription(50, true)
						}, new WidthDescription(95, true));
						generator.SaveStyle();
						generator.InsertCell();
						generator.RestoreStyle();
						generator.Write(SharePointStrings.DOMAIN);
						generator.InsertCell();
						generator.Write(SharePointStrings.ADMIN);
						generator.EndRow();

						generator.SetStyle(StyleTypes.Table);
						anyInstalledSoftware = true;
					}

					generator.SaveStyle();
					generator.SetStyle(StyleTypes.Table);
					generator.InsertCell();
					generator.RestoreStyle();
					generator.InsertHyperlink(administrator.Domain);

					generator.InsertCell();
					generator.InsertHyperlink(administrator.Name);
					generator.EndRow();
				}
			}

			if (anyInstalledSoftware)
			{
				generator.EndTable();
			}
		}

		/// <summary>
		/// Same lazy-header pattern as the disk table, with one row per processor of each server.
		/// Clock speed, core count and address width are numeric values turned into text with
		/// ToString().
		/// </summary>
		private void GenerateProcessorsInfo(DocumentGenerator generator)
		{
			bool anyInstalledSoftware = false;

			foreach (ServerMetadata server in FarmHelper.Servers)
			{
				foreach (var processor in server.Processors)
				{
					if (!anyInstalledSoftware)
					{
						generator.SetStyle(StyleTypes.Header);
						generator.InsertHtml("<h3>" + SharePointStrings.PROCESSORS_INFO + "</h3>");
						generator.SetStyle(StyleTypes.SecondaryHeader);
						generator.SetStyle(StyleTypes.TableCaption);
						generator.StartTable(new[]
						{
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
						generator.Write(SharePointStrings.SERVER);
						generator.InsertCell();
						generator.Write(SharePointStrings.NAME);
						generator.InsertCell();
						generator.Write(SharePointStrings.MAX_CLOCK_SPEED_GHZ);
						generator.InsertCell();
						generator.Write(SharePointStrings.NUMBER_OF_CORES);
						generator.InsertCell();
						generator.Write(SharePointStrings.CPU_MANUFACTURER);
						generator.InsertCell();
						generator.Write(SharePointStrings.ADDRESS_WIDTH);
						generator.EndRow();

						generator.SetStyle(StyleTypes.Table);
						anyInstalledSoftware = true;
					}

					generator.SaveStyle();
					generator.SetStyle(StyleTypes.Table);
					generator.InsertCell();
					generator.RestoreStyle();
					generator.InsertHyperlink(server.DisplayName);
					generator.InsertCell();
					generator.InsertHyperlink(processor.Name);
					generator.InsertCell();
					generator.InsertHyperlink(processor.MaxClockSpeed.ToString());
					generator.InsertCell();
					generator.InsertHyperlink(processor.NumberOfCores.ToString());
					generator.InsertCell();
					generator.InsertHyperlink(processor.Manufacturer);
					generator.InsertCell();
					generator.InsertHyperlink(processor.AddressWidth.ToString());
					generator.EndRow();
				}
			}

			if (anyInstalledSoftware)
			{
				generator.EndTable();
			}
		}

		/// <summary>
		/// Lists installed software across all servers in a five-column table (5 × 20 = 100).
		/// </summary>
		private void GenerateProgramsList(DocumentGenerator generator)
		{
			bool anyInstalledSoftware = false;

			foreach (ServerMetadata server in FarmHelper.Servers)
			{
				// Servers whose InstalledSoftware is null are skipped and add no rows. They also
				// cannot trigger the heading.
				if (server.InstalledSoftware != null)
				{
					foreach (var installedSoftware in server.InstalledSoftware)
					{
						if (!anyInstalledSoftware)
						{
							generator.SetStyle(StyleTypes.Header);
							generator.InsertHtml("<h3>" + SharePointStrings.INSTALLED_SOFTWARE + "</h3>");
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
							generator.Write(SharePointStrings.SERVER);
							generator.InsertCell();
							generator.Write(SharePointStrings.NAME);
							generator.InsertCell();
							generator.Write(SharePointStrings.VENDOR);
							generator.InsertCell();
							generator.Write(SharePointStrings.VERSION);
							generator.InsertCell();
							generator.Write(SharePointStrings.INSTALL_DATE);
							generator.EndRow();

							generator.SetStyle(StyleTypes.Table);
							anyInstalledSoftware = true;
						}

						generator.SaveStyle();
						generator.SetStyle(StyleTypes.Table);
						generator.InsertCell();
						generator.RestoreStyle();
						generator.InsertHyperlink(server.DisplayName);
						generator.InsertCell();
						generator.InsertHyperlink(installedSoftware.Name);
						generator.InsertCell();
						generator.InsertHyperlink(installedSoftware.Vendor);
						generator.InsertCell();
						generator.InsertHyperlink(installedSoftware.Version);
						generator.InsertCell();
						// The install value is formatted with the current culture, so the same
						// data renders differently on machines with different regional settings.
						generator.InsertHyperlink(installedSoftware.Installed.ToString(CultureInfo.CurrentCulture));
						generator.EndRow();
					}
				}
			}

			if (anyInstalledSoftware)
			{
				generator.EndTable();
			}
		}
	}
}
