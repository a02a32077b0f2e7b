namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using Types.DataSources;
	using Scripting;

	/// <summary>
	/// Hint for server object
	/// </summary>
	internal class ServerObjectHint : BaseHint
    {
        /// <summary>
        /// Object class of a linked server
        /// </summary>
        private const long LinkedServerObjectClass = 274877906944L;

        /// <summary>
        /// ISqlObject
        /// </summary>
        private readonly ISqlObject obj;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ServerObjectHint class
		/// </summary>
		/// <param name="type">Hint type</param>
		/// <param name="linkedServer">SQL object</param>
		/// <param name="hintDataSource">Hint data source</param>
		/// <param name="parent">Parent</param>
		public ServerObjectHint(HintType type, ISqlObject linkedServer, HintDataSource hintDataSource, IHint parent)
			: base(type, hintDataSource, parent)
		{
			obj = linkedServer;
		}
		#endregion Constructors

		/// <summary>
		/// Checks on pass name
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns>true - if check ok</returns>
		internal override bool CheckOnObjectName(ObjectName name)
		{
			// A server object matches only a name with no server, database, schema or object part.
			return string.IsNullOrEmpty(name.ServerName) && 
			       string.IsNullOrEmpty(name.DatabaseName) &&
			       string.IsNullOrEmpty(name.SchemaName) &&
			       string.IsNullOrEmpty(name.Name);
		}

		/// <summary>
		/// Gets display name
		/// </summary>
		public override string DisplayName => Object.Name;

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
		internal override bool IsAllowedQuoteName => true;

        /// <summary>
		/// Gets object
		/// </summary>
		internal ISqlObject Object => obj;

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
			// The parts array has one entry with its default value, not ObjectNamePart.Name as in
			// CursorHint.
			parts = new ObjectNamePart[1];
			ObjectName name = new ObjectName {Name = Object.Name};

			// Only this object class marks the name as a linked server; every other server object
			// gives a plain name.
			if ((long) Object.ObjectClass == LinkedServerObjectClass)
			{
				name.IsLinkedServer = true;
			}

			return name;
		}
		
		/// <summary>
		/// Checks on partial name
		/// </summary>
		/// <param name="partialName">Partial name</param>
		/// <param name="isQuotedName">True if name is quoted</param>
		/// <returns>true - if this with pass partial name</returns>
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			return CheckOnPartialName(DisplayName, partialName, true, isQuotedName);
		}
    }
}
