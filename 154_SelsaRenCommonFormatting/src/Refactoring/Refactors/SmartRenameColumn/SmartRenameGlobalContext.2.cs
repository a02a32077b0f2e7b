/*
 * Carries the state of one rename pass through the refactors: the old and new column names,
 * whether the text being processed is the view that owns the column, and the results handed back,
 * namely rewritten computed column expressions and a rewritten filter or check expression token.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
	internal class SmartRenameGlobalContext : RefactorTextObjectGlobalContext
	{
		private readonly string m_oldName;
		private readonly string m_newName;
		private readonly bool m_renameViewColumn;

		private Dictionary<string, string> m_renamedComputerColumns;
		/// <summary>
		/// Null until a refactor stores the rewritten expression token; the helper reads its text
		/// only when the context reports Modified.
		/// </summary>
		private Token m_filterDefinition;

		public SmartRenameGlobalContext(string oldColumnName, string newColumnName, SmartRenameColumnHelper helper, SqlObject processedObject) :
			this(oldColumnName, newColumnName, helper, processedObject, false)
		{
		}

		public SmartRenameGlobalContext(string oldColumnName, string newColumnName, SmartRenameColumnHelper helper, SqlObject processedObject, bool renameViewColumn)
			: base(helper, processedObject)
		{
			m_newName = newColumnName;
			m_oldName = oldColumnName;
			// MetadataHelper is passed as the dictionary's comparer, so computed column names are
			// matched the way MetadataHelper compares names.
			m_renamedComputerColumns = new Dictionary<string, string>(helper.MetadataHelper);
			m_renameViewColumn = renameViewColumn;
		}

		public string NewName
		{
			get { return m_newName; }
		}

		public string OldName
		{
			get { return m_oldName; }
		}

		internal Dictionary<string, string> RenamedComputerColumns
		{
			get { return m_renamedComputerColumns; }
			set { m_renamedComputerColumns = value; }
		}

		internal Token FilterDefinition
		{
			get { return m_filterDefinition; }
			set { m_filterDefinition = value; }
		}

		internal bool RenameViewColumn
		{
			get
			{
				return m_renameViewColumn;
			}
		}
	}
}
