/*
 * Writes the credentials chapter: a heading, a counted table of credential names sorted by name,
 * and the server overview. Then, only on servers reporting IsSql2005Compatible, it writes a
 * detailed section for each credential returned by GenerateTable. The progress maximum is set
 * inside that same check, so on other servers the list and overview still appear but no progress
 * steps are set. One CredentialGenerator is reused by reassigning its ServerObject.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal class CredentialsGenerator : BaseServerObjectsGenerator
    {
        public CredentialsGenerator(ServerContext context)
            : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>Credentials</h3>");
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(context, "Credentials");
            generator.WriteLine("List of Credentials");
            generator.EndBookmark();

            TableDescription<ServerContext, ServerObject> table = new TableDescription<ServerContext, ServerObject>();
            table.Header = "Credentials";
            table.OnEmptyList = "No credentials exist";
            table.TableWidth = new WidthDescription(95, true);
            table.CheckObject = null;
            table.ObjectNameForCounter = "credential(s)";
            table.Columns.Add(new TableColumnServerObjectNameGenerator());

            // Sorting happens on a new list, so context.Credentials keeps its own order.
            List<ServerObject> credentials = new List<ServerObject>(context.Credentials);
            credentials.Sort(new ServerObjectComparerByName());
            List<ServerObject> validCredentials = TableGenerator<ServerContext, ServerObject>.GenerateTable(generator, context, credentials, table);

            // Placed before the compatibility check, so the overview is written for every server,
            // right after the list.
            Generator.InsertServerOverview(generator, context);

            // Gates both the detail sections and the progress maximum. Compatible servers get one
            // section and one progress step per credential kept by GenerateTable.
            if (context.Server.IsSql2005Compatible)
            {

                CredentialGenerator credentialGenerator = new CredentialGenerator(context);
                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(
                    generator.Options, validCredentials.Count, ObjectType.Credential));

                foreach (ServerObject credential in validCredentials)
                {
                    // This must be assigned before Generate, which reads serverObject.Credential.
                    credentialGenerator.ServerObject = credential;
                    credentialGenerator.Generate(generator);
                }
            }
        }
    }
}
