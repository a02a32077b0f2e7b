namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

	/// <summary>
	/// Hint with name
	/// </summary>
	internal abstract class NamedHint : BaseHint
    {
        /// <summary>
        /// Name
        /// </summary>
        protected string name = null;

        #region Constructors

        /// <summary>
		/// Initializes a new instance of the NamedHint class
		/// </summary>
		/// <param name="name">Hint name</param>
		/// <param name="hintType">Hint type</param>
		/// <param name="dataSource">Data source</param>
		protected NamedHint(string name, HintType hintType, HintDataSource dataSource)
			:base(hintType, dataSource, null)
		{
			// Hints built here have no parent.
			this.name = name;
		}

		/// <summary>
		/// Initializes a new instance of the NamedHint class
		/// </summary>
		/// <param name="name">Hint name</param>
		/// <param name="hintType">Hint type</param>
		/// <param name="parent">Parent hint</param>
		/// <param name="dataSource">Data source</param>
		protected NamedHint(string name, HintType hintType, IHint parent, HintDataSource dataSource)
			: base(hintType, dataSource, parent)
		{
			this.name = name;
		}
		#endregion Constructors

		/// <summary>
		/// Gets display name
		/// </summary>
		public override string DisplayName => name;

        /// <summary>
		/// Checks on pass name
		/// </summary>
		/// <param name="inName">Name to check</param>
		/// <returns>true - if check ok</returns>
		internal override bool CheckOnObjectName(ObjectName inName)
		{
			// Named hints never match a qualified name; they are offered only through partial-name
			// matching.
			return false;
		}

		/// <summary>
		/// Checks on partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <param name="isQuotedName">True if name is quoted</param>
		/// <returns>true - if this with pass partial name</returns>
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// The stored name is used, so a null name is passed on as it is.
			return CheckOnPartialName(name, partialName, true, isQuotedName);
		}
    }
}
