namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

	/// <summary>
	/// Hint for T-SQL Cursor
	/// </summary>
	internal class CursorHint : NamedHint
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="CursorHint"/> class
		/// </summary>
		/// <param name="name">Hint name</param>
		/// <param name="hintDataSource">Data source</param>
		public CursorHint(string name, HintDataSource hintDataSource)
			: base(name, HintType.Cursor, hintDataSource)
		{
		}

		/// <summary>
		/// Gets hint description
		/// </summary>
		public override string Description => string.Empty;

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

		/// <summary>
		/// Gets full name
		/// </summary>
		/// <param name="parts">Object name parts</param>
		/// <returns>Object name</returns>
		internal override ObjectName GetFullName(out ObjectNamePart[] parts)
		{
			// A cursor name is a single part with no server, database or schema.
			ObjectName name = new ObjectName
			{
				Name = DisplayName
			};

			parts = new [] { ObjectNamePart.Name };
			
			return name;
		}
    }
}
