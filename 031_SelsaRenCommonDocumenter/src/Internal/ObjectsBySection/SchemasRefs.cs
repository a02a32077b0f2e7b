/*
 * Keeps a static, per-context registry that groups schema-scoped objects into SchemaRefs by schema
 * name. The public AddObject accepts only twelve object classes and reads each schema name through
 * ISql2005SchemaScopedObject. Objects with a non-empty name go to the private overload, which
 * creates the context list and schema entry on first use. GetSchemas returns a sorted copy, and
 * Invalidate clears every context at once.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ObjectsBySection
{
	internal static class SchemasRefs
	{
		private static readonly Dictionary<IDatabaseContext<IDatabaseDatasource>, List<SchemaRefs>> schemasByContext = new Dictionary<IDatabaseContext<IDatabaseDatasource>, List<SchemaRefs>>();

		public static void AddObject(IDatabaseContext<IDatabaseDatasource> context, SqlObject sqlObject)
		{
			switch (sqlObject.ObjectClass)
			{
				case SqlObjClass.Function:
				case SqlObjClass.Procedure:
				case SqlObjClass.Rule:
				case SqlObjClass.Table:
				case SqlObjClass.Trigger:
				case SqlObjClass.View:
				case SqlObjClass.DataType:
				case SqlObjClass.Queue:
				case SqlObjClass.Synonym:
				case SqlObjClass.XmlSchemaCollection:
				case SqlObjClass.Sequence:
				case SqlObjClass.Default:
					{
						// The cast throws InvalidCastException if an object of these classes does
						// not implement the interface.
						string schemaName = ((ISql2005SchemaScopedObject)sqlObject).SchemaName;
						// Objects with a null or empty schema name are skipped rather than grouped
						// under an empty key.
						if (!string.IsNullOrEmpty(schemaName))
						{
							AddObject(sqlObject, context, schemaName);
						}

						break;
					}
				default:
					return;
			}
		}

		public static List<SchemaRefs> GetSchemas(IDatabaseContext<IDatabaseDatasource> context)
		{
			if (!schemasByContext.TryGetValue(context, out List<SchemaRefs> schemaRefses))
			{
				return new List<SchemaRefs>();
			}

			// Copying before sorting keeps the stored list in insertion order; the SchemaRefs
			// instances themselves are shared.
			List<SchemaRefs> schemas = new List<SchemaRefs>(schemaRefses);

			schemas.Sort(Compare);

			return schemas;
		}

		internal static void Invalidate()
		{
			schemasByContext.Clear();
		}

		private static void AddObject(SqlObject sqlObject, IDatabaseContext<IDatabaseDatasource> context, string schemaName)
		{
			if (!schemasByContext.TryGetValue(context, out List<SchemaRefs> list))
			{
				list = new List<SchemaRefs>();
				schemasByContext[context] = list;
			}

			SchemaRefs schema = FindSchema(schemaName, list);

			if (schema == null)
			{
				schema = new SchemaRefs(schemaName);
				list.Add(schema);
			}

			schema.AddObject(sqlObject);
		}

		private static int Compare(SchemaRefs x, SchemaRefs y)
		{
			// Ordinal comparison, so "Sales" sorts before "dbo" because uppercase letters have
			// lower code points.
			return string.Compare(x.SchemaName, y.SchemaName, StringComparison.Ordinal);
		}

		private static SchemaRefs FindSchema(string schemaName, IEnumerable<SchemaRefs> schemas)
		{
			foreach (SchemaRefs schema in schemas)
			{
				// string.Equals(string) is ordinal and case-sensitive, so "dbo" and "DBO" become
				// separate entries.
				if (schema.SchemaName.Equals(schemaName))
				{
					return schema;
				}
			}

			return null;
		}
	}
}
