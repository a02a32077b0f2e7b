/*
 * Writes the security part of a SQL Server document: the mail servers of one mail account, one
 * audit's server audit specification, the filtered lists of server audit specifications, logins,
 * server roles and server triggers, and the service master key. Each method reads objects from
 * Loader and drives the shared DocumentGenerator, which holds a current style and an open table.
 * Every table is built in the same order: caption style, StartTable, a header row between
 * SaveStyle and RestoreStyle, Table style for the property rows, then EndTable. The list methods
 * first write a summary table of names and then one property table per object, followed by a
 * one-column SQL code table whenever the object's Script() has lines. The login and role sections
 * then call GenerateCredentials, GenerateRoles and GeneratePermissions with the object's name.
 */
using System;
using System.Linq;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
    internal partial class SqlServerGenerator : Generator
    {
        /// <summary>
        /// Document the SQL Server mail servers
        /// </summary>
        /// <param name="accountId">The mail account ID</param>
        private void DocumentMailServers(DocumentGenerator generator, int accountId)
        {
            // Every mail account is scanned instead of stopping at the first match, so an unknown
            // accountId writes nothing and two accounts sharing an ID would both be documented.
            foreach (MailAccount account in Loader.Mail.Accounts)
            {
                if (account.ID == accountId)
                {
                    // Each server of the matching account gets its own property table, and a SQL
                    // code table after it when it has script lines.
                    foreach (MailServer mailServer in account.MailServers)
                    {
                        //Table
                        generator.SetStyle(StyleTypes.TableCaption);
                        // Two columns of width 50 each hold property names and values, and the
                        // table as a whole is given the width 95.
                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

                        //Header
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The heading is written while the Header style is active and before the
                        // first cell is opened; RestoreStyle below switches back to the caption
                        // style saved above for the Property and Value labels.
                        generator.InsertHtml("<h6>" + mailServer.ServerType + "</h6>");
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        //Properties
                        generator.SetStyle(StyleTypes.Table);
                        // From here every row uses the Table style; flags and numbers are turned
                        // into text with ToString, so a true flag shows as True.
                        AddPropertyRow(generator, "Enable ssl", mailServer.EnableSsl.ToString());
                        AddPropertyRow(generator, "No credential change", mailServer.NoCredentialChange.ToString());
                        AddPropertyRow(generator, "Port", mailServer.Port.ToString());
                        AddPropertyRow(generator, "Server type", mailServer.ServerType);
                        AddPropertyRow(generator, "Use default credential", mailServer.UseDefaultCredentials.ToString());
                        // ServerType and UserName are passed without conversion, unlike the other
                        // values in this table.
                        AddPropertyRow(generator, "User name", mailServer.UserName);

                        // The property table is closed before the script check, so the SQL code
                        // table starts as a table of its own.
                        generator.EndTable();

                        //Create script
                        if (mailServer.Script().Count > 0)
                        {
                            // Reached only when Script() returned at least one line; with an empty
                            // script the property table gets no following break and no code table.
                            generator.InsertLineBreak();

                            //Table
                            generator.SetStyle(StyleTypes.TableCaption);
                            // A single column of width 100 holds the whole script in one cell.
                            generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                            //Header
                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);
                            // The header cell carries only the SQL code label; unlike the property
                            // tables, no HTML heading is inserted here.
                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write("SQL code");
                            generator.EndRow();

                            //Properties
                            generator.SetStyle(StyleTypes.Table);
                            generator.InsertCell();
                            // The script lines are cast to string and joined with
                            // Environment.NewLine, so lines A and B become one text with a line
                            // break between them, and the result of GetSqlScript is inserted as
                            // HTML into the cell. A non-string element makes Cast throw
                            // InvalidCastException.
                            generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, mailServer.Script().Cast<string>().ToList()) ));
                            generator.EndRow();

                            generator.EndTable();
                            // The trailing break separates this script from the table of the next
                            // mail server.
                            generator.InsertLineBreak();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Document the SQL Server audit specifications
        /// </summary>
        /// <param name="auditId">The audit ID</param>
        private void DocumentServerAuditSpecification(DocumentGenerator generator, int auditId)
        {
            // All audits are scanned for the given ID; an unmatched ID writes nothing, not even a
            // heading.
            foreach (Audit audit in Loader.Audits)
            {
                // Each audit whose ID equals auditId is documented in full, and the loop continues
                // after a match.
                if (audit.ID == auditId)
                {
                    //Table                    
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

                    //Header
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    // The heading and every row below read the audit's ServerAuditSpecification,
                    // so the audit has to have one; its AuditName labels the table at heading
                    // level 5.
                    generator.InsertHtml("<h5>" + audit.ServerAuditSpecification.AuditName + "</h5>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();

                    //Properties
                    generator.SetStyle(StyleTypes.Table);
                    AddPropertyRow(generator, "Audit name", audit.ServerAuditSpecification.AuditName);
                    AddPropertyRow(generator, "Create date", audit.ServerAuditSpecification.CreateDate.ToString());
                    AddPropertyRow(generator, "Date last modified", audit.ServerAuditSpecification.DateLastModified.ToString());
                    AddPropertyRow(generator, "Enabled", audit.ServerAuditSpecification.Enabled.ToString());
                    AddPropertyRow(generator, "Guid", audit.ServerAuditSpecification.Guid.ToString());
                    AddPropertyRow(generator, "ID", audit.ServerAuditSpecification.ID.ToString());

                    generator.EndTable();

                    //Create script
                    if (audit.Script().Count > 0)
                    {
                        // Unlike the properties above, the script tested and shown in this block
                        // is the audit's own Script(), not the one of its specification.
                        generator.InsertLineBreak();

                        //Table
                        generator.SetStyle(StyleTypes.TableCaption);
                        generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                        //Header
                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("SQL code");
                        generator.EndRow();

                        //Properties
                        generator.SetStyle(StyleTypes.Table);
                        generator.InsertCell();
                        // The script text is built the same way as for mail servers, here from the
                        // audit's lines.
                        generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, audit.Script().Cast<string>().ToList())));
                        generator.EndRow();

                        generator.EndTable();
                        generator.InsertLineBreak();
                    }
                }
            }
        }

        /// <summary>
        /// Document the SQL Server audit specification list 
        /// </summary>
        /// <param name="generator">The document generator</param>
        private void DocumentServerAuditSpecifications(DocumentGenerator generator)
        {
            // The section heading is written unconditionally, so an empty or fully filtered list
            // still produces the heading and a summary table with only its header row.
            generator.InsertHtml("<h3>Server audit specifications</h3>");

            //Table
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

            //Header
            generator.SaveStyle();
            // No Header style is set between SaveStyle and RestoreStyle here, so the Name and
            // Enabled labels are written in the caption style set above.
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Enabled");
            generator.EndRow();


            generator.SetStyle(StyleTypes.Table);
            // Where is deferred: the filter does not run here but each time the sequence is
            // enumerated, so both loops below call IsFilteredServerEngineObject again for every
            // specification, and they see the same items only while
            // Loader.ServerAuditSpecifications is unchanged. A true result keeps the object.
            var serverAuditSpownSpecificationList = Loader.ServerAuditSpecifications.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.ServerAuditSpecification, x.Name));
            foreach (var serverAuditSpecification in serverAuditSpownSpecificationList)
            {
                generator.InsertCell();
                // The name and the Enabled value are both written as hyperlinks, one row per kept
                // specification.
                generator.InsertHyperlink(serverAuditSpecification.Name);
                generator.InsertCell();
                generator.InsertHyperlink(serverAuditSpecification.Enabled.ToString());
                generator.EndRow();
            }

            // The summary table is closed before the detail tables, which follow in the same order
            // as its rows.
            generator.EndTable();

            // This second enumeration of the deferred query gives each specification a property
            // table and, when it has script lines, a code table.
            foreach (var serverAuditSpecification in serverAuditSpownSpecificationList)
            {
                //Table
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

                //Header
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // Each specification's detail table is headed by its name at heading level 4.
                generator.InsertHtml("<h4>" + serverAuditSpecification.Name + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                //Properties
                generator.SetStyle(StyleTypes.Table);
                // These rows show the same fields as DocumentServerAuditSpecification, but read
                // from the listed specification itself rather than through an audit.
                AddPropertyRow(generator, "Audit name", serverAuditSpecification.AuditName);
                AddPropertyRow(generator, "Date created", serverAuditSpecification.CreateDate.ToString());
                AddPropertyRow(generator, "Date last modified", serverAuditSpecification.DateLastModified.ToString());
                AddPropertyRow(generator, "Enabled", serverAuditSpecification.Enabled.ToString());
                AddPropertyRow(generator, "Guid", serverAuditSpecification.Guid.ToString());
                AddPropertyRow(generator, "ID", serverAuditSpecification.ID.ToString());

                generator.EndTable();

                //Create script
                if (serverAuditSpecification.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    //Table
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                    //Header
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");
                    generator.EndRow();

                    //Properties
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    // The script is joined as for mail servers: the specification's lines are cast
                    // to string and joined with Environment.NewLine before GetSqlScript formats
                    // them.
                    generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, serverAuditSpecification.Script().Cast<string>().ToList())));
                    generator.EndRow();

                    generator.EndTable();
                    generator.InsertLineBreak();
                }
            }
        }

        /// <summary>
        /// Document the SQL Server logins list 
        /// </summary>
        /// <param name="generator">The document generator</param>
        private void DocumentServerLogins(DocumentGenerator generator)
        {
            // Laid out like the audit specification list: a summary table of name and ID, then
            // details per login.
            generator.InsertHtml("<h3>Server logins</h3>");

            //Table
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

            //Header
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("ID");
            generator.EndRow();


            generator.SetStyle(StyleTypes.Table);
            // Deferred as in the audit specification list; the filter runs for each login in both
            // loops below, with the object type SqlServerEngineLogin.
            var serverlogins = Loader.Logins.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.SqlServerEngineLogin, x.Name));
            foreach (var login in serverlogins)
            {
                generator.InsertCell();
                generator.InsertHyperlink(login.Name);
                generator.InsertCell();
                // The numeric ID is written as text, and as a hyperlink as well.
                generator.InsertHyperlink(login.ID.ToString());
                generator.EndRow();
            }

            generator.EndTable();
            // Second pass over the same filtered logins, writing a property table for each one.
            foreach (var login in serverlogins)
            {
                //Table
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

                //Header
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // Each login's table is headed by its name at heading level 4 while the Header
                // style is active.
                generator.InsertHtml("<h4>" + login.Name + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                //Properties
                generator.SetStyle(StyleTypes.Table);
                // String fields such as AsymmetricKey, Certificate and Credential are passed
                // without conversion; the other values, including the Sid, are turned into text
                // with ToString.
                AddPropertyRow(generator, "Asymmetric key", login.AsymmetricKey);
                AddPropertyRow(generator, "Certificate", login.Certificate);
                AddPropertyRow(generator, "Date created", login.CreateDate.ToString());
                AddPropertyRow(generator, "Credential", login.Credential);
                AddPropertyRow(generator, "Date last modified", login.DateLastModified.ToString());
                AddPropertyRow(generator, "Default database", login.DefaultDatabase);
                AddPropertyRow(generator, "Deny windows login", login.DenyWindowsLogin.ToString());
                AddPropertyRow(generator, "Has access", login.HasAccess.ToString());
                AddPropertyRow(generator, "ID", login.ID.ToString());
                AddPropertyRow(generator, "Is disable", login.IsDisabled.ToString());
                AddPropertyRow(generator, "Is locked", login.IsLocked.ToString());
                AddPropertyRow(generator, "Is password expired", login.IsPasswordExpired.ToString());
                AddPropertyRow(generator, "Is system object", login.IsSystemObject.ToString());
                AddPropertyRow(generator, "Language", login.Language);
                AddPropertyRow(generator, "Language alias", login.LanguageAlias);
                AddPropertyRow(generator, "Login type", login.LoginType.ToString());
                AddPropertyRow(generator, "Must change password", login.MustChangePassword.ToString());
                AddPropertyRow(generator, "Password expiration enabled", login.PasswordExpirationEnabled.ToString());
                AddPropertyRow(generator, "Password hash algorithm", login.PasswordHashAlgorithm.ToString());
                AddPropertyRow(generator, "Password policy enforced", login.PasswordPolicyEnforced.ToString());
                AddPropertyRow(generator, "Sid", login.Sid.ToString());
                AddPropertyRow(generator, "Windows login access type", login.WindowsLoginAccessType.ToString());

                // The property table is closed before the script, credentials and roles sections,
                // which each write their own content after it.
                generator.EndTable();

                //Create script
                if (login.Script().Count > 0)
                {
                    // Script() is called once for its Count and again for its lines, so the code
                    // table shows what the second call returns.
                    generator.InsertLineBreak();

                    //Table
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                    //Header
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");
                    generator.EndRow();

                    //Properties
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    // The login's script lines are joined with Environment.NewLine and formatted
                    // by GetSqlScript, as in the other sections.
                    generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, login.Script().Cast<string>().ToList())));
                    generator.EndRow();

                    generator.EndTable();
                    generator.InsertLineBreak();
                }

                //Document credentials
                if (login.Credentials.Any())
                {
                    // Credentials are documented only when the login has at least one, and
                    // GenerateCredentials receives the login's name, not the login object.
                    GenerateCredentials(generator, login.Name);
                }

                //Document roles
                if (login.Roles.Any())
                {
                    // Roles follow the credentials, likewise only when the login has at least one,
                    // and are again identified by the login's name.
                    GenerateRoles(generator, login.Name);
                }

            }

        }

        /// <summary>
        /// Document the SQL Server server roles list 
        /// </summary>
        /// <param name="generator">The document generator</param>
        private void DocumentServerRoles(DocumentGenerator generator)
        {
            // Same layout as the login section, with one entry per server role.
            generator.InsertHtml("<h3>Server roles</h3>");

            //Table
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

            //Header
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("ID");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);
            // Deferred filter with the object type SqlServerEngineServerRole; it runs again for
            // each role in both loops below.
            var serverRoles = Loader.Roles.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.SqlServerEngineServerRole, x.Name));
            foreach (var serverRole in serverRoles)
            {
                generator.InsertCell();
                generator.InsertHyperlink(serverRole.Name);
                generator.InsertCell();
                generator.InsertHyperlink(serverRole.ID.ToString());
                generator.EndRow();
            }

            generator.EndTable();
            foreach (var serverRole in serverRoles)
            {
                //Table
                generator.SetStyle(StyleTypes.TableCaption);
                // Each role gets a two-column property table headed by its name.
                generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

                //Header
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h4>" + serverRole.Name + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                //Properties
                generator.SetStyle(StyleTypes.Table);
                AddPropertyRow(generator, "Date created", serverRole.DateCreated.ToString());
                AddPropertyRow(generator, "Date last modified", serverRole.DateModified.ToString());
                AddPropertyRow(generator, "ID", serverRole.ID.ToString());
                // IsFixedRole and the two dates are turned into text with ToString, while Owner is
                // passed without conversion.
                AddPropertyRow(generator, "Is fixed role", serverRole.IsFixedRole.ToString());
                AddPropertyRow(generator, "Owner", serverRole.Owner);

                generator.EndTable();

                //Create script
                if (serverRole.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    //Table
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                    //Header
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");
                    generator.EndRow();

                    //Properties
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, serverRole.Script().Cast<string>().ToList())));
                    generator.EndRow();

                    generator.EndTable();
                    generator.InsertLineBreak();
                }

                //Document permissions
                if (serverRole.Permissions != null && serverRole.Permissions.Any())
                {
                    // The null check comes first, so a role whose Permissions is null skips this
                    // section instead of calling Any on null; an empty collection is skipped as
                    // well, and GeneratePermissions receives the role's name.
                    GeneratePermissions(generator, serverRole.Name);
                }
            }
        }

        /// <summary>
        /// Document the SQL Server triggers list 
        /// </summary>
        /// <param name="generator">The document generator</param>
        private void DocumentServerTriggers(DocumentGenerator generator)
        {
            // Same layout as the other lists, with one entry per server trigger.
            generator.InsertHtml("<h3>Server triggers</h3>");

            //Table
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

            //Header
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("ID");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);
            // Deferred filter with the object type ServerTrigger; it runs again in each of the two
            // loops.
            var serverTriggers = Loader.Triggers.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.ServerTrigger, x.Name));
            foreach (var serverTrigger in serverTriggers)
            {
                generator.InsertCell();
                generator.InsertHyperlink(serverTrigger.Name);
                generator.InsertCell();
                generator.InsertHyperlink(serverTrigger.ID.ToString());
                generator.EndRow();
            }
            // Closing the summary table before the detail loop keeps each trigger's properties in
            // a table of their own.
            generator.EndTable();

            foreach (var serverTrigger in serverTriggers)
            {
                //Table
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));

                //Header
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h4>" + serverTrigger.Name + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                //Properties
                generator.SetStyle(StyleTypes.Table);
                // Nineteen property rows follow; Text, TextBody and TextHeader are written as
                // ordinary property values, separate from the SQL code table below.
                AddPropertyRow(generator, "Ansi nulls status", serverTrigger.AnsiNullsStatus.ToString());
                AddPropertyRow(generator, "Assembly name", serverTrigger.AssemblyName);
                AddPropertyRow(generator, "Body start index", serverTrigger.BodyStartIndex.ToString());
                AddPropertyRow(generator, "Class name", serverTrigger.ClassName);
                AddPropertyRow(generator, "Create data", serverTrigger.CreateDate.ToString());
                AddPropertyRow(generator, "Date last modified", serverTrigger.DateLastModified.ToString());
                AddPropertyRow(generator, "Execution context", serverTrigger.ExecutionContext.ToString());
                AddPropertyRow(generator, "Execution context login", serverTrigger.ExecutionContextLogin);
                AddPropertyRow(generator, "ID", serverTrigger.ID.ToString());
                AddPropertyRow(generator, "Implementation type", serverTrigger.ImplementationType.ToString());
                AddPropertyRow(generator, "Is enabled", serverTrigger.IsEnabled.ToString());
                AddPropertyRow(generator, "Encrypted", serverTrigger.IsEncrypted.ToString());
                AddPropertyRow(generator, "Is system object", serverTrigger.IsSystemObject.ToString());
                AddPropertyRow(generator, "Method name", serverTrigger.MethodName);
                AddPropertyRow(generator, "Quoted identifier status", serverTrigger.QuotedIdentifierStatus.ToString());
                AddPropertyRow(generator, "Text", serverTrigger.Text);
                AddPropertyRow(generator, "Text body", serverTrigger.TextBody);
                AddPropertyRow(generator, "Text header", serverTrigger.TextHeader);
                AddPropertyRow(generator, "Text mode", serverTrigger.TextMode.ToString());

                generator.EndTable();

                //Create script
                if (serverTrigger.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    //Table
                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new WidthDescription[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                    //Header
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");
                    generator.EndRow();

                    //Properties
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    // The trigger's script lines are joined with Environment.NewLine and inserted
                    // as HTML through GetSqlScript.
                    generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, serverTrigger.Script().Cast<string>().ToList())));
                    generator.EndRow();

                    generator.EndTable();
                    generator.InsertLineBreak();
                }
            }
        }
        
        /// <summary>
        /// Document the service master key 
        /// </summary>
        /// <param name="generator">The document generator</param>
        private void DocumentServiceMasterKey(DocumentGenerator generator)
        {
            // Unlike the lists, this section writes nothing at all, not even its heading, when the
            // filter rejects the service master key, which is checked by its Name.
            if (!generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.ServiceMasterKey, Loader.ServiceMasterKey.Name))
            {
                return;
            }

            generator.InsertHtml("<h3>Service master key</h3>");

            //Table
            generator.SetStyle(StyleTypes.TableCaption);
            // Two columns, Name and State, hold the single key row.
            generator.StartTable(new[] { new WidthDescription(50, true), new WidthDescription(50, true) }, new WidthDescription(95, true));


            //Header
            generator.SaveStyle();
            // As in the lists, the header labels are written in the caption style, because no
            // Header style is set between SaveStyle and RestoreStyle.
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("State");
            generator.EndRow();

            generator.SetStyle(StyleTypes.Table);

            // SaveStyle and RestoreStyle wrap the first cell with no style change between them, so
            // both cells are written in the Table style set just above.
            generator.SaveStyle();
            generator.InsertCell();

            generator.RestoreStyle();
            // Name and State are inserted as hyperlinks, with State turned into text by ToString.
            generator.InsertHyperlink(Loader.ServiceMasterKey.Name);
            generator.InsertCell();
            generator.InsertHyperlink(Loader.ServiceMasterKey.State.ToString());
            generator.EndRow();

            // Only one data row is written, so this table holds its header row and exactly one
            // key.
            generator.EndTable();
        }
    }
}
