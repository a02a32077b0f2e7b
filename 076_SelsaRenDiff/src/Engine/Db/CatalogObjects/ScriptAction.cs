using System.Globalization;
using System.IO;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	/// <summary>
	/// Represent script action inside project
	/// </summary>
	public class ScriptAction
	{
		#region Fields

		/// <summary>
		/// catalog object that belongs to action
		/// </summary>
		private CatalogObject scriptObject;

		/// <summary>
		/// script object that belongs to action
		/// </summary>
		private SqlObject sqlObject;

		/// <summary>
		/// subobject that belongs to action
		/// </summary>
		private SqlSubObject subObject;

		/// <summary>
		/// action type
		/// </summary>
		private ScriptActionType actionType;

		/// <summary>
		/// true if object is in master(source)
		/// </summary>
		private bool inSource = true;

		/// <summary>
		/// unique key
		/// </summary>
		private string key = "";

		#endregion

		#region Properties

		/// <summary>
		/// Catalog object that belongs to action
		/// </summary>
		public CatalogObject ScriptObject
		{
			get { return scriptObject; }
			set { scriptObject = value; }
		}

		/// <summary>
		/// script object that belongs to action
		/// </summary>
		public SqlObject SqlScriptObject
		{
			get { return sqlObject; }
			set { sqlObject = value; }
		}

		/// <summary>
		/// subobject that belongs to action
		/// </summary>
		public SqlSubObject SubObject
		{
			get { return subObject; }
			set { subObject = value; }
		}

		/// <summary>
		/// action type
		/// </summary>
		public ScriptActionType ActionType
		{
			get { return actionType; }
			set { actionType = value; }
		}

		/// <summary>
		/// true is object is in master(source)
		/// </summary>
		public bool InSource
		{
			get { return inSource; }
			set { inSource = value; }
		}

		/// <summary>
		/// true if object is in the target (desination)
		/// </summary>
		public bool InDestination
		{
			get { return !inSource; }
			set { inSource = !value; }
		}

		/// <summary>
		/// unique key
		/// </summary>
		public string Key
		{
			get { return key; }
			set { key = value; }
		}

		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="catalogObject">catalog object that belongs to action</param>
		/// <param name="sqlObject">script object that belongs to action</param>
		/// <param name="subObject">subobject that belongs to action</param>
		/// <param name="actionType">action type</param>
		/// <param name="inSource">true is object is in master(source)</param>
		internal ScriptAction(CatalogObject catalogObject, SqlObject sqlObject, SqlSubObject subObject, ScriptActionType actionType, bool inSource)
		{
			ScriptObject = catalogObject;
			SqlScriptObject = sqlObject;
			SubObject = subObject;
			ActionType = actionType;
			InSource = inSource;
			// Key is computed once here from the constructor values; later setter changes to the
			// object, sub object or action type do not refresh it.
			Key = BuildKey();
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// build unique key for action
		/// </summary>
		/// <returns>unique key for action</returns>
		internal static string BuildKeyForForeignReference(SqlSubObject subObject)
		{
			// Foreign keys and references share the same "FK" key format, so an FK and a reference
			// over the same tables and name collide deliberately and replace each other in the
			// action list.
			var fk = subObject as SqlForeignKey;
			if (fk != null)
				return string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", fk.FKTable.QualifiedName, fk.RefTable.QualifiedName, fk.Name);

			var refrence = subObject as SqlReference;
			if (refrence != null)
				return string.Format(CultureInfo.InvariantCulture, "FK{0}-{1}-{2}", refrence.FKTable.QualifiedName, refrence.RefTable.QualifiedName, refrence.Name);

			return "";
		}

		/// <summary>
		/// build unique key for action
		/// </summary>
		/// <returns>unique key for action</returns>
		internal string BuildKey()
		{
			if (subObject != null)
			{
				var key = BuildKeyForForeignReference(this.subObject);
				if (string.IsNullOrEmpty(key))
				{
					// The bound object key includes the column name and the action type, so
					// bindings to different columns and a drop and a create stay separate.
					var boundObject = SubObject as SqlBoundObject;
					if (boundObject != null)
						return string.Format(CultureInfo.InvariantCulture, "BO{0}-{1}-{2}-{3}-{4}", this.SqlScriptObject.QualifiedName,
											 this.SubObject.ObjectClassName, this.SubObject.Key, boundObject.ColumnName, this.ActionType);

					// Other sub objects include the action type, so a drop and a create of the
					// same sub object are kept as separate actions.
					return string.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}-{3}", this.SqlScriptObject.QualifiedName,
										 this.SubObject.ObjectClassName, this.SubObject.Key, this.ActionType);
				}
				return key;
			}
			else
				return string.Format(CultureInfo.InvariantCulture, "{0}-{1}-Body", this.SqlScriptObject.QualifiedName, this.ActionType);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Produce script for action
		/// </summary>
		/// <param name="script">reference object from which script will return</param>
		/// <returns>true if script returned</returns>
		public bool BuildScript(out string script)
		{
			script = "";

			if (subObject != null)
			{
				switch (ActionType)
				{
					case ScriptActionType.Drop:
						{
							return subObject.ScriptDrop(out script);
						}

					case ScriptActionType.Create:
						{
							return subObject.ScriptCreate(out script);
						}

					case ScriptActionType.DisableNocheckUncheck:
						{
							var c = subObject as SqlConstraint;
							if (c != null)
							{
								// For constraints the script is summary, existence check, then the
								// disable state; non-constraint sub objects return true with an
								// empty script.
								script = c.Formater.ProcessSummary(ActionType, c);
								script += c.CheckBeforeDropStatement;
								script += c.ScriptDisableState("");
							}
							return true;
						}
					default:
						return false;
				}
			}
			else
			{
				switch (ActionType)
				{
					case ScriptActionType.Drop:
						{
							return SqlScriptObject.ScriptDrop(out script);
						}

					case ScriptActionType.Create:
						{
							return SqlScriptObject.ScriptCreate(out script);
						}
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// produce it's script
		/// </summary>
		/// <returns>true is script returned</returns>
		public bool Script(StreamWriter scriptStream, long order)
		{
			if (subObject != null)
			{
				// The parent's order is temporarily overridden so the written script picks up the
				// caller's order; the finally block restores it even when scripting throws.
				var tmpParentOrderCre = subObject.Parent.Order;
				// An order of zero means keep the parent's existing order.
				if (order != 0)
					subObject.Parent.Order = order;
				try
				{
					switch (ActionType)
					{
						case ScriptActionType.Drop:
							{
								var refrence = subObject as SqlReference;
								if (refrence != null)
								{
									var tmp = subObject.Parent;
									// A reference is scripted as if owned by its foreign-key
									// table, with that table's order set to the given order; both
									// are put back afterwards so the shared object graph is left
									// unchanged.
									refrence.Parent = refrence.FKTable;
									var tmpParentOrder = refrence.Parent.Order;
									refrence.Parent.Order = order;
									var res = subObject.ScriptDrop(scriptStream);
									refrence.Parent.Order = tmpParentOrder;
									refrence.Parent = tmp;
									return res;
								}
								return subObject.ScriptDrop(scriptStream);
							}

						case ScriptActionType.Create:
							{
								return subObject.ScriptCreate(scriptStream);
							}

						case ScriptActionType.DisableNocheckUncheck:
							{
								var c = subObject as SqlConstraint;
								if (c != null)
								{
									scriptStream.Write(c.Formater.ProcessSummary(ActionType, c));
									c.ScriptCheckBeforeDrop(scriptStream);
									scriptStream.Write(c.ScriptDisableState(""));

									// Foreign keys and references need an explicit batch delimiter
									// after the disable statement; other constraints are written
									// without one.
									if (c is SqlForeignKey || c is SqlReference)
										scriptStream.Write(c.Formater.Delimiter);
								}
								return true;
							}
						default:
							return false;
					}
				}
				finally
				{
					subObject.Parent.Order = tmpParentOrderCre;
				}
			}
			else
			{
				switch (ActionType)
				{
					case ScriptActionType.Drop:
						{
							return SqlScriptObject.ScriptDrop(scriptStream);
						}

					case ScriptActionType.Create:
						{
							return SqlScriptObject.ScriptCreate(scriptStream);
						}
					default:
						return false;
				}
			}
		}

		#endregion
	}
}
