/*
 * Collects the tables, views, full-text catalogs and queues stored on one filegroup or partition
 * scheme, with no duplicates in any list. AddObject routes an object by its ObjectClass and drops
 * any other class without error. A null SqlFileGroup makes LinkSuffix return the bare primary name
 * rather than an "ObjectsByFileGroup.<name>" string, and makes IsPartitionScheme false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal.ObjectsBySection
{
	internal class FilegroupRefs
	{
		private const string PRIMARY_FILEGROUP_NAME = "PRIMARY";

		public FilegroupRefs(SqlFileGroup sqlFileGroup)
		{
			SqlFileGroup = sqlFileGroup;
		}

		/// <summary>
		/// With a null SqlFileGroup the null-conditional yields null, which never equals
		/// PartitionScheme, so the result is false.
		/// </summary>
		public bool IsPartitionScheme => SqlFileGroup?.ObjectClass == SqlObjClass.PartitionScheme;

		/// <summary>
		/// For example, a filegroup named FG1 gives "ObjectsByFileGroup.FG1".
		/// </summary>
		public string LinkSuffix => SqlFileGroup == null ? PRIMARY_FILEGROUP_NAME : string.Format(CultureInfo.InvariantCulture, "ObjectsByFileGroup.{0}", SqlFileGroup.Name);

		public List<SqlObject> FullTextCatalogs { get; } = new List<SqlObject>();

		public SqlFileGroup SqlFileGroup { get; }

		public List<SqlObject> Queues { get; } = new List<SqlObject>();

		public List<SqlObject> Tables { get; } = new List<SqlObject>();

		public List<SqlObject> Views { get; } = new List<SqlObject>();

		public void AddObject(SqlObject obj)
		{
			switch (obj.ObjectClass)
			{
				case SqlObjClass.View:
					AddToList(Views, obj);
					break;
				case SqlObjClass.Table:
					AddToList(Tables, obj);
					break;
				case SqlObjClass.FulltextCatalog:
					AddToList(FullTextCatalogs, obj);
					break;
				case SqlObjClass.Queue:
					AddToList(Queues, obj);
					break;
			}
		}

		private static void AddToList(ICollection<SqlObject> list, SqlObject obj)
		{
			// Contains uses the list's default equality and scans linearly. A table that
			// FilegroupsRefs registers once for its own filegroup and again for an index on that
			// same filegroup therefore keeps a single entry.
			if (!list.Contains(obj))
			{
				list.Add(obj);
			}
		}
	}
}
