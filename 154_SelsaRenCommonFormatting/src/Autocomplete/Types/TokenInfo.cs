namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	using SyntaxHighlighting;

	/// <summary>
	/// Define token info
	/// </summary>
	internal class TokenInfo
	{
		private readonly Location m_beginLocation;
		private readonly Location m_endLocation;
		private readonly bool m_isCurrent;
		private readonly bool m_snapToEnd;

		/// <summary>
		/// Initializes instance of <see cref="TokenInfo"/>
		/// </summary>
		/// <param name="beginLocation">Token begin location</param>
		/// <param name="tokenLength">Length of token</param>
		/// <param name="isCurrent">Indicates whether we are close to token</param>
		public TokenInfo( GrammarParser.Location beginLocation, int tokenLength, bool isCurrent, bool snapToEnd )
		{
			// Copies the begin location into this module's Location type.
			m_beginLocation = new Location( beginLocation );
			m_isCurrent = isCurrent;
			m_snapToEnd = snapToEnd;
			// End is begin plus length on the same line, e.g. a token of length 5 at position 100,
			// column 10 ends at position 105, column 15.
			m_endLocation = new Location( m_beginLocation.Position + tokenLength , 
										  m_beginLocation.Line , 
										  m_beginLocation.Column + tokenLength );
		}
        
		/// <summary>
		/// Begin location
		/// </summary>
		public Location BeginLocation
		{
			get { return m_beginLocation; }
		}
        
		/// <summary>
		/// End location
		/// </summary>
		public Location EndLocation
		{
			get { return m_endLocation; }
		}

		/// <summary>
		/// Gets indication whether we are close to token
		/// </summary>
		public bool IsCurrent
		{
			get { return m_isCurrent; }
		}
        
		/// <summary>
		/// Location to which hints will be placed
		/// </summary>
		public Location SnapLocation
		{
			get
			{
				// Hints go after the token when snapToEnd is set, otherwise at its start.
				if ( m_snapToEnd )
					return m_endLocation;

				return m_beginLocation;
			}
		}
	}
}
