using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ExtendedPropertyEditor
{
	/// <summary>
	/// Database object with an extended property description, linked to its parent item and child
	/// items and shown as one row in the editor grid.
	/// </summary>
	public class DbItem
	{
		/// <summary>Category Sort key</summary>
		public string CategorySort { get; set; } = string.Empty;

		/// <summary>
		/// Root item constructor; it has no parent and takes its name from the SQL object.
		/// </summary>
		public DbItem(SqlObject obj, string objectType, string owner, string description, string category, string lastUpdate)
		{
			SqlObject = obj;
			Name = obj.Name;
			ObjectType = objectType;
			Owner = owner;
			Description = description;
			// The loaded description is kept so a later edit can be compared against it.
			DescriptionOnCreate = Description;
			Category = category;
			LastUpdate = lastUpdate;
		}

		/// <summary>
		/// Child item constructor; the name is passed in because a column, index or parameter is
		/// named apart from the owning SQL object.
		/// </summary>
		public DbItem(DbItem parent, SqlObject obj, string name, string objectType, string owner, string description, string category, string lastUpdate)
		{
			SqlObject = obj;
			ParentDbItem = parent;
			Name = name;
			ObjectType = objectType;
			Owner = owner;
			Description = description;
			DescriptionOnCreate = Description;
			Category = category;
			LastUpdate = lastUpdate;
		}

		/// <summary>Related child DbItems</summary>
		public System.Collections.Generic.List<DbItem> DbItems { get; } = new System.Collections.Generic.List<DbItem>();

		/// <summary>Flag indicating if one or more child DbItem Description matches the currently defined Filter</summary>
		public bool FilterMatched { get; set; } = true;

		/// <summary>ObjectType sort key</summary>
		public string ObjectTypeSort { get; set; } = string.Empty;

		/// <summary>Category of the DbObject e.g. Tables, Views etc</summary>
		public string Category { get; }

		/// <summary>
		/// Description of the extended property attached to the database object
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Description of the extended property attached to the database object on object load
		/// </summary>
		public string DescriptionOnCreate { get; set; }

		/// <summary>Database objects last change</summary>
		public string LastUpdate { get; }

		/// <summary>
		/// Flag indicating if the extended property has been modified
		/// </summary>
		public bool Modified { get; set; }

		/// <summary>Name of the database object e.g. table, column, index etc</summary>
		public string Name { get; }

		/// <summary>
		/// Nesting depth: 1 for root objects, 2 for children, 0 for types that fit neither or when
		/// the type lookup throws.
		/// </summary>
		public int ObjectLevel
		{
			get
			{
				switch (ObjectType)
				{
					case "Column":
					case "Index":
					case "Xml index":
					case "Primary key":
					case "Default constraint":
					case "Check constraint":
					case "Foreign key":
					// These type names are always children, with no lookup needed.
					case "Parameter":
						// child
						return 2;
				}

				try
				{
					// An event notification owned by a queue is nested one level below that queue.
					if (SqlObjectUtil.GetObjectTypeByName(ObjectType) == SelsaRen.Common.ExtendedPropertyEditor.ObjectType.EventNotification
						&& SqlObjectUtil.GetObjectTypeByScriptingClass(SqlObject.ObjectClass) == SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Queue)
					{
						//Queue event notifications are parent
						return 2;
					}
					
					// A trigger is a child only when it belongs to a table or view; other triggers
					// fall through to the switch below and get 0.
					if(SqlObjectUtil.GetObjectTypeByName(ObjectType) == SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Trigger)
					{
						ObjectType parent = SqlObjectUtil.GetObjectTypeByScriptingClass(SqlObject.ObjectClass);
						if(parent == SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Table || parent == SelsaRen.Common.ExtendedPropertyEditor.ObjectType.View)
						{
							return 2;
						}
					}

					switch (SqlObjectUtil.GetObjectTypeByName(ObjectType))
					{
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Default:
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Function:
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Procedure:
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Rule:
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Table:
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.View:
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Queue:
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Aggregate:
						case SelsaRen.Common.ExtendedPropertyEditor.ObjectType.Synonym:
							{
								// root/parent
								return 1;
							}
					}
				}
				catch (System.Exception)
				{
					// An unknown type name or a failing lookup gives level 0 instead of breaking
					// the grid.
					return 0;
				}

				return 0;
			}
		}

		/// <summary>Type of the database object e.g. column, index etc</summary>
		public string ObjectType { get; }

		/// <summary>Name of the user/owner of the database object</summary>
		public string Owner { get; }

		/// <summary>SQL object reference for the given database object</summary>
		public SqlObject SqlObject { get; }

		/// <summary>Related parent DbItem</summary>
		public DbItem ParentDbItem { get; }

		/// <summary>
		/// Category rank for ordering: Tables 1, Views 2, Programmability 3, Security 4, Other 5;
		/// any other category, null included, gives 6 and sorts last.
		/// </summary>
		public int SortValue
		{
			get
			{
				switch (Category)
				{
					case "Tables":
						return 1;
					case "Views":
						return 2;
					case "Programmability":
						return 3;
					case "Security":
						return 4;
					case "Other":
						return 5;
					default:
						return 6;
				}
			}
		}
	}
}
