/*
 * Writes the server roles section. It starts with an HTML heading and a bookmarked header line,
 * then a table of every role in context.ServerRoles sorted by name, then the server overview.
 * After that it writes a detail section for each object in the list returned by the table
 * generation. One ServerRoleGenerator is reused for all details, with its ServerObject switched
 * before each Generate call, and the progress maximum is set from the returned count before the
 * loop starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
namespace SelsaRen.Common.Documenter.ServerGenerators
{
    /// <summary>
    /// Class implementing logic to generate server roles section using attributes connected with server
    /// </summary>
    internal class ServerRolesGenerator : BaseServerObjectsGenerator
    {
        /// <summary>
        /// Initializes a new instance of the <see>ServerRolesGenerator</see> class.
        /// </summary>
        public ServerRolesGenerator(ServerContext context) : base(context)
        {
        }

        /// <summary>
        /// Generates server roles section
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Server roles</h3>");
            generator.SetStyle(StyleTypes.Header);

            // The bookmark wraps only the "List of Server Roles" line, which is written in header
            // style.
            generator.StartBookmark(context, "Server Roles");

            generator.WriteLine("List of Server Roles");

            generator.EndBookmark();

            TableDescription<ServerContext, ServerObject> serverRolesTable = new TableDescription<ServerContext, ServerObject>();
            serverRolesTable.Header = "Server roles";
            serverRolesTable.OnEmptyList = "No server roles exist";
            // The true argument to WidthDescription is passed as-is alongside the 95.0 width.
            serverRolesTable.TableWidth = new WidthDescription(95.0, true);
            serverRolesTable.CheckObject = null;
            serverRolesTable.ObjectNameForCounter = "server role(s)";
            serverRolesTable.Columns.Add(new TableColumnServerObjectNameGenerator());

            // Copying into a new list lets the sort reorder only this copy, leaving
            // context.ServerRoles untouched.
            List<ServerObject> serverRoles = new List<ServerObject>(context.ServerRoles);
            serverRoles.Sort(new ServerObjectComparerByName());

            // The detail loop walks this returned list, not serverRoles, so whatever GenerateTable
            // returns decides which roles get detail sections.
            List<ServerObject> result = TableGenerator<ServerContext, ServerObject>.GenerateTable(generator, context, serverRoles, serverRolesTable);

            // One instance serves every role. ServerObject must be assigned before each Generate
            // call, or the previous role would be documented again.
            ServerRoleGenerator generateServerRole = new ServerRoleGenerator(context);

            Generator.InsertServerOverview(generator, context);

            // The maximum is derived from the returned count and ObjectType.ServerRole through
            // GetCountProgressStepForCollection before any role detail is generated.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection (generator.Options, result.Count, ObjectType.ServerRole));

            foreach (ServerObject item in result)
            {
                generateServerRole.ServerObject = item;
                generateServerRole.Generate(generator);
            }
        }
    }
}
