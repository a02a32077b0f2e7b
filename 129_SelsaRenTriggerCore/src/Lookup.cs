/*
 * Describes a lookup from a base table to a related table: the column pairs that join the two,
 * plus a value expression read from the related table. FromXml resolves the related table's name
 * against a table collection and keeps only column pairs present in both tables. ToXml writes the
 * same attributes back. GetConditionExpression and GetValueExpression turn the definition into SQL
 * text, using table aliases from the caller or, when none are given, the full table names. Setters
 * mark the lookup dirty only when a value actually changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;
using System.Collections;
using SelsaRen.Trigger.Utility;

namespace SelsaRen.Trigger.Core
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class Lookup : SQLObject
	{
		private Table table;
		private string name = string.Empty;
		private Table relatedTable;
		private LookupRelationship[] relationshipList = new LookupRelationship[0];
		private string valueExpression = string.Empty;
		/// <summary>
		/// Set by each setter on a real change; FromXml overwrites it at the end, so a complete
		/// load with no dropped pairs reads as clean.
		/// </summary>
		private bool isDirty;
		private LookupRelationshipsCollection relationships;
		private StringsCollection fields;

		public Lookup(Table table) : base(table)
		{
			this.table = table;
		}

		#region Properties 

		[Intellisence()]
		public Table BaseTable
		{
			get
			{
				return table;
			}
		}

		[Intellisence()]
		public StringsCollection Fields
		{
			get
			{
				if(fields == null)
				{
					List<string> fieldsList = new List<string>();
					foreach(LookupRelationship rel in RelationshipList)
						fieldsList.Add(rel.BaseColumn);
					fields = new StringsCollection(fieldsList);
				}
				return fields;
			}
		}

		public bool IsDirty
		{
			get
			{
				return isDirty;
			}
			set
			{
				isDirty = value;
			}
		}

		[Intellisence()]
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				if(name != value)
				{
					name = value;
					isDirty = true;
				}
			}
		}

		[Intellisence()]
		public Table RelatedTable
		{
			get
			{
				return relatedTable;
			}
			set
			{
				if(! (relatedTable == value) )
				{
					relatedTable = value;
					isDirty = true;
				}
			}
		}

		public LookupRelationship[] RelationshipList
        {
			get
			{
				return relationshipList;
			}
			// Dropping the cached collection makes Relationships rebuild from the new array on its
			// next read.
			set
			{
				if(relationshipList != value)
				{
					relationshipList = value;
					isDirty = true;
					relationships = null;
				}
			}
		}

		[Intellisence()]
		public LookupRelationshipsCollection Relationships
		{
			get
			{
				if(relationships == null)
				{
					relationships = new LookupRelationshipsCollection(relationshipList);
				}
				return relationships;
			}
		}

		[Intellisence()]
		public string ValueExpression
		{
			get
			{
				return valueExpression;
			}
			set
			{
				if(valueExpression != value)
				{
					valueExpression = value;
					isDirty = true;
				}
			}
		}

		#endregion

		/// <summary>
		/// Returns false when no table in tables has a FullTableName equal to the RelatedTable
		/// attribute; Name is already set by then.
		/// </summary>
		public bool FromXml(XmlNode node, TablesCollection tables)
		{
			Name = CommonFunction.GetXmlAttributeValue(node, "Name", true);

			string tableName = CommonFunction.GetXmlAttributeValue(node, "RelatedTable", true);
			bool found = false;
			foreach(Table tbl in tables)
			{
				if(tbl.FullTableName == tableName)
				{
					RelatedTable = tbl;
					found = true;
					break;
				}
			}
			if(!found)
				return false;

			ValueExpression = CommonFunction.GetXmlAttributeValue(node, "ValueExpression", true);

			XmlNodeList list = node.SelectNodes("Relationship");
			System.Collections.ArrayList lookupList = new System.Collections.ArrayList();
			// Shadows the field. It records whether any pair was dropped and becomes the final
			// IsDirty, replacing the flag the setters raised while loading.
			bool isDirty = false;
			foreach(XmlNode n in list)
			{
				LookupRelationship rel = new LookupRelationship();
				rel.BaseColumn = CommonFunction.GetXmlAttributeValue(n, "BaseColumn", true);
				rel.RelatedColumn = CommonFunction.GetXmlAttributeValue(n, "RelatedColumn", true);
				// A pair is kept only if both columns exist; a dropped pair makes the saved
				// definition differ from the loaded one, hence the dirty flag.
				if(BaseTable.Columns[rel.BaseColumn] != null && RelatedTable.Columns[rel.RelatedColumn] != null)
				{
					lookupList.Add(rel);
				}
				else
				{
					isDirty = true;
				}
			}
			LookupRelationship[] tmpArray = new LookupRelationship[lookupList.Count];
			lookupList.CopyTo(tmpArray);
			RelationshipList = tmpArray;
			IsDirty = isDirty;
			return true;
		}

		[Intellisence()]
        public string GetConditionExpression(string baseTable, string relTable)
		{
			if(string.IsNullOrEmpty(baseTable))
				baseTable = table.FullTableName;
			if(string.IsNullOrEmpty(relTable))
				relTable = relatedTable.FullTableName;

			StringBuilder body = new StringBuilder();
			foreach(LookupRelationship rel in RelationshipList)
			{
				if(body.Length > 0)
					body.Append(" AND ");
				if (IsColumnValueComparable(BaseTable, rel.BaseColumn) && IsColumnValueComparable(RelatedTable, rel.RelatedColumn))
                {
					//comparison does not involve LOB columns, use direct compare
					body.AppendFormat("{0}.[{1}] = {2}.[{3}]", baseTable, rel.BaseColumn, relTable, rel.RelatedColumn);
				}
				else
                {
					//comparison involves LOB columns, use CONVERT to allow compare
					body.AppendFormat("CONVERT(nvarchar(4000), {0}.[{1}]) = CONVERT(nvarchar(4000), {2}.[{3}])", baseTable, rel.BaseColumn, relTable, rel.RelatedColumn);
				}
			}

			return body.ToString();
		}

		public override string GetScript()
		{
			return string.Empty;
		}

		/// <summary>
		/// If ValueExpression exactly names a related column, the result is that column qualified
		/// by relTable. Otherwise every {table} placeholder is replaced, so {table}.[First] with
		/// relTable r becomes r.[First].
		/// </summary>
		[Intellisence()]
		public string GetValueExpression(string relTable)
		{
			if(string.IsNullOrEmpty(relTable))
				relTable = relatedTable.FullTableName;

			foreach(Field fld in relatedTable.Columns)
			{
				if(fld.Name == valueExpression)
				{
					return string.Format("{0}.[{1}]", relTable, valueExpression);
				}
			}
			return ValueExpression.Replace("{table}", relTable);
		}

		/// <summary>
		/// returns the datatype behind the lookup value expression
		/// </summary>
		[Intellisence()]
		public string GetValueExpressionDatatype()
        {
			foreach (Field fld in relatedTable.Columns)
			{
				if (fld.Name == valueExpression)
				{
					return fld.SQL_Datatype;
				}
			}
			// A computed value expression has no column type, so nvarchar is assumed.
			return "nvarchar";
		}

		/// <summary>
		/// Writes the attributes and Relationship children that FromXml reads, so a written lookup
		/// can be loaded again.
		/// </summary>
		public bool ToXml(XmlTextWriter xml)
		{
			xml.WriteStartElement("Lookup");
			xml.WriteAttributeString("Name", Name);
			xml.WriteAttributeString("RelatedTable", RelatedTable.FullTableName);
			xml.WriteAttributeString("ValueExpression", ValueExpression);

			foreach(LookupRelationship rel in RelationshipList)
			{
				xml.WriteStartElement("Relationship");
				xml.WriteAttributeString("BaseColumn", rel.BaseColumn);
				xml.WriteAttributeString("RelatedColumn", rel.RelatedColumn);
				xml.WriteEndElement();
			}

			xml.WriteEndElement();
			return true;
		}

        /// <summary>
        /// find out whether the field is geometry, geography or hierarchyid datatype
        /// for these datatypes, comparison isn't possible
        /// </summary>
        private bool IsColumnValueComparable(Table tbl, string colName)
        {
            // Column names match after trimming and ignoring case, and brackets are stripped from
            // the type, so [Geometry] counts as geometry. A column not found is treated as
            // comparable.
            foreach (Field fld in tbl.Columns)
            {
                if (fld.Name.Trim().ToLower() == colName.Trim().ToLower())
                {
                    switch (fld.SQL_Datatype.ToLower().Replace("[", "").Replace("]", ""))
                    {
						case "geometry":
							return false;
						case "geography":
							return false;
						case "hierarchyid":
							return false;
						default:
							return true;
					}
                }
            }
            return true;
        }
	}
}
