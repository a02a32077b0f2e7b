/*
 * Keeps a static, per-context registry of FilegroupRefs that groups tables, views, full-text
 * catalogs and queues by the filegroup or partition scheme they are stored on. The public
 * AddObject finds each storage location and hands it to the private overload. That overload
 * creates the context's list and the group on first use. GetFileGroups and GetPartitionSchemes
 * return sorted copies, split by IsPartitionScheme. The registry lives across calls until
 * Invalidate clears every context at once.
 */
using System.Collections.Generic;

using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ObjectsBySection
{
	internal static class FilegroupsRefs
	{
		private const string PRIMARY_FILEGROUP_NAME = "PRIMARY";
		/// <summary>
		/// Keyed by context instance; lists only grow, and nothing but Invalidate removes entries.
		/// </summary>
		private static readonly Dictionary<IDatabaseContext<IDatabaseDatasource>, List<FilegroupRefs>> groupsByContext = new Dictionary<IDatabaseContext<IDatabaseDatasource>, List<FilegroupRefs>>();

		public static void AddObject(IDatabaseContext<IDatabaseDatasource> context, SqlObject sqlObject)
		{
			switch (sqlObject.ObjectClass)
			{
				case SqlObjClass.Table:
					{
						SqlTable sqlTable = (SqlTable)sqlObject;

						AddObject(sqlObject, context, sqlTable.FileGroup);
						// Each index's filegroup is registered under the index's parent table. A
						// table with data on FG1 and an index on FG2 therefore appears in both
						// groups.
						foreach (SqlIndex index in sqlTable.Indexes)
						{
							SqlTable sTable = (SqlTable)index.Parent;

							AddObject(sTable, context, index.FileGroup);
						}

						break;
					}
				case SqlObjClass.View:
					{
						SqlView sqlView = (SqlView)sqlObject;

						// Views are grouped only through their indexes, so a view with no indexes
						// is not recorded here.
						foreach (SqlIndex index in sqlView.Indexes)
						{
							SqlView sView = (SqlView)index.Parent;

							AddObject(sView, context, index.FileGroup);
						}

						break;
					}
				// Only Sql2005FulltextCatalog instances match; any other full-text catalog object
				// hits no case and is ignored.
				case SqlObjClass.FulltextCatalog when sqlObject is Sql2005FulltextCatalog sql2005FulltextCatalog:
					{
						// PRIMARY is looked up even when the catalog has its own filegroup; the
						// as-cast yields null if the entry is not a SqlFileGroup.
						SqlFileGroup primaryFg = context.Database.InternalScripting.FileGroups.AsIDictionary[PRIMARY_FILEGROUP_NAME] as SqlFileGroup;
						SqlFileGroup fgFileGroup = sql2005FulltextCatalog.FileGroup ?? primaryFg;

						// The catalog is skipped when neither its own filegroup nor PRIMARY
						// resolves to a SqlFileGroup.
						if (fgFileGroup == null)
						{
							break;
						}

						AddObject(sqlObject, context, fgFileGroup);
						break;
					}
				case SqlObjClass.Queue:
					{
						// A direct cast, so a Queue-class object that is not a Sql2005Queue throws
						// InvalidCastException.
						Sql2005Queue sql2005Queue = (Sql2005Queue)sqlObject;

						AddObject(sqlObject, context, sql2005Queue.FileGroup);
						break;
					}
			}
		}

		public static List<FilegroupRefs> GetFileGroups(IDatabaseContext<IDatabaseDatasource> context)
		{
			return GetFileGroups(context, false);
		}

		/// <summary>
		/// Partition schemes share the registry with filegroups, and the IsPartitionScheme flag
		/// separates the two result sets.
		/// </summary>
		public static List<FilegroupRefs> GetPartitionSchemes(IDatabaseContext<IDatabaseDatasource> context)
		{
			return GetFileGroups(context, true);
		}

		internal static void Invalidate()
		{
			groupsByContext.Clear();
		}

		private static void AddObject(SqlObject sqlObject, IDatabaseContext<IDatabaseDatasource> context, SqlFileGroup sqlFileGroup)
		{
			if (!groupsByContext.TryGetValue(context, out List<FilegroupRefs> list))
			{
				list = new List<FilegroupRefs>();
				groupsByContext[context] = list;
			}

			// A null filegroup is replaced with the PRIMARY entry. If that lookup is not a
			// SqlFileGroup, the group is keyed by null and its LinkSuffix still reads PRIMARY.
			if (sqlFileGroup == null)
			{
				sqlFileGroup = context.Database.InternalScripting.FileGroups[PRIMARY_FILEGROUP_NAME] as SqlFileGroup;
			}
			FilegroupRefs group = FindGroup(sqlFileGroup, list);

			if (group == null)
			{
				group = new FilegroupRefs(sqlFileGroup);
				list.Add(group);
			}

			group.AddObject(sqlObject);
		}

		private static int CompareGroups(FilegroupRefs x, FilegroupRefs y)
		{
			// Uses an invariant, culture-aware comparison, unlike the ordinal sort of schemas. A
			// group with a null filegroup sorts first, because string.Compare orders null before
			// any string.
			return string.Compare(x.SqlFileGroup?.Name, y.SqlFileGroup?.Name, System.StringComparison.InvariantCulture);
		}

		private static FilegroupRefs FindGroup(SqlFileGroup sqlFileGroup, IEnumerable<FilegroupRefs> groups)
		{
			foreach (FilegroupRefs grp in groups)
			{
				if (grp.SqlFileGroup == sqlFileGroup)
				{
					return grp;
				}
			}

			return null;
		}

		private static List<FilegroupRefs> GetFileGroups(IDatabaseContext<IDatabaseDatasource> context, bool isPartitionScheme)
		{
			if (!groupsByContext.TryGetValue(context, out List<FilegroupRefs> tmpRefs))
			{
				// An unknown context gives a fresh empty list rather than null.
				return new List<FilegroupRefs>();
			}

			// A new list is built on each call, so sorting it leaves the registry's insertion
			// order untouched; the FilegroupRefs inside are the shared instances.
			List<FilegroupRefs> groups = new List<FilegroupRefs>();

			foreach (FilegroupRefs grp in tmpRefs)
			{
				if (grp.IsPartitionScheme == isPartitionScheme)
				{
					groups.Add(grp);
				}
			}

			groups.Sort(CompareGroups);

			return groups;
		}
	}
}
