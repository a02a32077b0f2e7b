/*
 * Writes the documentation section for one server role of an SSAS database into a
 * DocumentGenerator. SetRole stores the role in m_role and Generate reads it, so SetRole must run
 * before each Generate call. Generate writes a header with the role name and a property table
 * whose four columns call the static getters. Only when the loaded database's scripting language
 * is TMSL does it add tables of members and row filters. Each table follows one pattern: caption
 * style for the heading row, then table style for one row per item.
 */
using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server.Role;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
    internal class RoleGenerator : ObjectsGenerator
    {
        #region Private fields

        /// <summary>
        /// Role whose section Generate writes; null until SetRole is called, and replaced on each
        /// call, so one instance can document several roles in turn.
        /// </summary>
        private ServerRoleMetadata m_role;
        #endregion

        #region Constructors

        public RoleGenerator(SsasDatabaseContext context) : base(context)
        {
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Only stores the role and writes nothing; Generate must be called afterwards to emit the
        /// section for it.
        /// </summary>
        public void SetRole(ServerRoleMetadata role)
        {
            Role(role);
        }
        #endregion

        #region Methods overrides 

        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Role '{0}' generation started", m_role.Name);

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h4>" + m_role.Name + "</h4>");

            GenerateProperties(generator);

            // The scripting language is read from a static field on SsasDatabaseDatasource rather
            // than from Context, so the result depends on what that field holds when Generate
            // runs; any other value leaves just the header and property table.
            if (Internal.DataSources.SsasDatabaseDatasource.m_databaseMetadata.ScriptingLanguage == "TMSL")
            {
                GenerateMembers(generator);
                GenerateRowFilters(generator);
            }

            Logger.Info("Role generation finished");
        }

        #endregion

        #region Internal methods 

        /// <summary>
        /// The invariant culture keeps the date text the same whatever the machine's regional
        /// settings; RolesGenerator formats the summary table's dates the same way.
        /// </summary>
        internal static string GetDateCreated(ServerRoleMetadata role)
        {
            return role.CreatedTimestamp.ToString(CultureInfo.InvariantCulture);
        }

        internal static string GetDescription(ServerRoleMetadata role)
        {
            return role.Description;
        }

        /// <summary>
        /// Feeds the Yes/No column; TableColumnYesNoGenerator turns the boolean into text, not this
        /// method.
        /// </summary>
        internal static bool GetIsLoaded(ServerRoleMetadata role)
        {
            return role.IsLoaded;
        }

        internal static string GetLastSchemaUpdate(ServerRoleMetadata role)
        {
            return role.LastSchemaUpdate.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region Private methods

        private void GenerateMembers(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Members");

            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] { new WidthDescription(30, true), new WidthDescription(30, true) }, new WidthDescription(95, true));
            // The caption style is saved before the first cell and restored right after it, so the
            // heading texts are written in caption style; after EndRow the style is saved again
            // and switched to Table for the data rows.
            generator.SaveStyle();

            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Sid");

            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // One row per member with its name and Sid; an empty Members collection leaves only
            // the heading row.
            foreach (var member in m_role.Members)
            {
                generator.InsertCell();
                generator.InsertHyperlink(member.Name);

                generator.InsertCell();
                generator.InsertHyperlink(member.Sid);

                generator.EndRow();
            }

            generator.EndTable();
            generator.WriteLine(" ");
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Role properties");

            // Each column pairs a getter with its label; GeneratePropertyTable applies the getters
            // to m_role to fill the table.
            TableDescription<SsasDatabaseContext, ServerRoleMetadata> roleProperties
                = new TableDescription<SsasDatabaseContext, ServerRoleMetadata>();

            roleProperties.Columns.Add(
                new TableColumnDataGenerator<SsasDatabaseContext, ServerRoleMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, ServerRoleMetadata>.GetStringDataSimple(GetDateCreated),
                    "Date created"));

            roleProperties.Columns.Add(
                new TableColumnDataGenerator<SsasDatabaseContext, ServerRoleMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, ServerRoleMetadata>.GetStringDataSimple(GetDescription),
                    "Description"));

            roleProperties.Columns.Add(
                new TableColumnYesNoGenerator<SsasDatabaseContext, ServerRoleMetadata>(new TableColumnYesNoGenerator<SsasDatabaseContext,ServerRoleMetadata>.GetBooleanValueSimple(GetIsLoaded),
                    "Is loaded"));

            roleProperties.Columns.Add(
                new TableColumnDataGenerator<SsasDatabaseContext, ServerRoleMetadata>(new TableColumnDataGenerator<SsasDatabaseContext, ServerRoleMetadata>.GetStringDataSimple(GetLastSchemaUpdate),
                    "Last schema update"));

            // A fresh SsasDatabaseContext is built from the current context's Server and Database
            // and passed along with m_role.
            TableGenerator<SsasDatabaseContext, ServerRoleMetadata>.GeneratePropertyTable(generator, new SsasDatabaseContext(Context.Server, Context.Database), m_role, roleProperties);
            generator.WriteLine(" ");
        }

        private void GenerateRowFilters(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Row filters");

            generator.SetStyle(StyleTypes.TableCaption);
            // Three columns: table name, DAX filter text and the State value's ToString text.
            generator.StartTable(new[] { new WidthDescription(30, true), new WidthDescription(40, true), new WidthDescription(20, true) }, new WidthDescription(95, true));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Table");
            generator.InsertCell();
            generator.Write("Dax filter");
            generator.InsertCell();
            generator.Write("State");

            generator.EndRow();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.Table);

            // One row per entry in TablePermissions; with no entries only the heading row is
            // written.
            foreach (var filter in m_role.TablePermissions)
            {
                generator.InsertCell();
                generator.InsertHyperlink(filter.TableName);

                generator.InsertCell();
                generator.InsertHyperlink(filter.DaxFilter);

                generator.InsertCell();
                generator.InsertHyperlink(filter.State.ToString());

                generator.EndRow();
            }

            generator.EndTable();
            generator.WriteLine(" ");
        }

        /// <summary>
        /// The only place m_role is assigned, reached through SetRole.
        /// </summary>
        private void Role(ServerRoleMetadata role)
        {
            m_role = role;
        }
        #endregion
    }
}
