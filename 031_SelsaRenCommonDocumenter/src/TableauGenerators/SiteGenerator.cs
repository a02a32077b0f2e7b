/*
 * Writes the documentation section for one Tableau site. It first writes a property table for the
 * site exposed as Site, then sections for its projects, users, groups, schedules and
 * subscriptions. Generate fetches the shared server metadata from TableauServerConnection and
 * builds the table through the DocumentGenerator. It then hands off to
 * GenerateDatabaseObjectProperties, which creates one child generator per enabled, non-empty
 * object type and passes each the same Context. Calls on the DocumentGenerator keep a fixed order:
 * start a table, add cells and rows, and end the table before the next section writes its own.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.TableauLoader.AppLogic;
using SelsaRen.Common.TableauLoader.DataModels;



namespace SelsaRen.Common.Documenter.TableauGenerators
{
    internal class SiteGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Static, so every SiteGenerator instance shares whatever value the last Generate call
        /// fetched.
        /// </summary>
        public static TableauMetadataLoader m_serverMetadata = null;
        #region constructor
        public SiteGenerator(TableauServerContex context)
            : base(context)
        {

        }

        #endregion
        internal override void Generate(DocumentGenerator generator)
        {
            // This is null until TableauServerConnection.TableauServerConection has completed
            // once, because that method is the only place the backing field is assigned.
            m_serverMetadata = TableauServerConnection.GetTableauServerMetadata();

            generator.SetStyle(StyleTypes.TableCaption);
            // Two equal columns of 50.0 inside a table of 95.0, started while the caption style is
            // active.
            generator.StartTable(new WidthDescription[] { new WidthDescription(50.0, true), new WidthDescription(50.0, true) }, new WidthDescription(95.0, true));
            // Saving the caption style here lets RestoreStyle after the heading return to it for
            // the Property and Value header cells.
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Header);
            // The site name is HTML-encoded before it joins the markup, so a name such as "A & B"
            // is written as "A &amp; B" and is not read as HTML.
            generator.InsertHtml("<h2>" + System.Net.WebUtility.HtmlEncode(Site.Name) + "</h2>");
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Property");
            generator.InsertCell();
            generator.Write("Value");
            generator.EndRow();
            generator.SaveStyle();
            // From here the data rows are written in Table style.
            generator.SetStyle(StyleTypes.Table);
            #region User

            // Eleven rows in fixed order; each value is written as the Site object gives it.
            AddPropertyRow(generator, "Admin mode", Site.AdminMode);
            AddPropertyRow(generator, "Site id", Site.SiteId);
            AddPropertyRow(generator, "Site name", Site.Name);
            AddPropertyRow(generator, "State", Site.State);
            AddPropertyRow(generator, "User quota", Site.UserQuota);
            AddPropertyRow(generator, "Storage quota", Site.StorageQuota);
            AddPropertyRow(generator, "Disable subscription", Site.DisableSubscription);
            AddPropertyRow(generator, "Revision history", Site.RevisionHistory);
            AddPropertyRow(generator, "Revision limit", Site.RevisionLimit);
            AddPropertyRow(generator, "Number Of users", Site.NumberOfUsers);
            AddPropertyRow(generator, "Used storage", Site.UsedStorage);
            // The property table is closed before any child section starts a table of its own.
            generator.EndTable();

            #endregion
            GenerateDatabaseObjectProperties(generator);
        }
        /// <summary>
        /// Adds one two-cell row, label then value, to the table that is currently open; the caller
        /// must already have started a two-column table.
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }
        #region internal generators

        /// <summary>
        /// Generates properties of object in the server
        /// </summary>
        /// <param name="generator">Document generator</param>
        private void GenerateDatabaseObjectProperties(DocumentGenerator generator)
        {
            #region Projects
            // Each of the five blocks runs only when its option is on and the site has at least
            // one item of that kind, and they always run in this order.
            if (generator.Options.TableauOptions.Projects)
            {
                if (Site.Projects.Count > 0)
                {
                    // Progress text is set before the child runs and incremented after it, so a
                    // skipped section neither changes the text nor advances progress. For example,
                    // with all five options on and no schedules, progress advances four times.
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_TABLEAU_OBJECTS,
                       "Projects".ToLower(), Context.Site.Name, Context.Server);
                    // The child receives this generator's Context, so it documents the same site
                    // on the same server.
                    ProjectGenerator controlObjectGenerator = new ProjectGenerator(Context);
                    GenerateDocumentation(controlObjectGenerator, generator);
                    generator.SetFullProgressInc();
                }
            }
            #endregion
            #region Users
            if (generator.Options.TableauOptions.Users)
            {
                if (Site.Users.Count > 0) {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_TABLEAU_OBJECTS,
                        "Users".ToLower(), Context.Site.Name, Context.Server);
                    UserGenerator controlObjectGenerator = new UserGenerator(Context);
                    GenerateDocumentation(controlObjectGenerator, generator);
                    generator.SetFullProgressInc();
                }
            }
            #endregion
            #region Groups
            if (generator.Options.TableauOptions.Groups)
            {
                if (Site.Groups.Count > 0) {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_TABLEAU_OBJECTS,
                        "Groups".ToLower(), Context.Site.Name, Context.Server);
                    GroupGenerator controlObjectGenerator = new GroupGenerator(Context);
                    GenerateDocumentation(controlObjectGenerator, generator);
                    generator.SetFullProgressInc();
                }
            }
            #endregion
            #region Schedules
            if (generator.Options.TableauOptions.Schedules)
            {
                if (Site.Schedules.Count > 0) {
                    generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_TABLEAU_OBJECTS,
                        "Schedules".ToLower(), Context.Site.Name, Context.Server);
                    ScheduleGenerator controlObjectGenerator = new ScheduleGenerator(Context);
                    GenerateDocumentation(controlObjectGenerator, generator);
                    generator.SetFullProgressInc();
                }
            }
            #endregion
            #region Subscriptions
            // Last section, gated the same way as the others.
            if (generator.Options.TableauOptions.Subscriptions)
            {
                if (Site.Subscriptions.Count > 0) { 
                generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_TABLEAU_OBJECTS,
                        "Subscriptions".ToLower(), Context.Site.Name, Context.Server);
                    SubscriptionGenerator controlObjectGenerator = new SubscriptionGenerator(Context);
                    GenerateDocumentation(controlObjectGenerator, generator);
                    generator.SetFullProgressInc();
                }
            }
            #endregion
        }

        /// <summary>
        /// Runs any Generator through its base type, so each object-specific generator writes
        /// straight into the same document.
        /// </summary>
        private static void GenerateDocumentation(Generator objectsGenerator, DocumentGenerator generator)
        {
            objectsGenerator.Generate(generator);
        }
        #endregion
    }
}
