/*
 * Writes the roles chapter of a database document: a bookmarked heading, a summary table of the
 * roles sorted by name, and then one detailed section for each role that the table generator
 * returns. A single RoleGenerator is reused, and its Role is switched before each Generate call.
 * The progress maximum is set from the returned count before the loop over roles begins.
 */
using System;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class RolesGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Active context
        /// </summary>
        public RolesGenerator(IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource> context) : base(context)
        {}

        /// <summary>
        /// Generate table description
        /// </summary>
        /// <param name="generator">Generator we are generating to</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Verbose console messages are written only in batch mode, here once for the chapter
            // and again for each role below.
            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingRoles, Database.Name));

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "Roles");
            generator.WriteLine("List of roles");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject> tableDescr = new TableDescription<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>();

            tableDescr.Header = "Roles";
            tableDescr.OnEmptyList = "No roles exist";
            tableDescr.TableWidth = new WidthDescription(95, true);
            tableDescr.CheckObject = null;
            tableDescr.ObjectNameForCounter = "role(s)";

            tableDescr.Columns.Add(new TableColumnObjectNameGenerator());
            tableDescr.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetRoleType, "Type"));
            // This third column lists, for each role, the users and roles that hold it, which
            // matches the detail table RoleGenerator writes.
            tableDescr.Columns.Add(new TableColumnLinksGenerator(
                                        DelegateHelper.GetRoleDependencies, "Users and roles with this role"));

            // Sorts the shared Database.Roles list in place by Name with string.CompareTo, so the
            // collection stays reordered after this call.
            Database.Roles.Sort(delegate(SqlObject a, SqlObject b) { return a.Name.CompareTo(b.Name); });

            System.Collections.Generic.List<SqlObject> list = TableGenerator<IDatabaseContext<SelsaRen.Common.Documenter.Internal.DataSources.IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.Roles, tableDescr);
            // The list returned by GenerateTable, not Database.Roles, sets the progress maximum
            // and decides which roles get a detail section.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, list.Count, ObjectType.Role));

            RoleGenerator roleGenerator = new RoleGenerator(Context);
            foreach (SqlObject item in list)
            {
                if (ConsoleHelper.IsBatchMode)
                    ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, item.Owner, item.Name));
                // Role must be assigned before Generate, because the generator's DictKey and all
                // its sections read it.
                roleGenerator.Role = item;
                roleGenerator.Generate(generator);
            }
        }
    }
}
