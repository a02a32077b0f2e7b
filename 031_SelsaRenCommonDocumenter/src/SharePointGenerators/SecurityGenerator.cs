/*
 * Writes the security chapter of a SharePoint farm report into a document through a
 * DocumentGenerator. It reads farm data from the static FarmHelper members FarmMetadata, WebApps
 * and WebService. Generate is the entry point, and the two SharePointOptions flags decide whether
 * the users part, the general security part, or both follow one shared heading. The general
 * security part writes managed accounts, then calls service accounts, password change settings,
 * authentication providers, antivirus and blocked file types in that order. The list sections
 * start their heading and table lazily on the first row, so a null or empty source writes nothing,
 * while the two property tables build their rows with AddPropertyRow.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Logging;
using System.Globalization;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
    /// <summary>
    /// Generator for the security chapter; it declares no fields, so every section reads the shared
    /// FarmHelper state afresh on each call.
    /// </summary>
    class SecurityGenerator : Generator
    {
        /// <summary>
        /// Called with the document being built; writes the chapter heading once and then the
        /// enabled parts, users before general security.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            // With both flags off nothing is logged or written, not even the SECURITY heading.
            if (!generator.Options.SharePointOptions.Users && !generator.Options.SharePointOptions.GeneralSecurity)
            {
                return;
            }

            Logger.Info("SharePoint security generation started");
            // The h2 heading is written as soon as either flag is on, even if the data behind it
            // turns out null or empty; for example, Users on with no farm administrators yields
            // only this heading.
            generator.InsertHtml("<h2>" + SharePointStrings.SECURITY + "</h2>");
            if (generator.Options.SharePointOptions.Users)
            {
                GenerateUsers(generator);
            }
            // The two checks are independent, so with both flags on both parts follow the one
            // heading.
            if (generator.Options.SharePointOptions.GeneralSecurity)
            {
                GenerateGeneralSecurity(generator);
            }
            Logger.Info("SharePoint security generation finished");
        }

        /// <summary>
        /// Add property row to table
        /// </summary>
        /// <param name="generator">The generator that generates the document</param>
        /// <param name="property">The property</param>
        /// <param name="value">The value</param>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            // Writes one row of a two-column property table: the name cell, the value cell, then
            // EndRow. The caller must already have started the table and written its header row.
            // This method sets no style of its own and writes the value string unchanged.
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// Generates antivirus section
        /// </summary>
        /// <param name="generator">The generator that generates the document</param>
        private void GenerateAntivirus(DocumentGenerator generator)
        {
            // The whole table, heading included, is skipped when WebService is null. Each row
            // reads one field of WebService.AntivirusSettings and turns it into text with
            // ToString, so booleans and numbers appear in their default string form.
            if (FarmHelper.WebService != null)
            {
                // Here the style calls and StartTable come before the h4 heading. The heading is
                // written after SaveStyle and before the first cell, and the password change table
                // uses the same order.
                generator.SetStyle(StyleTypes.Header);
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h4>" + SharePointStrings.ANTIVIRUS + "</h4>");
                generator.InsertCell();
                // RestoreStyle after the first InsertCell returns to the style saved just after
                // StartTable, and the header labels are written in that style.
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();
                // Data rows use the Table style set here; AddPropertyRow does not change it.
                generator.SetStyle(StyleTypes.Table);
                AddPropertyRow(generator, SharePointStrings.INFECTED_DOCUMENTS_DOWNLOAD,
                    FarmHelper.WebService.AntivirusSettings.AllowDownload.ToString());
                AddPropertyRow(generator, SharePointStrings.ALLOW_QUARANTINED_FILE_DOWNLOAD,
                    FarmHelper.WebService.AntivirusSettings.AllowQuarantinedFileDownload.ToString());
                AddPropertyRow(generator, SharePointStrings.CLEANING_ENABLED,
                    FarmHelper.WebService.AntivirusSettings.CleaningEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.DOWNLOAD_SCAN_ENABLED,
                    FarmHelper.WebService.AntivirusSettings.DownloadScanEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.NUMBER_OF_THREADS,
                    FarmHelper.WebService.AntivirusSettings.NumberOfThreads.ToString());
                AddPropertyRow(generator, SharePointStrings.SKIP_SEARCH_CRAWL,
                    FarmHelper.WebService.AntivirusSettings.SkipSearchCrawl.ToString());
                AddPropertyRow(generator, SharePointStrings.UPLOAD_SCAN_ENABLED,
                    FarmHelper.WebService.AntivirusSettings.UploadScanEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.VENDOR_UPDATE_COUNT,
                    FarmHelper.WebService.AntivirusSettings.VendorUpdateCount.ToString());
                AddPropertyRow(generator, SharePointStrings.TIMEOUT,
                    FarmHelper.WebService.AntivirusSettings.Timeout.ToString());
                // Nine property rows are written before the table is closed; the count is fixed
                // and does not depend on the data.
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates authentication providers
        /// </summary>
        /// <param name="generator">The generator that generates the document</param>
        private void GenerateAuthenticationProviders(DocumentGenerator generator)
        {
            // Tracks whether the heading, table and header row have been written, so they appear
            // once and only if some web app has at least one IisSettings entry; it also decides
            // whether EndTable is needed at the end.
            bool sectionGenerated = false;
            // This section is gated on WebApps being non-null, since it reads only WebApps and
            // their IisSettings.
            if (FarmHelper.WebApps != null)
            {
                // Each web app adds one row per IisSettings entry; two web apps with two and one
                // entries give one header row and three data rows.
                foreach (var webApp in FarmHelper.WebApps)
                {
                    //authentication providers:
                    foreach (var kvp in webApp.IisSettings)
                    {
                        if (!sectionGenerated)
                        {
                            generator.SetStyle(StyleTypes.Header);
                            // The heading uses the AUTHENTICATION_PROVIDERS string, so this table
                            // is titled apart from the service-accounts table written just before it.
                            generator.InsertHtml("<h4>" + SharePointStrings.AUTHENTICATION_PROVIDERS + "</h4>");
                            // Header style is set for the h4 heading, then SecondaryHeader and
                            // TableCaption are set before StartTable. The style saved right after
                            // StartTable is restored after the first header cell.
                            generator.SetStyle(StyleTypes.SecondaryHeader);
                            generator.SetStyle(StyleTypes.TableCaption);
                            // Ten columns of width 10 each, summing to 100, inside an overall
                            // width of 95.
                            generator.StartTable(new WidthDescription[] {
                    new WidthDescription(10, true),
                    new WidthDescription(10, true),
                    new WidthDescription(10, true),
                    new WidthDescription(10, true),
                    new WidthDescription(10, true),
                    new WidthDescription(10, true),
                    new WidthDescription(10, true),
                    new WidthDescription(10, true),
                    new WidthDescription(10, true),
                    new WidthDescription(10, true) }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(SharePointStrings.WEB_APPLICATION_NAME);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.ZONE_NAME);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.WEB_APPLICATION_URL);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.AUTHENTICATION);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.ALLOW_ANONYMOUS_ACCESS);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.CLIENT_INTERGATION_ENABLED);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.REQUIRE_USE_REMOTE_INTERFACES_PERMISSION);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.WINDOWS_AUTHENTICATION_ENABLED);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.USE_INTEGRATED_WINDOWS_AUTHENTICATION);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.INTEGRATED_WINDOWS_AUTHENTICATION_TYPE);
                            generator.EndRow();
                            generator.SetStyle(StyleTypes.Table);
                            sectionGenerated = true;
                        }
                        // Per-row style handling: the current style is saved, Table is set for the
                        // first cell and then restored. The other list sections use the same
                        // pattern.
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        // Every data cell is written with InsertHyperlink rather than Write, and
                        // the web app's DisplayName and Url repeat on each of its rows.
                        generator.InsertHyperlink(webApp.DisplayName);
                        generator.InsertCell();
                        // The entry's key fills the zone column through ToString; the remaining
                        // cells come from the entry's value.
                        generator.InsertHyperlink(kvp.Key.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(webApp.Url);
                        generator.InsertCell();
                        generator.InsertHyperlink(kvp.Value.AuthenticationModeName);
                        generator.InsertCell();
                        // Booleans are shown through ToString, while AuthenticationModeName and
                        // IntegratedWindowsAuthenticationType are passed as they are.
                        generator.InsertHyperlink(kvp.Value.AllowAnonymous.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(kvp.Value.EnableClientIntegration.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(kvp.Value.ClientObjectModelRequiresUseRemoteAPIsPermission.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(kvp.Value.WindowsAuthenticationEnabled.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(kvp.Value.UseWindowsIntegratedAuthentication.ToString());
                        generator.InsertCell();
                        generator.InsertHyperlink(kvp.Value.IntegratedWindowsAuthenticationType);
                        generator.EndRow();
                    }
                }
            }
            // EndTable runs only when StartTable ran, which keeps the start and end calls paired.
            if (sectionGenerated)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates blocked file types
        /// </summary>
        /// <param name="generator">The generator that generates the document</param>
        private void GenerateBlockedFileTypes(DocumentGenerator generator)
        {
            // Same lazy pattern as the other lists: no heading or table is written unless at least
            // one web app has at least one blocked extension.
            bool sectionGenerated = false;
            if (FarmHelper.WebApps != null)
            {
                foreach (var webApp in FarmHelper.WebApps)
                {
                    // One row per extension per web app, so a web app with 3 blocked extensions
                    // yields 3 rows, each repeating its name.
                    foreach (string fileType in webApp.BlockedFileExtensions)
                    {
                        if (!sectionGenerated)
                        {
                            generator.SetStyle(StyleTypes.Header);
                            generator.InsertHtml("<h4>" + SharePointStrings.BLOCKED_FILE_TYPES + "</h4>");
                            generator.SetStyle(StyleTypes.SecondaryHeader);
                            generator.SetStyle(StyleTypes.TableCaption);
                            // Two columns, 60 and 40, inside an overall width of 95.
                            generator.StartTable(new WidthDescription[] {
                    new WidthDescription(60, true),
                    new WidthDescription(40, true) }, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(SharePointStrings.WEB_APPLICATION);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.EXTENSION);
                            generator.EndRow();
                            generator.SetStyle(StyleTypes.Table);
                            sectionGenerated = true;
                        }
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        // Uses Name here, while the authentication providers table shows
                        // DisplayName.
                        generator.InsertHyperlink(webApp.Name);
                        generator.InsertCell();
                        generator.InsertHyperlink(fileType);
                        generator.EndRow();
                    }
                }
            }
            if (sectionGenerated)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates general security section
        /// </summary>
        /// <param name="generator">The generator that generates the document</param>
        private void GenerateGeneralSecurity(DocumentGenerator generator)
        {
            // Set once the managed-accounts table begins. The GENERAL_SECURITY h3 heading is
            // written inside the same first-row branch, so it appears only if at least one managed
            // account exists.
            bool sectionGenerated = false;
            // When FarmMetadata is null the method writes nothing, and the five subsections called
            // at its end are skipped too. That includes the ones that read WebApps or WebService
            // instead of FarmMetadata.
            if (FarmHelper.FarmMetadata != null)
            {
                // The null check is on ManagedAccounts, the collection the loop enumerates.
                if (FarmHelper.FarmMetadata.ManagedAccounts != null)
                {
                    foreach (var managedAccount in FarmHelper.FarmMetadata.ManagedAccounts)
                    {
                        if (!sectionGenerated)
                        {
                            generator.SetStyle(StyleTypes.Header);
                            generator.InsertHtml("<h3>" + SharePointStrings.GENERAL_SECURITY + "</h3>");
                            generator.InsertHtml("<h4>" + SharePointStrings.MANAGED_ACCOUNTS + "</h4>");
                            generator.SetStyle(StyleTypes.SecondaryHeader);
                            generator.SetStyle(StyleTypes.TableCaption);
                            // Four columns of 25 each, summing to 100.
                            generator.StartTable(new WidthDescription[] {
                    new WidthDescription(25, true),
                   new WidthDescription(25, true),
                   new WidthDescription(25, true),
                   new WidthDescription(25, true)}, new WidthDescription(95, true));
                            generator.SaveStyle();
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write(SharePointStrings.USERNAME);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.AUTOMATIC_CHANGE);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.LAST_CHANGE);
                            generator.InsertCell();
                            generator.Write(SharePointStrings.NEXT_PASSWORD_CHANGE);
                            generator.EndRow();
                            generator.SetStyle(StyleTypes.Table);
                            sectionGenerated = true;
                        }
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.InsertHyperlink(managedAccount.Username);
                        generator.InsertCell();
                        // AutomaticChange is shown through ToString, so it appears in its default
                        // string form.
                        generator.InsertHyperlink(managedAccount.AutomaticChange.ToString());
                        generator.InsertCell();
                        // Both times are formatted with the current culture, so the text depends
                        // on the regional settings of the machine that builds the document.
                        generator.InsertHyperlink(managedAccount.PasswordLastChanged.ToString(CultureInfo.CurrentCulture));
                        generator.InsertCell();
                        generator.InsertHyperlink(managedAccount.NextChangeTime.ToString(CultureInfo.CurrentCulture));
                        generator.EndRow();
                    }
                }

                // Closes the managed-accounts table before any subsection starts its own table.
                if (sectionGenerated)
                {
                    generator.EndTable();
                }

                // Subsections run in this fixed order whether or not any managed account was
                // found; each one does its own null checks and writes its own heading.
                GenerateServiceAccounts(generator);
                GeneratePasswordChangeSettings(generator);
                GenerateAuthenticationProviders(generator);
                GenerateAntivirus(generator);
                GenerateBlockedFileTypes(generator);
            }
        }

        /// <summary>
        /// Generates password change settings section
        /// </summary>
        /// <param name="generator">The generator that generates the document</param>
        private void GeneratePasswordChangeSettings(DocumentGenerator generator)
        {
            // The table is written whenever FarmMetadata is non-null, always with all four rows;
            // unlike the list sections, there is no emptiness check.
            if (FarmHelper.FarmMetadata != null)
            {
                generator.SetStyle(StyleTypes.Header);
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h4>" + SharePointStrings.PASSWORD_CHANGE_SETTINGS + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                // The address is passed directly as the value, while the three numeric settings
                // below go through ToString.
                AddPropertyRow(generator, SharePointStrings.NOTIFICATION_MAIL_ADDRESS,
                    FarmHelper.FarmMetadata.PasswordChangeEmailAddress);
                AddPropertyRow(generator, SharePointStrings.DAYS_BEFORE_PASSWORD_EXPIRATION_TO_SEND_EMAIL,
                    FarmHelper.FarmMetadata.DaysBeforePasswordExpirationToSendEmail.ToString());
                AddPropertyRow(generator, SharePointStrings.PASSWORD_CHANGE_GUARD_TIME,
                    FarmHelper.FarmMetadata.PasswordChangeGuardTime.ToString());
                AddPropertyRow(generator, SharePointStrings.PASSWORD_CHANGE_MAXIMUM_TRIES,
                    FarmHelper.FarmMetadata.PasswordChangeMaximumTries.ToString());
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates service accounts section
        /// </summary>
        /// <param name="generator">The generator that generates the document</param>
        private void GenerateServiceAccounts(DocumentGenerator generator)
        {
            // Heading and table are written on the first service account only; a null FarmMetadata
            // or ServiceAccounts, or an empty list, writes nothing.
            bool sectionGenerated = false;
            if (FarmHelper.FarmMetadata != null && FarmHelper.FarmMetadata.ServiceAccounts != null)
            {
                foreach (var serviceAccount in FarmHelper.FarmMetadata.ServiceAccounts)
                {
                    if (!sectionGenerated)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.SERVICE_ACCOUNTS + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Three columns of 33.33 each, totalling 99.99, inside an overall width of
                        // 95.
                        generator.StartTable(new WidthDescription[] {
                    new WidthDescription(33.33d, true),
                   new WidthDescription(33.33d, true),
                   new WidthDescription(33.33d, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.COMPONENT);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.ACCOUNT);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.ACCOUNT_TYPE);
                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        sectionGenerated = true;
                    }
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    // The component column takes the account's combined category-and-title value
                    // as it is; the identity type is shown through ToString.
                    generator.InsertHyperlink(serviceAccount.CombinedSeviceCategoryAndTitle);
                    generator.InsertCell();
                    generator.InsertHyperlink(serviceAccount.Username);
                    generator.InsertCell();
                    generator.InsertHyperlink(serviceAccount.CurrentIdentityType.ToString());
                    generator.EndRow();
                }
            }
            if (sectionGenerated)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generates users section
        /// </summary>
        /// <param name="generator">The generator that generates the document</param>
        private void GenerateUsers(DocumentGenerator generator)
        {
            // Also controls the USERS h3 heading: with no farm administrators, neither that
            // heading nor the table appears.
            bool sectionGenerated = false;
            if (FarmHelper.FarmMetadata != null && FarmHelper.FarmMetadata.FarmAdministrators != null)
            {
                foreach (var user in FarmHelper.FarmMetadata.FarmAdministrators)
                {
                    if (!sectionGenerated)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h3>" + SharePointStrings.USERS + "</h3>");
                        generator.InsertHtml("<h4>" + SharePointStrings.FARM_ADMINISTRATORS + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Two equal columns hold the login name and the full name.
                        generator.StartTable(new WidthDescription[] {
                    new WidthDescription(50, true),
                   new WidthDescription(50, true)
                }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.LOGIN_NAME);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.FULL_NAME);
                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        sectionGenerated = true;
                    }
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    // One row per farm administrator, in enumeration order, with both values
                    // passed as they are.
                    generator.InsertHyperlink(user.LoginName);
                    generator.InsertCell();
                    generator.InsertHyperlink(user.Name);
                    generator.EndRow();
                }
            }
            if (sectionGenerated)
            {
                generator.EndTable();
            }
        }
    }
}
