namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
	using SelsaRen.Common.Scripting;

	/// <summary>
	/// Hint for indexes
	/// </summary>
	internal class IndexHint : BaseHint
    {
        /// <summary>
        /// Database description
        /// </summary>
		private readonly DbDescription dbDescription = null;
		
		/// <summary>
		/// Index
		/// </summary>
		private readonly SqlIndex index = null;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="IndexHint"/> class
		/// </summary>
		/// <param name="dbDescription">Database description</param>
		/// <param name="index">Index</param>
		/// <param name="dataSource">Data source</param>
		/// <param name="parent">Parent</param>
		public IndexHint(DbDescription dbDescription, SqlIndex index, HintDataSource dataSource, IHint parent)
			: base(HintType.Index, dataSource, parent)
		{
			// dbDescription can be null; the Check methods in CheckOnObjectName receive it as it
			// is.
			this.dbDescription = dbDescription;
			this.index = index;
		}

        /// <summary>
        /// Gets display name
        /// </summary>
        public override string DisplayName => Index.Name;

		/// <summary>
		/// Gets hint description
		/// </summary>
		public override string Description
		{
			get
			{
				if (Index.Parent != null)
				{
					return Index.Parent.QualifiedName;
				}
				
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets a bool value indicated a present of child
		/// </summary>
		public override bool HasChilds => false;

        /// <summary>
		/// Gets a value indicating whether quoted name allowed
		/// </summary>
		internal override bool IsAllowedQuoteName => true;

        /// <summary>
		/// Gets index
		/// </summary>
		public SqlIndex Index => index;

        /// <summary>
		/// Load sub items
		/// </summary>
		internal override void LoadSubItems()
		{
		}

		/// <summary>
		/// Checks on partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <param name="isQuotedName">True if name is quoted</param>
		/// <returns>true - if this with pass partial name</returns>
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			return CheckOnPartialName(Index.Name, partialName, true, isQuotedName);
		}
		
		/// <summary>
		/// Checks on pass name
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns>true - if check ok</returns>
		internal override bool CheckOnObjectName(ObjectName name)
		{
			// An index whose parent is not a SqlObject cannot be matched against a qualified name.
			SqlObject sqlObject = Index.Parent as SqlObject;
			if (sqlObject == null)
			{
				return false;
			}

			return
				CheckServerName(dbDescription, name) &&
				CheckDatabaseName(dbDescription, name) &&
				CheckSchemaName(dbDescription, sqlObject, name) &&
				CheckName(dbDescription, sqlObject, name);
		}
	}
}
