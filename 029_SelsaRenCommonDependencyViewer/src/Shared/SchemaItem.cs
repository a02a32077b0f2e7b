namespace SelsaRen.Common.DependencyViewer.Shared
{
	/// <summary>
	/// A database object shown by the viewer, with the objects it depends on (Parents) and the objects that depend on it
	/// (Children), as the SQL loader builds them.
	/// </summary>
	public class SchemaItem
	{
		private readonly DependencyItemCollection _parents = new DependencyItemCollection();
		private readonly DependencyItemCollection _children = new DependencyItemCollection();

		public SchemaItem(string server, string database, string schema, string obj, string objectType,
		                  string typeDescription, bool system, int objectId)
		{
			Server = server;
			Database = database;
			Schema = schema;
			Object = obj;
			ObjectType = objectType;
			TypeDescription = typeDescription;
			System = system;
			ObjectId = objectId;
			Visible = true;
		}

		public string Server { get; private set; }

		public string Database { get; private set; }

		public string Schema { get; private set; }

		public string Object { get; private set; }

		/// <summary>
		/// The short type code (U, V, P, FN, ... or OD for an object of another database).
		/// </summary>
		public string ObjectType { get; private set; }

		public string TypeDescription { get; private set; }

		public bool System { get; set; }

		public int ObjectId { get; private set; }

		/// <summary>
		/// Server, database, schema and object name: unique in a collection.
		/// </summary>
		public string Key
		{
			get { return Server + "." + Database + "." + Schema + "." + Object; }
		}

		public string DisplayName
		{
			get { return Schema + "." + Object; }
		}

		public string DisplayShortName
		{
			get { return Object; }
		}

		/// <summary>
		/// Set by the viewer: the item is drawn and passes the filter.
		/// </summary>
		public bool Actual { get; set; }

		/// <summary>
		/// False when the user hid the item.
		/// </summary>
		public bool Visible { get; set; }

		public DependencyItemCollection Parents
		{
			get { return _parents; }
		}

		public DependencyItemCollection Children
		{
			get { return _children; }
		}
	}
}
