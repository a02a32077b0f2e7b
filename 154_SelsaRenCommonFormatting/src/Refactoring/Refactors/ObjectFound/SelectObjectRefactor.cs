/*
 * Serves as a base for refactors that report dependencies found in SELECT-like statements. It
 * stores the statement token and a context for subclasses. OnObjectFound reports names against the
 * statement token. CheckDataSources reports each real data source against its query specification.
 */
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Refactors;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.SelectStatement;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ObjectFound
{
	/// <summary>
	/// Base class for all select statement dependencies found refactors.
	/// </summary>
	internal abstract class SelectObjectRefactor : AbstractObjectFound
	{
		#region Variables

		/// <summary>
		/// For what statement in group does this refactor process.
		/// </summary>
		Token m_statementToken;

		/// <summary>
		/// The global context for the refactor.
		/// </summary>
		RefactorTextObjectGlobalContext m_context;

        /// <summary>
        /// Exposes the statement symbols this family handles; it returns the shared array itself.
        /// </summary>
        internal static int[] Statements
        {
            get { return s_statements; }
        }


		#endregion //Variables

		protected SelectObjectRefactor(Formatting.FormattingLogger logger)
			: base(logger) 
        { }

		#region Properties

		protected internal RefactorTextObjectGlobalContext Context
		{
			get { return m_context; }
			set { m_context = value; }
		}

		protected internal Token StatementToken
		{
			get { return m_statementToken; }
			set { m_statementToken = value; }
		}

		#endregion //Properties

		/// <summary>
		/// These are the statement symbols listed for this family.
		/// </summary>
		private static readonly int[] s_statements = {
			SQLSymbols.select_statement,
            SQLSymbols.order_by_statement, 
            SQLSymbols.foreach_statement, 
            SQLSymbols.insert_statement , 
            SQLSymbols.top_statement,            
            SQLSymbols.top_opt_statement,               
        };

		#region AbstractObjectFound

		/// <summary>
		/// Clears the stored statement and context, so values from an earlier statement are not
		/// reused.
		/// </summary>
		protected override void InternalFormat(Token token, 
			RefactorContext refactorContextSettings, GlobalRefactorContext globalRefactorContext)
		{
			m_statementToken = null;
			m_context = null;
		}

		#endregion //AbstractObjectFound

		#region Protected methods

		/// <summary>
		/// StatementToken must be set first, since the dependency is recorded against it; the type
		/// is left to synonym-capable kinds.
		/// </summary>
		protected void OnObjectFound(Token nameToken)
        {
			AddObjectFound(m_statementToken.AsNonterminal, nameToken, SqlTypes.SynonymObjects);
        }

		/// <summary>
		/// Reports each data source that is not an alias and has a name token.
		/// </summary>
		protected virtual void CheckDataSources(DataSourceArray dataSources, Token querySpecification)
		{
			foreach (DataSource dataSource in dataSources)
			{
				if (dataSource.IsAliasSource == false && dataSource.NameToken != null)
				{

                    SqlTypes objectType;
                    // A resolved reference gives an exact type; an unresolved one uses
                    // SynonymObjects.
                    if (dataSource.ObjRef != null)
                    {
                        objectType = dataSource.ObjRef.ObjectType;
                    }
					else
					{
                        objectType = SqlTypes.SynonymObjects;
                    }
					
					// The dependency is recorded against the query specification, not the stored
					// statement token.
					AddObjectFound(querySpecification.AsNonterminal, dataSource.NameToken, objectType);
				}
			}
		}

		#endregion //Protected methods
	}
}
