/*
 * Fills itself from the index's scripter columns and falls back to the SMO index's columns only
 * when the scripter yields none, so members come from one source, never both.
 */
using System;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class IndexedColumnCollection : SqlObjectsBase<IndexedColumn>
	{
		internal IndexedColumnCollection(Index index)
		{
			Parent = index;

			foreach (Sql2005IndexColumn sic in index.ScripterConstraint.Columns)
				Add(new IndexedColumn(sic, Parent));

			if (0 == Count)
			{
				foreach (Microsoft.SqlServer.Management.Smo.IndexedColumn ic in index.SmoIndex.IndexedColumns)
					Add (new IndexedColumn (ic, Parent));
			}
		}

		public Index Parent
		{
			get;
		}
	}
}
