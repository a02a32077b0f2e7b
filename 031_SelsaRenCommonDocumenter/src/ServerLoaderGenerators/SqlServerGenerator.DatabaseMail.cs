/*
 * Writes the Database Mail section of a SQL Server report through a DocumentGenerator, using the
 * server loader's Mail object as its source. After a filter check, it emits a summary table with
 * the counts of accounts, configuration values and profiles. Then, for each group that has
 * entries, it writes a list table and one property table per item. Any item whose Script() yields
 * lines also gets a "SQL code" table rendered by GetSqlScript, and each account is followed by
 * DocumentMailServers for its ID. Every table follows the same call order: set the caption style,
 * StartTable, header row, switch to Table style, body rows, EndTable.
 */
using System;
using System.Linq;
using SelsaRen.Common.Deployer.UI;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.OfficeExport;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
    partial class SqlServerGenerator : Generator
    {
        /// <summary>
        /// This is a part of the partial SqlServerGenerator class. It reads the class's Server and
        /// Loader members and writes directly into the given generator, returning nothing.
        /// </summary>
        private void DocumentDatabaseMail(DocumentGenerator generator)
        {
            // When the filter check for the DatabaseMail object type, keyed by the mail object's
            // name, returns false, the method exits before writing anything, so not even the
            // heading appears.
            if(!generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.DatabaseMail, Loader.Mail.Name))
            {
                return;
            }
            generator.InsertHtml("<h3>Database mail</h3>");
            generator.SetStyle(StyleTypes.TableCaption);
            // Two columns at 50 each sit inside a table width of 95, all passed with true; the
            // same layout is reused for every two-column table below.
            generator.StartTable(
                new[] {
                    new WidthDescription(50, true),
                    new WidthDescription(50, true)},
                new WidthDescription(95, true));
            // Every header row in this method opens with SaveStyle, InsertCell, RestoreStyle; the
            // style saved here is the TableCaption style set just above.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Count");
            generator.EndRow();
            // The Table style is set only after the header row has ended, so the header cells keep
            // the caption style and only the body rows use this one.
            generator.SetStyle(StyleTypes.Table);
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.InsertHyperlink("Accounts");
            generator.InsertCell();
            // Counts come from each collection's Count, so an empty group shows 0 here while its
            // detail section below is skipped by its Any() check.
            generator.InsertHyperlink(Loader.Mail.Accounts.Count.ToString());
            generator.EndRow();
            generator.InsertCell();
            generator.InsertHyperlink("Configuration values");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.Mail.ConfigurationValues.Count.ToString());
            generator.EndRow();
            generator.InsertCell();
            generator.InsertHyperlink("Profiles:");
            generator.InsertCell();
            generator.InsertHyperlink(Loader.Mail.Profiles.Count.ToString());
            generator.EndRow();
            generator.EndTable();
            // Only a non-empty account collection gets the list table and the per-account detail;
            // an empty one leaves just the summary row.
            if (Loader.Mail.Accounts.Any())
            {
                generator.InsertHtml("<h4>Accounts</h4>");
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(
                    new[] {
                        new WidthDescription(50, true),
                        new WidthDescription(50, true)},
                    new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Description");
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                // The first pass writes one Name/Description row per account into a single list
                // table.
                foreach (var item in Loader.Mail.Accounts)
                {
                    generator.InsertCell();
                    generator.InsertHyperlink(item.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(item.Description);
                    generator.EndRow();
                }
                generator.EndTable();
                // The second pass builds a separate property table per account, in the same order
                // as the list above.
                foreach (var item in Loader.Mail.Accounts)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(
                        new[] {
                        new WidthDescription(50, true),
                        new WidthDescription(50, true)},
                        new WidthDescription(95, true));
                    // The style saved here is TableCaption; Header is then set for the h5 heading,
                    // and RestoreStyle is called after the first cell, before the Property and
                    // Value labels.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>" + item.Name + "</h5>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);
                    AddPropertyRow(generator, "Description", item.Description);
                    AddPropertyRow(generator, "Display name", item.DisplayName);
                    AddPropertyRow(generator, "Email address", item.EmailAddress);
                    AddPropertyRow(generator, "ID", item.ID.ToString());
                    AddPropertyRow(generator, "Is busy account", item.IsBusyAccount.ToString());
                    // Only the number of mail servers is shown here; DocumentMailServers at the
                    // end of this iteration writes the servers themselves.
                    AddPropertyRow(generator, "Mail servers", item.MailServers.Count.ToString());
                    AddPropertyRow(generator, "Reply to address", item.ReplyToAddress);
                    generator.EndTable();
                    // Script() is called once for this count check and again for the text. When it
                    // returns no lines, the SQL code table and its two line breaks are left out.
                    if (item.Script().Count > 0)
                    {
                        generator.InsertLineBreak();
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[] {
                                new WidthDescription(100, true)},
                            new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("SQL code");
                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        // The script lines are cast to string and joined with Environment.NewLine,
                        // so a script of lines "A" and "B" becomes "A", a newline, then "B" as one
                        // string. GetSqlScript turns that string into HTML with inline styles,
                        // which goes into the single 100-wide cell.
                        generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, item.Script().Cast<string>().ToList()), ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                        generator.EndRow();
                        generator.EndTable();
                        generator.InsertLineBreak();
                    }
                    // This call runs after the account's own tables, so its mail server output
                    // follows the account's SQL code block.
                    DocumentMailServers(generator, item.ID);
                }
            }
            // Configuration values follow the same two-pass pattern as accounts, but nothing is
            // written for an item after its script table.
            if (Loader.Mail.ConfigurationValues.Any())
            {
                generator.InsertHtml("<h4>Configuration values</h4>");
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(
                    new[] {
                        new WidthDescription(50, true),
                        new WidthDescription(50, true)},
                    new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Description");
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                foreach (var item in Loader.Mail.ConfigurationValues)
                {
                    generator.InsertCell();
                    generator.InsertHyperlink(item.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(item.Description);
                    generator.EndRow();
                }
                generator.EndTable();
                // Each configuration value gets its own property table, headed by its name in an
                // h5 element.
                foreach (var item in Loader.Mail.ConfigurationValues)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(
                        new[] {
                        new WidthDescription(50, true),
                        new WidthDescription(50, true)},
                        new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>" + item.Name + "</h5>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);
                    AddPropertyRow(generator, "Description", item.Description);
                    // The value is passed as it stands, like the description, with no conversion.
                    AddPropertyRow(generator, "Value", item.Value);
                    generator.EndTable();
                    if (item.Script().Count > 0)
                    {
                        generator.InsertLineBreak();
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[] {
                                new WidthDescription(100, true)},
                            new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("SQL code");
                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, item.Script().Cast<string>().ToList()), ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                        generator.EndRow();
                        generator.EndTable();
                        generator.InsertLineBreak();
                    }
                }
            }
            // Profiles come last, after accounts and configuration values.
            if (Loader.Mail.Profiles.Any())
            {
                generator.InsertHtml("<h4>Profiles</h4>");
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(
                    new[] {
                        new WidthDescription(50, true),
                        new WidthDescription(50, true)},
                    new WidthDescription(95, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Name");
                generator.InsertCell();
                generator.Write("Description");
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);
                foreach (var item in Loader.Mail.Profiles)
                {
                    generator.InsertCell();
                    // The list table identifies each profile by its ID, while the detail table
                    // below is headed by the profile's name.
                    generator.InsertHyperlink(item.ID.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(item.Description);
                    generator.EndRow();
                }
                generator.EndTable();
                // This detail pass mirrors the accounts pass, but without a mail server section.
                foreach (var item in Loader.Mail.Profiles)
                {
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(
                        new[] {
                        new WidthDescription(50, true),
                        new WidthDescription(50, true)},
                        new WidthDescription(95, true));
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h5>" + item.Name + "</h5>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);
                    AddPropertyRow(generator, "Description", item.Description);
                    // These rows show the ID and the two flag values of the profile, each under
                    // its own label.
                    AddPropertyRow(generator, "ID", item.ID.ToString());
                    // Boolean values are written with ToString, so they appear as "True" or
                    // "False".
                    AddPropertyRow(generator, "Force delete for active profiles", item.ForceDeleteForActiveProfiles.ToString());
                    AddPropertyRow(generator, "Is busy profile", item.IsBusyProfile.ToString());
                    generator.EndTable();
                    if (item.Script().Count > 0)
                    {
                        generator.InsertLineBreak();
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(
                            new[] {
                                new WidthDescription(100, true)},
                            new WidthDescription(95, true));
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("SQL code");
                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        // Rendering here matches the accounts block: the joined lines are
                        // converted through GetSqlScript with inline styles.
                        generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, item.Script().Cast<string>().ToList()), ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                        generator.EndRow();
                        generator.EndTable();
                        // The trailing line break separates this SQL table from the next profile's
                        // property table.
                        generator.InsertLineBreak();
                    }
                }
            }
        }
    }
}
