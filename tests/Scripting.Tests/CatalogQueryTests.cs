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
	}
}
