namespace SelsaRen.Common.Documenter.Classes
{
	/// <summary>
	/// Class represents request for TOP bottom database content
	/// </summary>
	public class TopBottomContent
	{
		#region Constructor
		
		/// <summary>
		/// Top bottom content class constructor
		/// </summary>
		/// <param name="server">Instance name</param>
		/// <param name="database">Database name</param>
		/// <param name="type">Database object type</param>
		/// <param name="owner">Object owner</param>
		/// <param name="name">Object name</param>
		public TopBottomContent(string server, string database = "", string type = "", string owner = "", string name = "")
		{
			// All five values are set only here and are read-only afterwards, so a request cannot
			// change once it is built.
			Server = server;
			Database = database;
			Type = type;
			Owner = owner;
			Name = name;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Database name
		/// </summary>
		public string Database { get; }

		/// <summary>
		/// Object name
		/// </summary>
		public string Name { get; }

		/// <summary>
		/// Object owner
		/// </summary>
		public string Owner { get; }

		/// <summary>
		/// Instance name
		/// </summary>
		public string Server { get; }

		/// <summary>
		/// Database object type
		/// </summary>
		public string Type { get; }

		#endregion
	}
}
