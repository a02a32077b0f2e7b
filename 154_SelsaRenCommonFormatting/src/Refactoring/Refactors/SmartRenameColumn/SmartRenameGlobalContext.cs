/*
 * Holds the state shared by the smart column rename refactors during one run: the old and new
 * column names, and whether view column names are renamed as well, which is false with the
 * four-argument constructor. It also holds the filter definition most recently changed and a
 * dictionary of renamed computed columns.
 */
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Helpers;
using SelsaRen.Common.Scripting;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
	internal class SmartRenameGlobalContext : RefactorTextObjectGlobalContext
	{
		#region Constructors

		public SmartRenameGlobalContext(string oldColumnName, string newColumnName,
			SmartRenameColumnHelper helper, SqlObject processedObject)
			: this(oldColumnName, newColumnName, helper, processedObject, false)
		{
		}

		public SmartRenameGlobalContext(string oldColumnName, string newColumnName,
			SmartRenameColumnHelper helper, SqlObject processedObject, bool renameViewColumn)
			: base(helper, processedObject)
		{
			this.NewName = newColumnName;
			this.OldName = oldColumnName;
			// The metadata helper is passed as the key comparer, so keys are matched by its rules
			// rather than by default string equality.
			RenamedComputerColumns = new Dictionary<string, string>(helper.MetadataHelper);
			this.RenameViewColumn = renameViewColumn;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Set by the statistics refactor to the filter it changed; it is null when no filter held
		/// a match.
		/// </summary>
		internal Token FilterDefinition { get; set; }

        public string NewName { get; }

        public string OldName { get; }

        internal Dictionary<string, string> RenamedComputerColumns { get; set; }

        internal bool RenameViewColumn { get; }

		#endregion Properties
	}
}
