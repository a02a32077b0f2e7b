namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
	using Scripting;

	/// <summary>
	/// Hint for SQL user/schema
	/// </summary>
	internal class OwnerHint : ObjectHint
    {
        /// <summary>
        /// Object class of a trigger
        /// </summary>
        private const long TriggerObjectClass = 8192L;

        /// <summary>
        /// IScripting sinterface
        /// </summary>
        private readonly IScripting scripting = null;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the OwnerHint class
		/// </summary>
		/// <param name="scripting">IScripting interface</param>
		/// <param name="obj">SqlUser</param>
		/// <param name="hintDataSource">Hint data source</param>
		/// <param name="parent">Parent</param>
		public OwnerHint(IScripting scripting, SqlUser obj, HintDataSource hintDataSource, IHint parent)
			: base(obj, scripting.Description, hintDataSource, parent)
		{
			this.scripting = scripting;	
			// A user is listed as a schema-level hint, so it sorts and filters with the schemas.
			this.HintType = HintType.Schema; 
		}
		#endregion Constructors

		/// <summary>
		/// Gets hint description
		/// </summary>
		public override string Description => string.Empty;

		/// <summary>
		/// Gets a bool value indicated a present of child
		/// </summary>
		public override bool HasChilds => true;

        /// <summary>
		/// Load sub items
		/// </summary>
		internal override void LoadSubItems()
		{
			if (scripting != null)
			{
				foreach (SqlObject item in scripting.Objects)
				{
					// Triggers are left out and only objects whose owner equals this user's name
					// are added; the comparison is ordinal and case-sensitive.
					if ((long) item.ObjectClass != TriggerObjectClass && item.Owner == Object.Name)
					{
						Childs.Add(new ObjectHint(item, scripting.Description, DataSource, this));
					}
				}
			}
		}

		/// <summary>
		/// Gets database description
		/// </summary>
		public override DbDescription DbDescription => scripting.Description;
    }
}
