/*
 * Writes the user licensing section when the GeneralSettings option is on. The section has a
 * one-row settings table showing whether user license enforcement is enabled, followed by a
 * license mapping table. Both read FarmHelper.FarmMetadata, and each writes nothing when that is
 * null. The mapping table flattens a nested dictionary of web application, then key, then a list
 * of LicenseClaimInfo into one row per claim. The web application name appears only on the first
 * row of each group.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.UserLicensing;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
	class UserLicensingGenerators : Generator
	{
		/// <summary>
		/// The GeneralSettings flag gates the whole section. Once past it, the license mapping is
		/// also always attempted.
		/// </summary>
		internal override void Generate(DocumentGenerator generator)
		{
			if (!generator.Options.SharePointOptions.GeneralSettings)
			{
				return;
			}

			Logger.Info("SharePoint user licensing generation started");

			generator.InsertHtml("<h2>" + SharePointStrings.USER_LICENSING + "</h2>");

			if (generator.Options.SharePointOptions.GeneralSettings)
			{
				GenerateGeneralSettings(generator);
			}

			GenerateLicenseMapping(generator);

			Logger.Info("SharePoint user licensing generation finished");
		}

		private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
		{
			generator.InsertCell();
			generator.Write(property);
			generator.InsertCell();
			generator.Write(value);
			generator.EndRow();
		}

		/// <summary>
		/// Writes a two-column (60/40) property/value table with a single row. Nothing is written
		/// when FarmMetadata is null.
		/// </summary>
		private void GenerateGeneralSettings(DocumentGenerator generator)
		{
			if (FarmHelper.FarmMetadata != null)
			{
				generator.SetStyle(StyleTypes.Header);
				generator.SetStyle(StyleTypes.TableCaption);
				generator.StartTable(new[]
				{
					new WidthDescription(60, true),
					new WidthDescription(40, true),
				}, new WidthDescription(95, true));

				generator.SaveStyle();
				generator.SetStyle(StyleTypes.Header);
				generator.InsertHtml("<h3>" + SharePointStrings.GENERAL_SETTINGS + "</h3>");
				generator.InsertCell();
				generator.RestoreStyle();

				generator.Write(SharePointStrings.PROPERTY);
				generator.InsertCell();
				generator.Write(SharePointStrings.VALUE);
				generator.EndRow();

				generator.SaveStyle();
				generator.SetStyle(StyleTypes.Table);

				// UserLicensingEnabled is a bool, so the value column shows "True" or "False".
				AddPropertyRow(generator, SharePointStrings.USER_LICENSE_ENFORCEMENT_ENABLED, FarmHelper.FarmMetadata.UserLicensingEnabled.ToString());

				generator.EndTable();
			}
		}

		/// <summary>
		/// Builds the mapping table lazily: the heading and header row are written when the first
		/// claim is reached, and EndTable is called only if that happened.
		/// </summary>
		private void GenerateLicenseMapping(DocumentGenerator generator)
		{
			bool anySettings = false;

			// The mapping is shown only when enforcement is enabled. With enforcement off, no
			// table appears even if UserLicensing holds entries.
			if (FarmHelper.FarmMetadata != null && FarmHelper.FarmMetadata.UserLicensingEnabled)
			{
				foreach (KeyValuePair<string, Dictionary<string, List<LicenseClaimInfo>>> webApplication in FarmHelper.FarmMetadata.UserLicensing)
				{
					// Reset for every web application, so its name is printed once at the top of
					// its group of rows.
					bool webApplicationSet = true;

					foreach (KeyValuePair<string, List<LicenseClaimInfo>> userManagement in webApplication.Value)
					{
						foreach (LicenseClaimInfo licenseClaims in userManagement.Value)
						{
							if (!anySettings)
							{
								generator.SetStyle(StyleTypes.Header);
								generator.InsertHtml("<h3>" + SharePointStrings.LICENSE_MAPPING + "</h3>");
								generator.SetStyle(StyleTypes.SecondaryHeader);
								generator.SetStyle(StyleTypes.TableCaption);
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
								generator.Write(SharePointStrings.WEB_APPLICATION);
								generator.InsertCell();
								generator.Write(SharePointStrings.LICENSE);
								generator.InsertCell();
								generator.Write(SharePointStrings.GROUP);
								generator.InsertCell();
								generator.Write(SharePointStrings.ORIGINAL_ISSUER);
								generator.EndRow();

								generator.SetStyle(StyleTypes.Table);
								anySettings = true;
							}

							generator.SaveStyle();
							generator.SetStyle(StyleTypes.Table);
							generator.InsertCell();
							generator.RestoreStyle();
							// Example: web application "A" holding keys k1 and k2 with one claim
							// each yields two rows, "A | k1 | …" and " | k2 | …". The blank cell
							// on the second row comes from webApplicationSet turning false after
							// the first row.
							generator.InsertHyperlink(webApplicationSet ? webApplication.Key : string.Empty);
							generator.InsertCell();
							generator.InsertHyperlink(userManagement.Key);
							generator.InsertCell();
							generator.InsertHyperlink(licenseClaims.FriendlyName);
							generator.InsertCell();
							generator.InsertHyperlink(licenseClaims.OriginalIssuer);
							generator.EndRow();

							webApplicationSet = false;
						}
					}
				}
			}

			// If no claim was found in any web application, no table was opened, so none is ended.
			if (anySettings)
			{
				generator.EndTable();
			}
		}
	}
}
