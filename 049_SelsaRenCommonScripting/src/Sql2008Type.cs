using System;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 user-defined type; a table type holds its columns and constraints in a
	/// Sql2008TableTypeObject.
	/// </summary>
	public class Sql2008Type : Sql2005Type
	{
		private static readonly string[] s_sql2008Types = { "date", "time", "datetime2", "datetimeoffset", "geography", "geometry", "hierarchyid" };

		private bool isTableType;
		private int typeTableObjectId = -1;
		private Sql2008TableTypeObject tableTypeObject;

		#region construction: internal constructor
		internal Sql2008Type() {}
		#endregion

		/// <summary>
		/// True for the native types that SQL Server 2008 added (the name in lower case).
		/// </summary>
		public static bool IsSql2008Type(string typeName)
		{
			return Array.IndexOf(s_sql2008Types, typeName) >= 0;
		}

		[XmlSerializableAttribute]
		public bool IsTableType
		{
			get { return isTableType; }
			set { isTableType = value; }
		}

		[XmlSerializableAttribute]
		public int TypeTableObjectId
		{
			get { return typeTableObjectId; }
			set { typeTableObjectId = value; }
		}

		public Sql2008TableTypeObject TableTypeObject
		{
			get { return tableTypeObject; }
			set
			{
				tableTypeObject = value;
				if (value != null)
					value.TableType = this;
			}
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			if (!IsTableType || TableTypeObject == null)
				return base.ScriptCreate(script);
			if (StopScriptSystemObject)
				return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			script.Write("CREATE TYPE {0} {1}", QualifiedName, TableTypeObject.ScriptTableBody());
			script.Write(Formater.Delimiter);
			script.Flush();
			CreateExProperties(script);
			ScriptCreatePermissions(script);
			AlterAuthorization(script);
			return true;
		}
	}
}
