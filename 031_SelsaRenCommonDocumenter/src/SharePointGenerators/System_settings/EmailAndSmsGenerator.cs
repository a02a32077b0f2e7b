/*
 * Writes the email and SMS section of a generated document: a heading, then a table of outgoing
 * mail settings for each web application, a table of incoming email service settings followed by
 * its own table of safe email servers, and a table of SMS account details for administration web
 * applications. Values come from the farm metadata and web application list exposed by FarmHelper.
 * The list-driven tables are opened lazily on the first row, so an empty source adds neither
 * heading nor table. All output goes through the DocumentGenerator passed in, and style is set,
 * saved and restored in a fixed order around cell insertion.
 */
using System.Text;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.Documenter.SharePointGenerators.FarmSecurity;
using System.Linq;

namespace SelsaRen.Common.Documenter.SharePointGenerators.System_settings
{
    /// <summary>
    /// Produces the email and SMS part of the system settings documentation.
    /// </summary>
    class EmailAndSmsGenerator : Generator
    {
        /// <summary>
        /// Writes the section heading, then the outgoing, incoming and mobile account blocks in
        /// that order.
        /// </summary>
        internal override void Generate(Helpers.DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>" + SharePointStrings.EMAIL_AND_SMS + "</h3>");

            GenerateOutgoingEmailSettings(generator);
            GenerateIncomingEmailSettings(generator);
            GenerateMobileAccount(generator);
        }

        #region Private methods

        /// <summary>
        /// Writes one two-cell row of a property name and its value, using whatever style is
        /// current, and closes the row.
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);

            generator.InsertCell();
            generator.Write(value);

            generator.EndRow();
        }

        /// <summary>
        /// Documents the farm's incoming email service as a property/value table, then lists its
        /// safe servers; writes nothing when the service is absent.
        /// </summary>
        private void GenerateIncomingEmailSettings(DocumentGenerator generator)
        {
            // The first service with this type name is cast with "as", so a missing entry or one
            // of another type both yield null.
            IncomingEmailService service =
                FarmHelper.FarmMetadata.Services.FirstOrDefault(s => s.TypeName == "Microsoft SharePoint Foundation Incoming E-Mail") as
                IncomingEmailService;

            if (service != null)
            {
                generator.SetStyle(StyleTypes.Header);
                generator.SetStyle(StyleTypes.TableCaption);
                // Two columns of 70% and 30% within a table that is 95% wide.
                generator.StartTable(new WidthDescription[] { new WidthDescription(70, true), new WidthDescription(30, true) }, new WidthDescription(95, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h4>" + SharePointStrings.INCOMING_EMAIL_SETTINGS + "</h4>");

                generator.InsertCell();
                // The style saved after the caption style was set is restored once the first
                // header cell exists, so both header cells use it.
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);

                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);

                generator.EndRow();
                // Saves the header style before switching to the table style for the property
                // rows.
                generator.SaveStyle();

                generator.SetStyle(StyleTypes.Table);
                AddPropertyRow(generator, SharePointStrings.DISPLAY_NAME, service.DisplayName);
                AddPropertyRow(generator, SharePointStrings.INCOMING_EMAIL_ENABLED, service.Enabled.ToString());
                AddPropertyRow(generator, SharePointStrings.AUTOMATIC_SETTINGS_MODE, service.UseAutomaticSettings.ToString());
                AddPropertyRow(generator, SharePointStrings.DIRECTORY_MANAGEMENT_SERVICE_ENABLED, service.UseDirectoryManagementService.ToString());
                AddPropertyRow(generator, SharePointStrings.REMOTE_DIRECTORY_MANAGEMENT_SERVICE_ENABLED, service.RemoteDirectoryManagementService.ToString());
                AddPropertyRow(generator, SharePointStrings.SMTP_MAIL_SERVER_FOR_INCOMING_MAIL, service.ServerAddress);
                // Authenticated-only is shown as True exactly when the IP restriction list is
                // empty; a list of two servers shows False here and True for restrictions enabled
                // below.
                AddPropertyRow(generator, SharePointStrings.ACCEPT_MESSAGES_FROM_AUTHENTICATED_USERS_ONLY, (service.IPRestrictionList.Count == 0).ToString());
                AddPropertyRow(generator, SharePointStrings.ALLOW_CREATION_OF_DISTRIBUTION_GROUPS_FROM_SHAREPOINT_SITES, service.DistributionGroupsEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.INCOMING_EMAIL_SERVER_DISPLAY_ADDRESS, service.ServerDisplayAddress);
                AddPropertyRow(generator, SharePointStrings.EMAIL_DROP_FOLDER, service.DropFolder);
                AddPropertyRow(generator, SharePointStrings.IP_RESTRICTIONS_ENABLED, (service.IPRestrictionList.Count > 0).ToString());
                // Entries are joined with a comma and space, so a list holding a and b shows "a,
                // b".
                AddPropertyRow(generator, SharePointStrings.IP_RESTRICTIONS, service.IPRestrictionList != null ? string.Join(", ", service.IPRestrictionList.ToArray()) : string.Empty);

                generator.EndTable();

                // Called after EndTable, so the safe servers form a separate table under their own
                // heading.
                GenerateSafeEmailServers(generator, service);
            }
        }

        /// <summary>
        /// Lists the outbound SMS account of every administration web application in a URL/username
        /// table; other web applications are skipped.
        /// </summary>
        private void GenerateMobileAccount(DocumentGenerator generator)
        {
            // Becomes true once the heading and header row are written, so they appear once and
            // EndTable runs only if a table was started.
            bool exists = false;

            foreach (WebApplicationMetadata webApp in FarmHelper.WebApps)
            {
                if (webApp is AdministrationWebApplicationMetadata)
                {
                    if (!exists)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.MOBILE_ACCOUNT + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(new WidthDescription[] { new WidthDescription(60, true), new WidthDescription(40, true) }, new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();

                        generator.Write(SharePointStrings.URL_MESSAGE_SERVICE);

                        generator.InsertCell();
                        generator.Write(SharePointStrings.USERNAME);

                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        exists = true;
                    }

                    // The "is" check above guarantees this cast is not null.
                    var sendTextMessageRegionalSettings = webApp as AdministrationWebApplicationMetadata;
                    var userName = string.Empty;
                    var url = string.Empty;

                    // Without an SMS account both cells stay empty strings, yet the row is still
                    // written.
                    if (sendTextMessageRegionalSettings.OutboundSmsServiceAccount != null)
                    {
                        userName = sendTextMessageRegionalSettings.OutboundSmsServiceAccount.UserId;
                        url = sendTextMessageRegionalSettings.OutboundSmsServiceAccount.ServiceUrl;
                    }

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(url);
                    
                    generator.InsertCell();
                    generator.InsertHyperlink(userName);
                    
                    generator.EndRow();
                }
            }

            // When no administration web application exists, no table was started and none is
            // ended.
            if (exists)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes one row per web application with its name, outbound SMTP server, sender and
        /// reply-to addresses and character set name.
        /// </summary>
        private void GenerateOutgoingEmailSettings(DocumentGenerator generator)
        {
            // Guards the one-time heading and header row; it also keeps EndTable from running when
            // the web application list is empty.
            bool exists = false;

            foreach (WebApplicationMetadata webApp in FarmHelper.WebApps)
            {
                if (!exists)
                {
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h4>" + SharePointStrings.OUTGOING_EMAIL_SETTINGS + "</h4>");
                    generator.SetStyle(StyleTypes.SecondaryHeader);
                    generator.SetStyle(StyleTypes.TableCaption);
                    // Five equal 20% columns, summing to the full width of a table that is 95%
                    // wide.
                    generator.StartTable(new WidthDescription[] {
                                         new WidthDescription(20, true), 
                                         new WidthDescription(20, true), 
                                         new WidthDescription(20, true), 
                                         new WidthDescription(20, true), 
                                         new WidthDescription(20, true) }, new WidthDescription(95, true));
                    generator.SaveStyle();

                    generator.InsertCell();
                    generator.RestoreStyle();

                    generator.Write(SharePointStrings.WEB_APPLICATION);

                    generator.InsertCell();
                    generator.Write(SharePointStrings.OUTBOUND_SMTP_SERVER);

                    generator.InsertCell();
                    generator.Write(SharePointStrings.FROM_ADDRESS);

                    generator.InsertCell();
                    generator.Write(SharePointStrings.REPLY_TO_ADDRESS);

                    generator.InsertCell();
                    generator.Write(SharePointStrings.CHARACTER_SET);

                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    exists = true;
                }

                // Each data row saves the current style, switches to table style, and restores
                // after the first cell is inserted.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(webApp.DisplayName);

                generator.InsertCell();
                // A web application without an outbound mail service instance gets an empty server
                // cell.
                generator.InsertHyperlink(webApp.OutboundMailServiceInstance != null ? webApp.OutboundMailServiceInstance.ServerName : string.Empty);

                generator.InsertCell();
                generator.InsertHyperlink(webApp.OutboundMailSenderAddress);

                generator.InsertCell();
                generator.InsertHyperlink(webApp.OutboundMailReplyToAddress);

                generator.InsertCell();
                // Encoding.GetEncoding maps the stored code page number to a .NET encoding and
                // shows its display name; a code page the runtime does not support makes this call
                // throw.
                generator.InsertHyperlink(Encoding.GetEncoding(webApp.OutboundMailCodePage).EncodingName);

                generator.EndRow();
            }

            if (exists)
                generator.EndTable();
        }

        /// <summary>
        /// Lists every entry of the incoming service's IP restriction list in a one-column table,
        /// one server per row.
        /// </summary>
        private void GenerateSafeEmailServers(DocumentGenerator generator, IncomingEmailService incomingService)
        {
            bool exists = false;
            // An empty list leaves the loop body unrun, so neither heading nor table is written.
            foreach (string server in incomingService.IPRestrictionList)
            {
                if (!exists)
                {
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>" + SharePointStrings.SAFE_EMAIL_SERVERS + "</h5>");
                    generator.SetStyle(StyleTypes.SecondaryHeader);
                    generator.SetStyle(StyleTypes.TableCaption);
                    // A single column taking the whole width of a table that is 95% wide.
                    generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));
                    generator.SaveStyle();

                    generator.InsertCell();
                    generator.RestoreStyle();

                    generator.Write(SharePointStrings.IP_NAME);

                    generator.EndRow();

                    generator.SetStyle(StyleTypes.Table);

                    exists = true;
                }

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(server);

                generator.EndRow();
            }

            // Ends the table only when at least one server row was written.
            if (exists)
                generator.EndTable();
        }
        #endregion
    }
}
