using System;
using System.Data;
using System.Runtime.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
	/// <summary>
	/// The rule base as a typed DataSet: rules, categories, severities and object types, with the
	/// author, threshold and version values in the one row of its Info table, so that they are
	/// written and read with the rest of the XML. Ids are auto-incremented, so a row added without
	/// an id gets the next free one.
	/// </summary>
	[Serializable]
	public class DsRulebase : DataSet
	{
		public DsRulebase()
		{
			DataSetName = "DsRulebase";
			Tables.Add(new RuleDataTable());
			Tables.Add(new CategoryDataTable());
			Tables.Add(new SeverityDataTable());
			Tables.Add(new ObjectTypeDataTable());
			DataTable info = new DataTable("Info");
			foreach (string name in new[] { "AuthorName", "AuthorCompany", "AuthorLegal", "FailThreshold", "VersionMajor", "VersionMinor", "VersionRevision", "VersionAutoInc" })
			{
				info.Columns.Add(name, typeof(string));
			}
			Tables.Add(info);
		}

		protected DsRulebase(SerializationInfo info, StreamingContext context)
			: this()
		{
		}

		public RuleDataTable Rule
		{
			get { return (RuleDataTable)Tables["Rule"]; }
		}

		public CategoryDataTable Category
		{
			get { return (CategoryDataTable)Tables["Category"]; }
		}

		public SeverityDataTable Severity
		{
			get { return (SeverityDataTable)Tables["Severity"]; }
		}

		public ObjectTypeDataTable ObjectType
		{
			get { return (ObjectTypeDataTable)Tables["ObjectType"]; }
		}

		public string AuthorName
		{
			get { return GetProperty("AuthorName", string.Empty); }
			set { SetProperty("AuthorName", value); }
		}

		public string AuthorCompany
		{
			get { return GetProperty("AuthorCompany", string.Empty); }
			set { SetProperty("AuthorCompany", value); }
		}

		public string AuthorLegal
		{
			get { return GetProperty("AuthorLegal", string.Empty); }
			set { SetProperty("AuthorLegal", value); }
		}

		public uint FailThreshold
		{
			get { return uint.Parse(GetProperty("FailThreshold", "0")); }
			set { SetProperty("FailThreshold", value.ToString()); }
		}

		public ushort VersionMajor
		{
			get { return ushort.Parse(GetProperty("VersionMajor", "0")); }
			set { SetProperty("VersionMajor", value.ToString()); }
		}

		public ushort VersionMinor
		{
			get { return ushort.Parse(GetProperty("VersionMinor", "0")); }
			set { SetProperty("VersionMinor", value.ToString()); }
		}

		public ushort VersionRevision
		{
			get { return ushort.Parse(GetProperty("VersionRevision", "0")); }
			set { SetProperty("VersionRevision", value.ToString()); }
		}

		public bool VersionAutoInc
		{
			get { return bool.Parse(GetProperty("VersionAutoInc", "true")); }
			set { SetProperty("VersionAutoInc", value.ToString()); }
		}

		/// <summary>
		/// True while any table holds rows added, changed or deleted since the last AcceptChanges.
		/// </summary>
		public bool IsDirty
		{
			get { return HasChanges(); }
		}

		string GetProperty(string name, string defaultValue)
		{
			DataTable info = Tables["Info"];
			if (info.Rows.Count == 0 || info.Rows[0].IsNull(name))
				return defaultValue;
			return (string)info.Rows[0][name];
		}

		void SetProperty(string name, string value)
		{
			DataTable info = Tables["Info"];
			if (info.Rows.Count == 0)
				info.Rows.Add(info.NewRow());
			info.Rows[0][name] = value;
		}

		/// <summary>
		/// The rules of the row's dataset whose column holds the given id.
		/// </summary>
		static RuleRow[] RulesWith(DataRow row, string column, int id)
		{
			DsRulebase ds = (DsRulebase)row.Table.DataSet;
			System.Collections.Generic.List<RuleRow> result = new System.Collections.Generic.List<RuleRow>();
			foreach (RuleRow rule in ds.Rule.Rows)
			{
				if (rule.RowState != DataRowState.Deleted && !rule.IsNull(column) && (int)rule[column] == id)
					result.Add(rule);
			}
			return result.ToArray();
		}

		static DataColumn AutoId(string name)
		{
			DataColumn column = new DataColumn(name, typeof(int));
			column.AutoIncrement = true;
			column.AutoIncrementSeed = 1;
			column.AutoIncrementStep = 1;
			column.AllowDBNull = false;
			column.Unique = true;
			return column;
		}

		#region Rule

		public class RuleDataTable : TypedTableBase<RuleRow>
		{
			public RuleDataTable()
			{
				TableName = "Rule";
				DataColumn id = AutoId("rule_id");
				Columns.Add(id);
				Columns.Add("rule_idprefix", typeof(string));
				Columns.Add("rule_guid", typeof(Guid));
				Columns.Add("rule_name", typeof(string));
				Columns.Add("rule_objtype", typeof(int));
				Columns.Add("rule_multi", typeof(string));
				Columns.Add("rule_severity", typeof(int));
				Columns.Add("rule_impact", typeof(int));
				Columns.Add("rule_category", typeof(int));
				Columns.Add("rule_active", typeof(bool));
				Columns.Add("rule_desc", typeof(string));
				Columns.Add("rule_advice", typeof(string));
				Columns.Add("rule_script", typeof(string));
				Columns.Add("rule_script_lang", typeof(int));
				Columns.Add("rule_date_created", typeof(DateTime));
				Columns.Add("rule_date_updated", typeof(DateTime));
				foreach (string version in new[] { "7", "2000", "2005", "2008", "2008R2", "2012", "2014", "2016", "2017", "2019" })
				{
					Columns.Add("rule_sql" + version, typeof(bool)).DefaultValue = false;
				}
				Columns.Add("rule_Arguments", typeof(string));
				Columns.Add("rule_IsArguments", typeof(string));
				Columns.Add("rule_ArgDescription", typeof(string));
				PrimaryKey = new[] { id };
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public RuleRow this[int index]
			{
				get { return (RuleRow)Rows[index]; }
			}

			public RuleRow NewRuleRow()
			{
				return (RuleRow)NewRow();
			}

			public void AddRuleRow(RuleRow row)
			{
				Rows.Add(row);
			}

			public RuleRow FindByrule_id(int rule_id)
			{
				return (RuleRow)Rows.Find(rule_id);
			}

			protected override Type GetRowType()
			{
				return typeof(RuleRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new RuleRow(builder);
			}

			protected override DataTable CreateInstance()
			{
				return new RuleDataTable();
			}
		}

		public class RuleRow : DataRow
		{
			internal RuleRow(DataRowBuilder builder) : base(builder) { }

			public int rule_id { get { return (int)this["rule_id"]; } set { this["rule_id"] = value; } }
			public string rule_idprefix { get { return Text("rule_idprefix"); } set { this["rule_idprefix"] = value; } }
			public Guid rule_guid { get { return (Guid)this["rule_guid"]; } set { this["rule_guid"] = value; } }
			public string rule_name { get { return Text("rule_name"); } set { this["rule_name"] = value; } }
			public int rule_objtype { get { return (int)this["rule_objtype"]; } set { this["rule_objtype"] = value; } }
			public string rule_multi { get { return Text("rule_multi"); } set { this["rule_multi"] = value; } }
			public int rule_severity { get { return (int)this["rule_severity"]; } set { this["rule_severity"] = value; } }
			public int rule_impact { get { return IsNull("rule_impact") ? 0 : (int)this["rule_impact"]; } set { this["rule_impact"] = value; } }
			public int rule_category { get { return (int)this["rule_category"]; } set { this["rule_category"] = value; } }
			public bool rule_active { get { return !IsNull("rule_active") && (bool)this["rule_active"]; } set { this["rule_active"] = value; } }
			public string rule_desc { get { return Text("rule_desc"); } set { this["rule_desc"] = value; } }
			public string rule_advice { get { return Text("rule_advice"); } set { this["rule_advice"] = value; } }
			public string rule_script { get { return Text("rule_script"); } set { this["rule_script"] = value; } }
			public int rule_script_lang { get { return IsNull("rule_script_lang") ? 0 : (int)this["rule_script_lang"]; } set { this["rule_script_lang"] = value; } }
			public DateTime rule_date_created { get { return (DateTime)this["rule_date_created"]; } set { this["rule_date_created"] = value; } }
			public DateTime rule_date_updated { get { return (DateTime)this["rule_date_updated"]; } set { this["rule_date_updated"] = value; } }
			public bool rule_sql7 { get { return Flag("rule_sql7"); } set { this["rule_sql7"] = value; } }
			public bool rule_sql2000 { get { return Flag("rule_sql2000"); } set { this["rule_sql2000"] = value; } }
			public bool rule_sql2005 { get { return Flag("rule_sql2005"); } set { this["rule_sql2005"] = value; } }
			public bool rule_sql2008 { get { return Flag("rule_sql2008"); } set { this["rule_sql2008"] = value; } }
			public bool rule_sql2008R2 { get { return Flag("rule_sql2008R2"); } set { this["rule_sql2008R2"] = value; } }
			public bool rule_sql2012 { get { return Flag("rule_sql2012"); } set { this["rule_sql2012"] = value; } }
			public bool rule_sql2014 { get { return Flag("rule_sql2014"); } set { this["rule_sql2014"] = value; } }
			public bool rule_sql2016 { get { return Flag("rule_sql2016"); } set { this["rule_sql2016"] = value; } }
			public bool rule_sql2017 { get { return Flag("rule_sql2017"); } set { this["rule_sql2017"] = value; } }
			public bool rule_sql2019 { get { return Flag("rule_sql2019"); } set { this["rule_sql2019"] = value; } }
			public string rule_Arguments { get { return Text("rule_Arguments"); } set { this["rule_Arguments"] = value; } }
			public string rule_IsArguments { get { return Text("rule_IsArguments"); } set { this["rule_IsArguments"] = value; } }
			public string rule_ArgDescription { get { return Text("rule_ArgDescription"); } set { this["rule_ArgDescription"] = value; } }

			public bool Isrule_guidNull() { return IsNull("rule_guid"); }
			public bool Isrule_objtypeNull() { return IsNull("rule_objtype"); }
			public bool Isrule_severityNull() { return IsNull("rule_severity"); }
			public bool Isrule_categoryNull() { return IsNull("rule_category"); }
			public bool Isrule_date_createdNull() { return IsNull("rule_date_created"); }
			public bool Isrule_date_updatedNull() { return IsNull("rule_date_updated"); }
			public void Setrule_objtypeNull() { this["rule_objtype"] = DBNull.Value; }
			public void Setrule_severityNull() { this["rule_severity"] = DBNull.Value; }
			public void Setrule_categoryNull() { this["rule_category"] = DBNull.Value; }

			string Text(string column) { return IsNull(column) ? string.Empty : (string)this[column]; }
			bool Flag(string column) { return !IsNull(column) && (bool)this[column]; }
		}

		#endregion

		#region Category

		public class CategoryDataTable : TypedTableBase<CategoryRow>
		{
			public CategoryDataTable()
			{
				TableName = "Category";
				DataColumn id = AutoId("category_id");
				Columns.Add(id);
				Columns.Add("category_name", typeof(string));
				Columns.Add("category_desc", typeof(string));
				PrimaryKey = new[] { id };
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public CategoryRow this[int index]
			{
				get { return (CategoryRow)Rows[index]; }
			}

			public CategoryRow NewCategoryRow()
			{
				return (CategoryRow)NewRow();
			}

			public void AddCategoryRow(CategoryRow row)
			{
				Rows.Add(row);
			}

			public CategoryRow FindBycategory_id(int category_id)
			{
				return (CategoryRow)Rows.Find(category_id);
			}

			protected override Type GetRowType()
			{
				return typeof(CategoryRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new CategoryRow(builder);
			}

			protected override DataTable CreateInstance()
			{
				return new CategoryDataTable();
			}
		}

		public class CategoryRow : DataRow
		{
			internal CategoryRow(DataRowBuilder builder) : base(builder) { }

			public int category_id { get { return (int)this["category_id"]; } set { this["category_id"] = value; } }
			public string category_name { get { return IsNull("category_name") ? string.Empty : (string)this["category_name"]; } set { this["category_name"] = value; } }
			public string category_desc { get { return IsNull("category_desc") ? string.Empty : (string)this["category_desc"]; } set { this["category_desc"] = value; } }

			public RuleRow[] GetRuleRows()
			{
				return RulesWith(this, "rule_category", category_id);
			}
		}

		#endregion

		#region Severity

		public class SeverityDataTable : TypedTableBase<SeverityRow>
		{
			public SeverityDataTable()
			{
				TableName = "Severity";
				DataColumn id = AutoId("severity_id");
				Columns.Add(id);
				Columns.Add("severity_name", typeof(string));
				Columns.Add("severity_desc", typeof(string));
				Columns.Add("severity_image", typeof(int));
				Columns.Add("severity_impact", typeof(int));
				Columns.Add("severity_stop_enabled", typeof(bool));
				Columns.Add("severity_stop_count", typeof(int));
				PrimaryKey = new[] { id };
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public SeverityRow this[int index]
			{
				get { return (SeverityRow)Rows[index]; }
			}

			public SeverityRow NewSeverityRow()
			{
				return (SeverityRow)NewRow();
			}

			public void AddSeverityRow(SeverityRow row)
			{
				Rows.Add(row);
			}

			public SeverityRow FindByseverity_id(int severity_id)
			{
				return (SeverityRow)Rows.Find(severity_id);
			}

			protected override Type GetRowType()
			{
				return typeof(SeverityRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new SeverityRow(builder);
			}

			protected override DataTable CreateInstance()
			{
				return new SeverityDataTable();
			}
		}

		public class SeverityRow : DataRow
		{
			internal SeverityRow(DataRowBuilder builder) : base(builder) { }

			public int severity_id { get { return (int)this["severity_id"]; } set { this["severity_id"] = value; } }
			public string severity_name { get { return IsNull("severity_name") ? string.Empty : (string)this["severity_name"]; } set { this["severity_name"] = value; } }
			public string severity_desc { get { return IsNull("severity_desc") ? string.Empty : (string)this["severity_desc"]; } set { this["severity_desc"] = value; } }
			public int severity_image { get { return IsNull("severity_image") ? -1 : (int)this["severity_image"]; } set { this["severity_image"] = value; } }
			public int severity_impact { get { return IsNull("severity_impact") ? 0 : (int)this["severity_impact"]; } set { this["severity_impact"] = value; } }
			public bool severity_stop_enabled { get { return !IsNull("severity_stop_enabled") && (bool)this["severity_stop_enabled"]; } set { this["severity_stop_enabled"] = value; } }
			public int severity_stop_count { get { return IsNull("severity_stop_count") ? 0 : (int)this["severity_stop_count"]; } set { this["severity_stop_count"] = value; } }

			public RuleRow[] GetRuleRows()
			{
				return RulesWith(this, "rule_severity", severity_id);
			}
		}

		#endregion

		#region ObjectType

		public class ObjectTypeDataTable : TypedTableBase<ObjectTypeRow>
		{
			public ObjectTypeDataTable()
			{
				TableName = "ObjectType";
				DataColumn id = new DataColumn("objtype_id", typeof(int));
				id.AllowDBNull = false;
				id.Unique = true;
				Columns.Add(id);
				Columns.Add("objtype_name", typeof(string));
				PrimaryKey = new[] { id };
			}

			public int Count
			{
				get { return Rows.Count; }
			}

			public ObjectTypeRow this[int index]
			{
				get { return (ObjectTypeRow)Rows[index]; }
			}

			public ObjectTypeRow NewObjectTypeRow()
			{
				return (ObjectTypeRow)NewRow();
			}

			public void AddObjectTypeRow(ObjectTypeRow row)
			{
				Rows.Add(row);
			}

			public ObjectTypeRow FindByobjtype_id(int objtype_id)
			{
				return (ObjectTypeRow)Rows.Find(objtype_id);
			}

			protected override Type GetRowType()
			{
				return typeof(ObjectTypeRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ObjectTypeRow(builder);
			}

			protected override DataTable CreateInstance()
			{
				return new ObjectTypeDataTable();
			}
		}

		public class ObjectTypeRow : DataRow
		{
			internal ObjectTypeRow(DataRowBuilder builder) : base(builder) { }

			public int objtype_id { get { return (int)this["objtype_id"]; } set { this["objtype_id"] = value; } }
			public string objtype_name { get { return IsNull("objtype_name") ? string.Empty : (string)this["objtype_name"]; } set { this["objtype_name"] = value; } }

			public RuleRow[] GetRuleRows()
			{
				return RulesWith(this, "rule_objtype", objtype_id);
			}
		}

		#endregion
	}
}
