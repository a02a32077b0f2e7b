namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

	/// <summary>
	/// Hint for SQL keywords
	/// </summary>
	internal class KeywordHint : NamedHint
    {
        /// <summary>
		/// Initializes a new instance of the <see cref="KeywordHint"/> class
		/// </summary>
		/// <param name="name">Hint name</param>
		/// <param name="dataSource">Data source</param>
		internal KeywordHint(string name, HintDataSource dataSource)
			: base(name, HintType.Keyword, dataSource)
		{
		}

		/// <summary>
		/// Gets hint description
		/// </summary>
		public override string Description => null;

        /// <summary>
		/// Gets a bool value indicated a present of child
		/// </summary>
		public override bool HasChilds => false;

        /// <summary>
		/// Gets a value indicating whether quoted name allowed
		/// </summary>
		internal override bool IsAllowedQuoteName => false;

        /// <summary>
		/// Load sub items
		/// </summary>
		internal override void LoadSubItems()
		{
		}
    }
}
