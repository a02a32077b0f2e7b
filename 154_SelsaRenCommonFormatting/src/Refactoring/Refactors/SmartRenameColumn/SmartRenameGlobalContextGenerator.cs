/*
 * Stores the arguments of a smart column rename and builds a new SmartRenameGlobalContext from
 * them on each GetContext call. Every context gets the same names, helper, object and view flag,
 * but state set on one context is not seen by the next.
 */
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Refactoring.Types;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.SmartRenameColumn
{
	internal class SmartRenameGlobalContextGenerator : RefactorTextObjectGlobalContextGenerator
	{
		#region Fields

		private readonly SmartRenameColumnHelper m_helper;
		private readonly string m_newColumnName;
		private readonly SqlObject m_obj;
		private readonly string m_oldColumnName;
		private readonly bool m_renameViewColumn;

		#endregion Fields

		#region Constructors

		internal SmartRenameGlobalContextGenerator(string oldColumnName, string newColumnName,
			SmartRenameColumnHelper helper, SqlObject obj, bool renameViewColumn)
		{
			this.m_oldColumnName = oldColumnName;
			this.m_newColumnName = newColumnName;
			this.m_helper = helper;
			this.m_obj = obj;
			this.m_renameViewColumn = renameViewColumn;
		}

		#endregion Constructors

		#region Methods

		internal override RefactorTextObjectGlobalContext GetContext()
		{
			// The five-argument constructor is used so the stored view flag is kept rather than
			// the false default.
			return new SmartRenameGlobalContext(m_oldColumnName, m_newColumnName, m_helper, m_obj, m_renameViewColumn);
		}

		#endregion Methods
	}
}
