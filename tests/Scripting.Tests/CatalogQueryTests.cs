using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;
using Xunit.Abstractions;

namespace Scripting.Tests
{
	/// <summary>
	/// The catalog queries the metadata classes load by name (no server here: each is parsed as T-SQL and its
	/// select list is compared with the columns its reader reads).
	/// </summary>
	public class CatalogQueryTests
	{
		const BindingFlags Static = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

		// Resources no file holds yet.
		static readonly string[] s_notWritten = { };

		// The reader's own forms that cannot both hold: AllEncryptedObjects2005 appends "WHERE t1.object_id=..." to the
		// text EncryptedObjects2005 appends "AND t1.object_id=..." to.
		static readonly string[] s_conflictingIdForms = { "AllEncryptedObjects2005.GetQuery(String)" };

		static readonly Dictionary<string, string> s_serverFilters = new Dictionary<string, string>
		{
			{ "ReloadMetadataAlert", "WHERE sa.name in (@alert_name0,@alert_name1)" },
			{ "ReloadMetadataOperator", "WHERE so.name in (@operatorName0)" },
			{ "ReloadMetadataLinkedServer70", "and srv.srvname in (@srvname0)" },
			{ "ReloadMetadataLinkedServer80", "and srv.srvname in (@srvname0)" },
			{ "ReloadMetadataLogin70", "WHERE name in ('sa')" },
			{ "ReloadMetadataLogin80", "WHERE name in ('sa')" },
			{ "ReloadMetadataLogin90", "WHERE t1.name in ('sa')" },
			{ "ReloadLoginUsers", "280" },
			{ "ReloadLoginUsers90", "280" },
			{ "ReloadBackupDeviceMediaSet", "Backups" },
			{ "ReloadBackupDeviceBackupSet", "Backups" },
			{ "ReloadLanguageAlias", "Deutsch" },
		};

		readonly ITestOutputHelper m_output;

		public CatalogQueryTests(ITestOutputHelper output)
		{
			m_output = output;
		}

		static TSqlScript Parse(string sql, out IList<ParseError> errors)
		{
			return (TSqlScript)new TSql150Parser(true).Parse(new StringReader(sql), out errors);
		}

		static List<string> SelectedColumns(QueryExpression query)
		{
			while (query is BinaryQueryExpression)
				query = ((BinaryQueryExpression)query).FirstQueryExpression;
			while (query is QueryParenthesisExpression)
				query = ((QueryParenthesisExpression)query).QueryExpression;
			var spec = (QuerySpecification)query;
			var names = new List<string>();
			foreach (SelectElement element in spec.SelectElements)
			{
				var scalar = element as SelectScalarExpression;
				if (scalar != null)
				{
					if (scalar.ColumnName != null)
						names.Add(scalar.ColumnName.Value);
					else if (scalar.Expression is ColumnReferenceExpression)
						names.Add(((ColumnReferenceExpression)scalar.Expression).MultiPartIdentifier.Identifiers.Last().Value);
					else
						names.Add("?");
				}
				else if (element is SelectStarExpression && spec.FromClause != null && spec.FromClause.TableReferences.Count == 1
					&& spec.FromClause.TableReferences[0] is QueryDerivedTable)
					names.AddRange(SelectedColumns(((QueryDerivedTable)spec.FromClause.TableReferences[0]).QueryExpression));
				else
					names.Add("*");
			}
			return names;
		}

		static List<string> SelectedColumns(TSqlScript script)
		{
			var select = script.Batches.SelectMany(b => b.Statements).OfType<SelectStatement>().First();
			return SelectedColumns(select.QueryExpression);
		}

		static List<string> ReaderColumns(Type type)
		{
			PropertyInfo columns = type.GetProperty("Columns", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (columns == null)
				return null;
			var list = (IEnumerable)columns.GetValue(Activator.CreateInstance(type, true));
			return list.Cast<object>().Select(c => (string)c.GetType().GetProperty("Name").GetValue(c)).ToList();
		}

		[Fact]
		public void CatalogQueries_ParseAndSelectTheColumnsTheirReadersReadInOrder()
		{
			Assembly scripting = typeof(SelsaRen.Common.Scripting.Scripting).Assembly;
			var missing = new List<string>();
			var failures = new List<string>();
			var byText = new Dictionary<string, List<Tuple<Type, List<string>, List<string>>>>();
			foreach (Type type in scripting.GetTypes().Where(t => t.Namespace == "SelsaRen.Common.Scripting.Metadata" || t.Namespace == "SelsaRen.Common.Scripting"))
			{
				foreach (MethodInfo method in type.GetMethods(Static).Where(m => m.Name.StartsWith("GetQuery") && m.DeclaringType == type && m.ReturnType == typeof(string)))
				{
					ParameterInfo[] parameters = method.GetParameters();
					object[] args;
					if (parameters.All(p => p.IsOptional))
						args = parameters.Select(p => p.DefaultValue).ToArray();
					else if (parameters.Length == 1 && parameters[0].ParameterType == typeof(int))
						args = new object[] { 7 };
					else if (parameters.Length == 1 && parameters[0].ParameterType == typeof(string))
						args = new object[] { "7" };
					else
						continue;
					string form = type.Name + "." + method.Name + "(" + string.Join(",", parameters.Select(p => p.ParameterType.Name)) + ")";
					string sql;
					try
					{
						sql = (string)method.Invoke(null, args);
					}
					catch (TargetInvocationException e) when (e.InnerException is ArgumentNullException)
					{
						missing.Add(form);
						continue;
					}
					IList<ParseError> errors;
					TSqlScript script = Parse(sql, out errors);
					if (errors.Count > 0)
					{
						if (!s_conflictingIdForms.Contains(form))
							failures.Add(form + " does not parse: " + errors[0].Line + ": " + errors[0].Message);
						continue;
					}
					if (parameters.Length != 0 && !parameters.All(p => p.IsOptional))
						continue;
					List<string> reader = ReaderColumns(type);
					if (reader == null || reader.Count == 0)
						continue;
					List<string> selected = SelectedColumns(script);
					List<Tuple<Type, List<string>, List<string>>> group;
					// the All* readers read the same resource over the all_* catalog views
					string text = sql.Replace("sys.all_columns", "sys.columns").Replace("all_parameters", "parameters").Replace("all_sql_modules", "sql_modules");
					if (!byText.TryGetValue(text, out group))
						byText[text] = group = new List<Tuple<Type, List<string>, List<string>>>();
					group.Add(Tuple.Create(type, reader, selected));
				}
			}
			// the server objects' queries, read by name from their DataRows
			Type server = scripting.GetType("SelsaRen.Common.ServerScripting.QueryConstants");
			foreach (PropertyInfo property in server.GetProperties(Static))
			{
				try
				{
					string sql = (string)property.GetValue(null);
					string filter;
					s_serverFilters.TryGetValue(property.Name, out filter);
					// the texts with {0} are format strings: each is filled as its caller fills it, a name filter also as empty (no list)
					var texts = new List<string> { sql.Contains("{0}") ? string.Format(sql, filter) : sql };
					if (property.Name.StartsWith("ReloadMetadata") && sql.Contains("{0}"))
						texts.Add(string.Format(sql, ""));
					foreach (string text in texts)
					{
						IList<ParseError> errors;
						Parse(text, out errors);
						if (errors.Count > 0)
							failures.Add("Queries.Server." + property.Name + " does not parse: " + errors[0].Line + ": " + errors[0].Message);
					}
				}
				catch (TargetInvocationException e) when (e.InnerException is FileNotFoundException)
				{
					missing.Add("Queries.Server." + property.Name);
				}
			}
			// A text two readers read can carry only one set of names: the other reader reads the same columns by position.
			foreach (var group in byText.Values)
			{
				foreach (var reader in group.Where(r => r.Item3.Count < r.Item2.Count))
					failures.Add(reader.Item1.Name + " reads " + reader.Item2.Count + " columns, the query selects " + reader.Item3.Count);
				if (!group.Any(r => r.Item3.Take(r.Item2.Count).SequenceEqual(r.Item2, StringComparer.OrdinalIgnoreCase)))
				{
					var r = group[0];
					int at = Enumerable.Range(0, Math.Min(r.Item2.Count, r.Item3.Count)).FirstOrDefault(i => !string.Equals(r.Item2[i], r.Item3[i], StringComparison.OrdinalIgnoreCase));
					failures.Add(string.Join("/", group.Select(g => g.Item1.Name)) + ": column " + at + " is " + (at < r.Item3.Count ? r.Item3[at] : "-") + ", the reader reads " + r.Item2[at]);
				}
			}
			foreach (string m in missing)
				m_output.WriteLine("missing: " + m);
			Assert.Empty(failures);
			Assert.Equal(s_notWritten.OrderBy(x => x), missing.Distinct().OrderBy(x => x));
		}
			class CatalogReferences : TSqlFragmentVisitor
		{
			public readonly Dictionary<string, string> Aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			public readonly List<Tuple<string, string>> Columns = new List<Tuple<string, string>>();

			public override void Visit(NamedTableReference node)
			{
				if (node.Alias != null && node.SchemaObject.SchemaIdentifier != null)
					Aliases[node.Alias.Value] = node.SchemaObject.SchemaIdentifier.Value + "." + node.SchemaObject.BaseIdentifier.Value;
			}

			public override void Visit(ColumnReferenceExpression node)
			{
				if (node.MultiPartIdentifier != null && node.MultiPartIdentifier.Count == 2)
					Columns.Add(Tuple.Create(node.MultiPartIdentifier[0].Value, node.MultiPartIdentifier[1].Value));
			}
		}

		static IEnumerable<Type> LoadableTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				// Mono lacks a few System.Data types some classes of the assembly name
				return e.Types.Where(t => t != null);
			}
		}

		// 052's SelsaRen.Common.SqlServerNNNN traits: the catalog views of each version and their columns
		static Dictionary<string, Dictionary<string, HashSet<string>>> CatalogOfVersions()
		{
			var catalog = new Dictionary<string, Dictionary<string, HashSet<string>>>();
			foreach (Type traits in LoadableTypes(typeof(SelsaRen.Common.SqlServer2017.SysCredentialsTraits).Assembly)
				.Where(t => t.Namespace != null && t.Namespace.StartsWith("SelsaRen.Common.SqlServer20")))
			{
				FieldInfo schema = traits.GetField("SCHEMA"), name = traits.GetField("NAME");
				if (schema == null || name == null || name.FieldType != typeof(string))
					continue;
				string version = traits.Namespace.Substring("SelsaRen.Common.SqlServer".Length);
				Dictionary<string, HashSet<string>> views;
				if (!catalog.TryGetValue(version, out views))
					catalog[version] = views = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
				var columns = new HashSet<string>(traits.GetFields().Where(f => f.Name.EndsWith("_COLUMN_ID") && f.IsLiteral)
					.Select(f => f.Name.Substring(0, f.Name.Length - "_COLUMN_ID".Length)), StringComparer.OrdinalIgnoreCase);
				if (columns.Count > 0)
					views[schema.GetValue(null) + "." + name.GetValue(null)] = columns;
			}
			return catalog;
		}

		[Fact]
		public void CatalogQueries_ReadColumnsTheCatalogOfTheirVersionHolds()
		{
			var catalog = CatalogOfVersions();
			string[] versions = { "2000", "2005", "2008", "2012", "2014", "2016", "2017" };
			var failures = new List<string>();
			int checkedColumns = 0;
			foreach (Type type in typeof(SelsaRen.Common.Scripting.Scripting).Assembly.GetTypes().Where(t => t.Namespace == "SelsaRen.Common.Scripting.Metadata" || t.Namespace == "SelsaRen.Common.Scripting"))
			{
				MethodInfo method = type.GetMethods(Static).FirstOrDefault(m => m.Name == "GetQuery" && m.DeclaringType == type && m.GetParameters().All(p => p.IsOptional));
				if (method == null)
					continue;
				// the version the class is for: 7.0 reads the 2000 system tables, Azure the 2012 catalog, Azure V12 the 2016 one
				string version = type.Name.EndsWith("AzureV12") ? "2016" : type.Name.EndsWith("Azure") ? "2012" : type.Name.EndsWith("70") ? "2000"
					: versions.FirstOrDefault(v => type.Name.EndsWith(v));
				if (version == null)
					continue;
				string sql = (string)method.Invoke(null, method.GetParameters().Select(p => p.DefaultValue).ToArray());
				IList<ParseError> errors;
				var references = new CatalogReferences();
				Parse(sql, out errors).Accept(references);
				foreach (var column in references.Columns)
				{
					string view;
					if (!references.Aliases.TryGetValue(column.Item1, out view))
						continue;
					// the 2000 system tables are served by later versions as sys compatibility views
					string compat = view.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? "sys." + view.Substring(4) : view;
					HashSet<string> columns = versions.SkipWhile(v => v != version)
						.Select(v => catalog[v].ContainsKey(view) ? catalog[v][view] : catalog[v].ContainsKey(compat) ? catalog[v][compat] : null)
						.FirstOrDefault(c => c != null);
					if (columns == null)
						continue;
					// the 2000 traits list a system table's stored columns; its computed ones (prec, fkey1...) are listed by the compatibility views
					if (version == "2000" && view != compat)
					{
						HashSet<string> compatColumns = versions.Skip(1).Select(v => catalog[v].ContainsKey(compat) ? catalog[v][compat] : null).FirstOrDefault(c => c != null);
						if (compatColumns != null)
							columns = new HashSet<string>(columns.Concat(compatColumns), StringComparer.OrdinalIgnoreCase);
					}
					checkedColumns++;
					if (!columns.Contains(column.Item2))
						failures.Add(type.Name + ": " + view + " has no column " + column.Item2 + " in " + version);
				}
			}
			Assert.Empty(failures.Distinct());
			Assert.True(checkedColumns > 1000, checkedColumns + " columns checked");
		}
	}
}
