/*
 * Writes one credential's section: a bookmarked header, a property table with the name and
 * identity, and the credential's ScriptCreate output under a "SQL" heading when the Ddl
 * performance-intensive option is on. The caller assigns ServerObject first. CredentialsGenerator
 * does so, and only on servers it finds SQL 2005 compatible. The section ends with a single
 * progress increment.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
    internal class CredentialGenerator : BaseServerObjectGenerator
    {
        internal CredentialGenerator(ServerContext context)
            : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // The credential is read as a Sql2005Credential. Its Name is used for the header, and
            // it also provides ScriptCreate for the optional SQL block.
            Sql2005Credential credential = serverObject.Credential;
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(context, serverObject);
            generator.Write("Credential: ");
            generator.WriteLine(
                GeneralHelper.GetSquaredName(credential.Name, generator.Options));
            generator.EndBookmark();

            generator.SetPartialProgressText(
                Resources.PROGRESS_DOCUMENTING_SERVER_OBJECT,
                new object[] {"credential", serverObject.Credential.Name, context.Server.Server});

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Credential Properties");
            TableDescription<ServerContext, ServerObject> tablePropertyIdentity =
                new TableDescription<ServerContext, ServerObject>();
            tablePropertyIdentity.ShowCount = false;
            tablePropertyIdentity.OnEmptyList = string.Empty;
            tablePropertyIdentity.Columns.Add(new TableColumnServerObjectNameGenerator(false));
            tablePropertyIdentity.Columns.Add(
                new TableColumnDataGenerator<ServerContext, ServerObject>(
                    new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(
                        DelegateHelper.GetCredentialIdentity), "Identity"));
            TableGenerator<ServerContext, ServerObject>.GeneratePropertyTable(generator, context, serverObject, tablePropertyIdentity);

            // When this option is off, the whole SQL block is skipped, heading included, and
            // ScriptCreate is never called.
            if (generator.Options.DbOptions.PerfomanceIntensive.Ddl)
            {
                string sql;
                // The script text comes back through the out parameter.
                credential.ScriptCreate(out sql);
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("SQL");
                // A null or empty script is replaced with "NA", so the "SQL" heading is always
                // followed by a script table with some content.
                if (string.IsNullOrEmpty(sql))
                {
                    sql = "NA";
                }

                Generator.InsertScriptTable(generator, sql);
            }

            // One increment per credential, matching the step count CredentialsGenerator sets
            // before its loop.
            generator.SetPartialProgressInc();
        }
    }
}
