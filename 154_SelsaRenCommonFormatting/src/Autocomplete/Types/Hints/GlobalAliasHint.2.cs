namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    using SelsaRen.Common.Formatting.Autocomplete.Helpers;
    using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
    using SelsaRen.Common.Scripting;

    /// <summary>
    /// The global alias hint that represents the alias name
    /// for the object specified in the query. For example
    /// <code>
    /// SELECT * FROM table1 AS tbl
    /// </code>
    /// </summary>
    internal class GlobalAliasHint : ObjectHint
    {
        #region Private members

        /// <summary>
        /// The alias name for the object.
        /// </summary>
        private readonly string alias;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalAliasHint"/> class. 
        /// </summary>
        /// <param name="alias">
        /// The alias name for the database object.
        /// </param>
        /// <param name="object">
        /// The script object for <i>alias</i>.
        /// </param>
        /// <param name="dbDescription">
        /// Db description
        /// </param>
        /// <param name="hintDataSource">
        /// The hint dataSource
        /// </param>
        /// <param name="parent">
        /// Parent
        /// </param>
        public GlobalAliasHint(string alias, SqlObject @object,
            DbDescription dbDescription, HintDataSource hintDataSource, IHint parent)
            : base(HintType.GlobalAlias, @object, dbDescription, hintDataSource, parent)
        {
            this.alias = alias;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// The list shows the alias, not the aliased object's name.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return alias;
            }
        }

        #endregion
        #region Internal properties

        /// <summary>
        /// Aliases may be bracket-quoted on insert, unlike methods and snippets.
        /// </summary>
        internal override bool IsAllowedQuoteName
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the alias.
        /// </summary>
        public string Alias
        {
            get
            {
                return alias;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Gets a value indicating whether <i>value</i> matching this 
        /// <see cref="ScriptObject"/>.
        /// </summary>
        /// <param name="partialName">The string object to be matched.</param>
        /// <param name="isQuotedName">True if partial name is quoted</param>
        /// <returns>
        /// True if any object contained in <i>value</i> matches this 
        /// <see cref="ScriptObject"/>.
        /// </returns>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            // Partial matching runs against the alias text, with case sensitivity taken from the
            // database description.
            return CheckOnPartialName(alias, partialName,
                CommonHelper.IsCaseInsensitiveDb(DbDescription), isQuotedName);
        }

        /// <summary>
        /// Checks whether the input name matches this hint.
        /// </summary>
        /// <param name="name">The input object.</param>
        /// <returns>
        /// True if the input name matches.
        /// </returns>
        internal override bool CheckOnObjectName(ObjectName name)
        {
            // An alias is a bare identifier, so it is offered only when nothing qualifying it has
            // been typed.
            return name.IsEmpty;
        }
        #endregion
    }
}
