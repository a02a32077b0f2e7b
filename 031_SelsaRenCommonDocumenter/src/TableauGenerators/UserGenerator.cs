/*
 * Writes the users section for the current site. It starts with a Users heading and a summary
 * table with one row per user. Then, for each user, it writes a property table, followed by a
 * table of that user's groups when there are any. Generate builds the summary from Site.Users and
 * calls GenerateUserProperties, which walks the same list in the same order. For users with
 * groups, GenerateUserProperties calls GenerateGroups, passing the username; GenerateGroups then
 * finds the matching users again by name instead of receiving the User object.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.DataModels;



namespace SelsaRen.Common.Documenter.TableauGenerators
{
    internal class UserGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Static and shared by all instances; it is overwritten on every Generate call.
        /// </summary>
        public static TableauMetadataLoader m_serverMetadata = null;
        #region constructor
        public UserGenerator(TableauServerContex context)
            : base(context)
        {

        }

        #endregion
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Users generation started");

            m_serverMetadata = TableauServerConnection.GetTableauServerMetadata();

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Users</h3>");
            
            generator.SetStyle(StyleTypes.TableCaption);
            // Four columns of 20.0 each inside a table of 95.0.
            generator.StartTable(new WidthDescription[] { new WidthDescription(20.0, true), new WidthDescription(20.0, true), new WidthDescription(20.0, true), new WidthDescription(20.0, true) }, new WidthDescription(95.0, true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("User name");
            generator.InsertCell();
            generator.Write("Site role");
            generator.InsertCell();
            generator.Write("Group count");
            generator.InsertCell();
            generator.Write("last login");
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            #region User
            // One row per user. SiteGenerator runs this generator only when Site.Users is
            // non-empty, so at least one row follows the header.
            foreach (User user in Site.Users)
            {
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                generator.InsertHyperlink(user.Username);
                generator.InsertCell();
                generator.InsertHyperlink(user.SiteRole);
                generator.InsertCell();
                generator.InsertHyperlink(user.GroupCount);
                generator.InsertCell();
                generator.InsertHyperlink(user.LastLogin);
                generator.EndRow();
            }
            generator.EndTable();

            #endregion
            GenerateUserProperties(generator);

            Logger.Info("Users generation finished");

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
        /// Scans Site.Users for every entry whose Username equals userUsername using ordinal,
        /// case-sensitive comparison, so "alice" does not match "Alice". Each match gets its own
        /// heading and table, so two users who share a name each produce a groups table on every
        /// call.
        /// </summary>
        private void GenerateGroups(DocumentGenerator generator, string userUsername)
        {
            foreach(User user in Site.Users)
            {
                if (user.Username != userUsername)
                {
                    continue;
                }
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h5>Groups</h5>");
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] { new WidthDescription(20.0, true), new WidthDescription(20.0, true) }, new WidthDescription(95.0, true));
                generator.SaveStyle();
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Group name");
                generator.InsertCell();
                generator.Write("Domain");
                generator.EndRow();
                generator.SetStyle(StyleTypes.Table);

                // Each group becomes one row holding its name and domain.
                foreach (Group group in user.Groups)
                {
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(group.Name);
                    generator.InsertCell();
                    generator.InsertHyperlink(group.Domain);
                    generator.EndRow();
                }
                generator.EndTable();
            }

        }

        private void GenerateUserProperties(DocumentGenerator generator)
        {
            // Each user's property table is ended before that user's groups table starts.
            foreach (User user in Site.Users)
            {
                generator.SetStyle(StyleTypes.TableCaption);
                generator.StartTable(new WidthDescription[] { new WidthDescription(50.0, true), new WidthDescription(50.0, true) }, new WidthDescription(95.0, true));
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The username is HTML-encoded before it enters the heading markup, so a name
                // containing "<" or "&" is shown as text.
                generator.InsertHtml("<h4>" + System.Net.WebUtility.HtmlEncode(user.Username) + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // Six rows in fixed order, with values written as the User object gives them.
                AddPropertyRow(generator, "last login", user.LastLogin);
                AddPropertyRow(generator, "User id", user.Id);
                AddPropertyRow(generator, "External authentification user id", user.ExternalAuthUserId);
                AddPropertyRow(generator, "User name", user.Username);
                AddPropertyRow(generator, "Display name", user.DisplayName);
                AddPropertyRow(generator, "Site role", user.SiteRole);

                generator.EndTable();
                // Users with no groups get neither a Groups heading nor a table.
                if(user.Groups.Count > 0)
                {
                    GenerateGroups(generator, user.Username);
                }
            }
        }
    }
}
