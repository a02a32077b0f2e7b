using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SelsaRen.QueryExecutionPlan.ViewModel;
using Xunit;

namespace Plan.Tests
{
    /// <summary>
    /// The Open Query Store scripts the provider runs on servers before 2016 (no server here: they are
    /// parsed as T-SQL and read for the objects they create).
    /// </summary>
    public class OpenQueryStoreScriptTests
    {
        const string Namespace = "SelsaRen.QueryExecutionPlan.ViewModel.SelsaRenOpenQueryStore.";

        // the scripts the provider and the Query Store document run in one command, not split at GO lines
        static readonly string[] SingleBatch =
        {
            "InstallServiceBroker", "CreateServiceBrokerDataCollectionProcedure", "CreateServiceBrokerStartupProcedure",
            "CreateServiceBrockerStopProcedure", "CreateGolbalStartupProcedure", "InstallServiceBrokerCertificate",
            "StartDataCollecting", "UninstallQuery", "DropFromMaster", "CheckUnsupportedVersion", "CheckOldSupportedVersion",
            "UninstallOldVersionQuery", "DropOldFromMaster",
        };

        static Type QueriesType(string name)
        {
            return typeof(OpenQueryStoreProvider).Assembly.GetType(Namespace + name, true);
        }

        static Dictionary<string, string> Scripts(string className)
        {
            return QueriesType(className).GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .ToDictionary(f => f.Name, f => (string)f.GetValue(null));
        }

        static TSqlScript Parse(string name, string sql)
        {
            IList<ParseError> errors;
            var script = (TSqlScript)new TSql120Parser(true).Parse(new StringReader(sql), out errors);
            Assert.True(errors.Count == 0, name + ": " + string.Join("; ", errors.Select(e => e.Line + ": " + e.Message)));
            return script;
        }

        class Created : TSqlFragmentVisitor
        {
            public readonly Dictionary<string, HashSet<string>> Tables = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);

            public override void Visit(CreateTableStatement node)
            {
                Tables[node.SchemaObjectName.BaseIdentifier.Value] = new HashSet<string>(
                    node.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value), StringComparer.OrdinalIgnoreCase);
            }

            public override void Visit(CreateViewStatement node)
            {
                var select = (QuerySpecification)node.SelectStatement.QueryExpression;
                Tables[node.SchemaObjectName.BaseIdentifier.Value] = new HashSet<string>(
                    select.SelectElements.OfType<SelectScalarExpression>().Select(e => e.ColumnName?.Value
                        ?? ((ColumnReferenceExpression)e.Expression).MultiPartIdentifier.Identifiers.Last().Value), StringComparer.OrdinalIgnoreCase);
            }
        }

        class Read : TSqlFragmentVisitor
        {
            public readonly List<SchemaObjectName> Tables = new List<SchemaObjectName>();
            public readonly HashSet<string> Columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public readonly HashSet<string> Aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            public override void Visit(NamedTableReference node) { Tables.Add(node.SchemaObject); }
            public override void Visit(SelectScalarExpression node) { if (node.ColumnName != null) Aliases.Add(node.ColumnName.Value); }
            public override void Visit(ColumnReferenceExpression node)
            {
                if (node.MultiPartIdentifier != null)
                    Columns.Add(node.MultiPartIdentifier.Identifiers.Last().Value);
            }
        }

        [Fact]
        public void Installation_scripts_parse_and_those_run_in_one_command_hold_no_GO_line()
        {
            var scripts = Scripts("OpenQueryStoreInstallationQueries");
            Assert.Equal(16, scripts.Count);
            foreach (var script in scripts)
            {
                // the provider formats the scripts that name the database (and the certificate's GUID) with string.Format
                string sql = string.Format(script.Value, Guid.NewGuid(), "Sales");
                Parse(script.Key, sql);
                if (SingleBatch.Contains(script.Key))
                    Assert.DoesNotMatch(@"(?im)^\s*GO\s*$", sql);
            }
        }

        [Fact]
        public void Installation_creates_every_oqs_table_and_column_the_store_and_dashboard_queries_read()
        {
            var created = new Created();
            var installation = Scripts("OpenQueryStoreInstallationQueries");
            Parse("InstallQuery", string.Format(installation["InstallQuery"], "Sales")).Accept(created);
            Assert.Contains("oqs_classic_db", created.Tables["collection_metadata"]);

            var dashboard = Activator.CreateInstance(QueriesType("OpenQueryStoreDashboardQueries"), true);
            var readers = Scripts("OpenQueryStoreQueries")
                .Select(s => new { s.Key, Sql = string.Format(s.Value, 10, "avg_duration_microseconds") })
                .Concat(dashboard.GetType().GetProperties()
                    .Select(p => new { Key = p.Name, Sql = string.Format((string)p.GetValue(dashboard), 24) }))
                .Where(r => r.Sql.Length > 0);

            int checkedQueries = 0;
            foreach (var reader in readers)
            {
                var read = new Read();
                Parse(reader.Key, reader.Sql).Accept(read);
                // queries of the server's own views (the scheduler's status, the server's wait totals) are left out
                if (read.Tables.Count == 0 || read.Tables.Any(t => !string.Equals(t.SchemaIdentifier?.Value, "oqs", StringComparison.OrdinalIgnoreCase)))
                    continue;

                checkedQueries++;
                var tables = read.Tables.Select(t => t.BaseIdentifier.Value).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                Assert.All(tables, t => Assert.True(created.Tables.ContainsKey(t), reader.Key + " reads oqs." + t + ", which is not created"));
                var columns = new HashSet<string>(tables.SelectMany(t => created.Tables[t]), StringComparer.OrdinalIgnoreCase);
                Assert.All(read.Columns.Where(c => !read.Aliases.Contains(c)),
                    c => Assert.True(columns.Contains(c), reader.Key + " reads " + c + ", which none of " + string.Join(", ", tables) + " has"));
            }
            Assert.True(checkedQueries >= 10, checkedQueries + " queries checked");
        }

        [Fact]
        public void Upgrade_drops_each_default_it_adds_again_when_the_default_is_there()
        {
            string update = Scripts("OpenQueryStoreUpdateQueries")["UpdateOqsMain"];
            var drops = Regex.Matches(update, @"OBJECT_ID\('([\w.]+)', '(\w+)'\) IS NOT NULL\)\s*BEGIN\s*ALTER TABLE \[oqs\]\.\[collection_metadata\] DROP CONSTRAINT (\w+)")
                .Cast<Match>().ToList();

            Assert.Equal(7, drops.Count);
            // a default constraint is of type D and lives in its table's schema
            Assert.All(drops, d => Assert.Equal("oqs." + d.Groups[3].Value + " D", d.Groups[1].Value + " " + d.Groups[2].Value));
        }

        [Fact]
        public void Every_ranking_column_of_the_query_list_is_selected_by_both_providers()
        {
            var builtIn = (string)typeof(QueryStoreProvider).GetField("m_selectQueryStore", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var open = Scripts("OpenQueryStoreQueries")["SelectQueryStore"];
            foreach (var sql in new[] { string.Format(builtIn, 10), string.Format(open, 10, "query_id") })
            {
                var select = (QuerySpecification)((SelectStatement)Parse("SelectQueryStore", sql).Batches[0].Statements[0]).QueryExpression;
                var names = new HashSet<string>(select.SelectElements.OfType<SelectScalarExpression>()
                    .Select(e => e.ColumnName?.Value ?? (e.Expression as ColumnReferenceExpression)?.MultiPartIdentifier.Identifiers.Last().Value)
                    .Where(n => n != null), StringComparer.OrdinalIgnoreCase);
                Assert.All(QueryStoreProvider.CATEGORIES.Where(c => c.CanFilter), c => Assert.Contains(c.FieldName, names));
            }
        }
    }
}
