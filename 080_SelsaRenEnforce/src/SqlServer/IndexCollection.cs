/*
 * Builds the index list of one table or view when constructed. For a table it adds primary keys
 * first, then unique constraints, ordinary indexes and XML indexes, each wrapped as an Index owned
 * by the same parent. A view contributes only its ordinary indexes.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class IndexCollection : SqlObjectsBase<Index>
	{
		private readonly RuledObjectBase parent = null;

		internal IndexCollection(TableViewBase ownerObject)
		{
			parent = ownerObject;

			// PK
			System.Collections.ICollection lsCol = null;
            // Only this primary-key branch tolerates a null collection; the later branches
            // enumerate theirs directly.
            if (Parent is Table)
                lsCol = ((Table)Parent).ScripterTable.PrimaryKeys;
			if (null != lsCol)
				foreach (SqlIndexedConstraint sic in lsCol)
					Add(new Index(sic, ownerObject));

			// Unique
            if (Parent is Table)
            {
                lsCol = ((Table)Parent).ScripterTable.Uniques;
                foreach (SqlIndexedConstraint sic in lsCol) 
                    Add(new Index(sic, ownerObject));
            }

			//Indexes
            if (Parent is Table)
                lsCol = ((Table)Parent).ScripterTable.Indexes;
            else 
                lsCol = ((View)Parent).ScripterView.Indexes;
			foreach (SqlIndexedConstraint sic in lsCol)
				Add(new Index(sic, ownerObject));

			// XML Indexes
			if (Parent is Table)
				foreach (SqlIndexedConstraint sic in ((Table) Parent).ScripterTable.XmlIndexes)
					Add(new Index(sic, ownerObject));
		}

		/// <summary>
		/// Settable selection slot; nothing in this class assigns it.
		/// </summary>
		public Index ActiveIndex
		{
			set;
			get;
		}

		public RuledObjectBase Parent
		{
			get
			{
				return parent;
			}
		}
	}
}
