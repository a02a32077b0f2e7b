namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using Helpers.SplitByStatement;

	/// <summary>
	/// Provides holder for output values of AnalyzeStatements method
	/// </summary>
	internal class AnalyzeStatementsResult
	{
		/// <summary>
		/// Defines from statement
		/// </summary>
		private Statement m_fromStatement;

		/// <summary>
		/// Defines current statement
		/// </summary>
		private Statement m_currentNestedStatement;

		/// <summary>
		/// Defines createAlterTriggerStatement statement
		/// </summary>
		private CreateAlterTriggerStatement m_createAlterTriggerStatement;

		/// <summary>
		/// Gets or sets from statement
		/// </summary>
		public Statement FromStatement
		{
			// Each result starts as null and stays null until a caller assigns it, so readers must
			// check before use.
			get { return m_fromStatement; }
			set { m_fromStatement = value; }
		}

		/// <summary>
		/// Gets or sets current statement
		/// </summary>
		public Statement CurrentNestedStatement
		{
			get { return m_currentNestedStatement; }
			set { m_currentNestedStatement = value; }
		}

		/// <summary>
		/// Gets or sets a CreateAlterTriggerStatement
		/// </summary>
		public CreateAlterTriggerStatement CreateAlterTriggerStatement
		{
			get { return m_createAlterTriggerStatement; }
			set { m_createAlterTriggerStatement = value; }
		}
	}
}
