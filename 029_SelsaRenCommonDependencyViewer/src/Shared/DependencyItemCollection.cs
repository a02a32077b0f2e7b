using System;
using System.Collections.Generic;

namespace SelsaRen.Common.DependencyViewer.Shared
{
	public class DependencyItemCollection : List<DependencyItem>
	{
		/// <summary>
		/// The entry whose item has this schema and object name (ignoring case), or null.
		/// </summary>
		public DependencyItem this[string schema, string obj]
		{
			get
			{
				return Find(d => d != null && d.SchemaItem != null &&
				                 string.Equals(d.SchemaItem.Schema, schema, StringComparison.OrdinalIgnoreCase) &&
				                 string.Equals(d.SchemaItem.Object, obj, StringComparison.OrdinalIgnoreCase));
			}
		}
	}
}
