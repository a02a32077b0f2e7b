using System;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Base class for all refactors which are used for detecting dependencies
	/// between objects.
	/// </summary>
	internal abstract class AbstractObjectFound : Refactor
	{
		#region Variables

		RefactorTextObjectHelper m_helper;
		RefactorTextObjectGlobalContext m_currentContext;

		#endregion //Variables
	
		protected AbstractObjectFound(Formatting.FormattingLogger logger)
			: base(logger) {}

		#region Properties

		protected internal RefactorTextObjectHelper Helper
		{
			get { return m_helper; }
			set { m_helper = value; }
		}

		protected internal RefactorTextObjectGlobalContext CurrentContext
		{
			get { return m_currentContext; }
			set { m_currentContext = value; }
		}

		#endregion //Properties

		#region Refactor

		/// <summary>
		/// The work runs only when the global context is a RefactorTextObjectGlobalContext; other
		/// contexts are ignored without any error. Helper is taken from that context before
		/// InternalFormat runs, so derived classes can use both.
		/// </summary>
		protected sealed override void Format(Token token, 
			RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			m_currentContext = globalRefactorContext as RefactorTextObjectGlobalContext;
			if (m_currentContext != null)
			{
				m_helper = m_currentContext.Helper;
				InternalFormat(token, refactorContextSettings, globalRefactorContext);
			}
		}

		#endregion //Refactor

		protected abstract void  InternalFormat(Token token, RefactorContext refactorContextSettings,
			GlobalRefactorContext globalRefactorContext);

		#region Protected methods

        /// <summary>
        /// Adds object found. Calls helper method.
        /// </summary>
        /// <param name="statement">Statement in which is this token is found.</param>
        /// <param name="objectName">The name of the object.</param>
        /// <param name="objectType">Type of the object.</param>
		protected void AddObjectFound(NonterminalToken statement, Token objectName, SqlTypes objectType)
        {
			// The OR assignment keeps Modified true once any call has reported a change, so a
			// later call returning false does not clear it.
			m_currentContext.Modified |= m_helper.ProcessObjectFound(m_currentContext, statement, objectName, objectType);
        }

		/// <summary>
		/// Adds the column found.
		/// </summary>
		/// <param name="statement">The statement.</param>
		/// <param name="columnName">Name of the column.</param>
		/// <param name="objectType">Type of the object.</param>
		/// <param name="defaultSchema">The default schema.</param>
		protected void AddColumnFound(NonterminalToken statement, Token columnName, SqlTypes objectType, string defaultSchema)
		{
			// The column token is passed through unchanged as the schema token.
			Token schemaToken = columnName;

			m_currentContext.Modified |= m_helper.ProcessColumnFound(m_currentContext, statement, schemaToken,
				objectType, defaultSchema);
		}


		#endregion //Protected methods
	}
}
