/*
 * Writes the Roles chapter for the database in Context. It first emits a summary table with one
 * row per role, showing its name, creation date, last schema update and description. It then
 * writes a detailed section for each role through RoleGenerator. Both passes enumerate
 * Context.Database.Roles, so the detail sections follow the same order as the summary rows.
 */
using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server.Role;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class RolesGenerator : ObjectsGenerator
    {
        #region Constructors

        public RolesGenerator(SsasDatabaseContext context) : base(context)
        {
        }
        #endregion

        #region Internal methods 

        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Roles generation started");

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h3>Roles</h3>");

            generator.WriteLine("List of roles");

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Roles");

            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] { new WidthDescription(30, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(30, true) }, new WidthDescription(95, true));
            // Same style handling as RoleGenerator's tables: caption style for the heading cells,
            // then Table style for the data rows.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Role");
            generator.InsertCell();
            generator.Write("Date created");
            generator.InsertCell();
            generator.Write("Last schema update");
            generator.InsertCell();
            generator.Write("Description");

            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // Dates use the invariant culture, matching the strings RoleGenerator.GetDateCreated
            // and GetLastSchemaUpdate give the per-role property table.
            foreach (var role in Context.Database.Roles)
            {
                generator.InsertCell();
                generator.InsertHyperlink(role.Name);

                generator.InsertCell();
                generator.InsertHyperlink(role.CreatedTimestamp.ToString(CultureInfo.InvariantCulture));

                generator.InsertCell();
                generator.InsertHyperlink(role.LastSchemaUpdate.ToString(CultureInfo.InvariantCulture));

                generator.InsertCell();
                generator.InsertHyperlink(role.Description);

                generator.EndRow();
            }

            // The summary table is closed with EndTable here, like the tables in
            // RoleGenerator.
            generator.EndTable();
            generator.WriteLine(" ");
            // One RoleGenerator is reused; SetRole replaces its stored role before each Generate
            // call, so each call writes the role just set.
            var roleGenerator = new RoleGenerator(Context);
            foreach (var role in Context.Database.Roles)
            {
                roleGenerator.SetRole(role);
                roleGenerator.Generate(generator);
            }

            Logger.Info("Roles generation finished");
        }
        #endregion

    }
}
