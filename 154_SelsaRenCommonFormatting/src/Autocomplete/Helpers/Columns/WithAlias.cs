/*
 * Pairs a WITH alias name with its explicit column list, stored as given; PrepareDataSources turns
 * each one into a WITH data source.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
	class WithAlias
	{
		#region Ctors

		internal WithAlias(ObjectName name, List<string> columns)
		{
			Name = name;
			Columns = columns;
		}

		#endregion

		#region Internal properties

		internal List<string> Columns { get; }
		internal ObjectName Name { get; }

		#endregion
	}
}
