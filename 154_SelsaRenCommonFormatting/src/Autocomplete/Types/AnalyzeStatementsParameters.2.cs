namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using System.Collections.Generic;
	using Helpers.SplitByStatement;

	/// <summary>
	/// Provides holder for analyze statement parameters
	/// </summary>
	internal class AnalyzeStatementsParameters
	{
		/// <summary>
		/// Defines split by GO result
		/// </summary>
		private readonly SplitByGoResult m_splitByGoResult;

		/// <summary>
		/// Defines split by statement result
		/// </summary>
		private readonly SplitByStatementResult m_splitByStatementResult;

		/// <summary>
		/// Defines the try statements
		/// </summary>
		private readonly List<string> m_tryStatements;                

		/// <summary>
		/// Defines the statements for analyze
		/// </summary>
		private readonly List<Statement> m_statementsForAnalyze;        
        
		/// <summary>
		/// Defines the statements for aliases
		/// </summary>
		private readonly List<Statement> m_statementsForAliases;

		/// <summary>
		/// Initialize instance of <see cref="AnalyzeStatementsParameters"/>
		/// </summary>
		/// <param name="splitByGoResult">The split by GO result</param>
		/// <param name="splitByStatementResult">The split by statement result</param>
		/// <param name="tryStatements">The try statements</param>
		/// <param name="statementsForAnalyze">The statements for analyze</param>
		/// <param name="statementsForAliases">The statements for aliases</param>
		internal AnalyzeStatementsParameters(SplitByGoResult splitByGoResult, SplitByStatementResult splitByStatementResult, 
		                                   List<string> tryStatements, List<Statement> statementsForAnalyze, 
		                                   List<Statement> statementsForAliases)
		{
			// The lists are kept by reference, not copied, so later changes by the caller show
			// through this holder.
			m_splitByGoResult = splitByGoResult;
			m_splitByStatementResult = splitByStatementResult;
			m_tryStatements = tryStatements;
			m_statementsForAnalyze = statementsForAnalyze;
			m_statementsForAliases = statementsForAliases;
		}

		/// <summary>
		/// Gets the split by GO result
		/// </summary>
		public SplitByGoResult SplitByGoResult
		{
			// All members are read-only after construction and may be null if the caller passed
			// null.
			get { return m_splitByGoResult; }
		}

		/// <summary>
		/// Gets the split by statement result
		/// </summary>
		public SplitByStatementResult SplitByStatementResult
		{
			get { return m_splitByStatementResult; }
		}

		/// <summary>
		/// Gets the try statements
		/// </summary>
		public List<string> TryStatements
		{
			// Returns the stored list itself; callers that add or remove items change the list
			// every other holder of it sees.
			get { return m_tryStatements; }
		}
        
		/// <summary>
		/// Gets the statements for analyze
		/// </summary>
		public List<Statement> StatementsForAnalyze
		{
			get { return m_statementsForAnalyze; }
		}     
        
		/// <summary>
		/// Gets the statements for aliases
		/// </summary>
		public List<Statement> StatementsForAliases
		{
			get { return m_statementsForAliases; }
		}
	}
}
