/*
 * Holds the shared state for a refactoring pass over a DML trigger body. Its list collects the
 * names of columns that the trigger reads from its inserted or deleted rows.
 */
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
	internal class DmlTriggerColumnDependenciesContext : RefactorTextObjectGlobalContext
	{
		public DmlTriggerColumnDependenciesContext(RefactorTextObjectHelper helper, SelsaRen.Common.Scripting.SqlObject processedObject) : base(helper, processedObject)
		{
			ColumnsDependencies = new List<string>();
		}

		/// <summary>
		/// Starts empty and is filled by SelectStatementDependenciesRefactor.ProcessColumn. It is a
		/// list, so a column referenced several times appears several times.
		/// </summary>
		internal List<string> ColumnsDependencies { get; }
	}
}
