namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Associated token info
	/// </summary>
	internal class AssociatedTokenInfo
	{
		private TokenInfo m_openingTokenInfo;
		private TokenInfo m_closingTokenInfo;

		/// <summary>
		/// Opening token info
		/// </summary>
		internal TokenInfo OpeningTokenInfo
		{
			// Both sides start as null; either may remain unset when only one token has been
			// assigned.
			get { return m_openingTokenInfo; }
			set { m_openingTokenInfo = value; }
		}

		/// <summary>
		/// Closing token info
		/// </summary>
		internal TokenInfo ClosingTokenInfo
		{
			get { return m_closingTokenInfo; }
			set { m_closingTokenInfo = value; }
		}
	}
}
