/*
 * Describes a table's full-text index as a link to a unique key index and a full-text catalog, and
 * scripts it with the sp_fulltext_table and sp_fulltext_column system procedures. ScriptCreate
 * registers the table with the catalog and then appends ColList, which holds one
 * sp_fulltext_column call per column; ScriptDrop writes the matching drop call. The catalog and
 * the key index can be held as linked objects or as an id or name read from XML, and the linked
 * object takes priority when it is present.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
	public class SqlFulltextIndex : SqlIndex
	{
		public const string CLASS_NAME = "Fulltext Index";		
		private ISqlIndexedConstraint uniqueIndex;
		private SqlFulltextCatalog fulltextCatalog;
		private int uniqueIndexId;
		private int fulltextCatalogId;
		/// <summary>
		/// Used only while FulltextCatalog is not linked; once it is linked, the getter returns the
		/// catalog's Name and the setter ignores new values.
		/// </summary>
		[XmlSerializable]
		private string fulltextCatalogName;
		
		public override string ObjectClassName
		{
			get { return CLASS_NAME; }
		}
        [XmlSerializable]        
		public int UniqueIndexId
		{
			get
			{
				if (uniqueIndex != null)
					return uniqueIndex.Id;
				else
					return uniqueIndexId;	
			}
			set { uniqueIndexId = value; }
		}

        [XmlSerializable]        
        public int FulltextCatalogId
		{
            get
            {
                if (fulltextCatalog != null)
                    return fulltextCatalog.Id;
                else
                    return fulltextCatalogId;
            }
			set { fulltextCatalogId = value; }
		}

		public ISqlIndexedConstraint UniqueIndex
		{
			get { return uniqueIndex; }
			set	{ uniqueIndex = value; }
		}

		public SqlFulltextCatalog FulltextCatalog
		{
			get { return fulltextCatalog; }
			set	{ fulltextCatalog = value; }
		}

		public string FulltextCatalogName
		{
			get
			{
				if (FulltextCatalog == null)
					return fulltextCatalogName ?? string.Empty;
				else
					return FulltextCatalog.Name;
			}
			set
			{
				if (FulltextCatalog == null)
					fulltextCatalogName = value;
			}
		}

		internal string FulltextCatalogQualifiedName
		{
			get
			{
				if (!string.IsNullOrEmpty(FulltextCatalogName))
					return Formater.SquareQuoted(FulltextCatalogName);
				return string.Empty;
			}
		}

		/// <summary>
		/// When the passed object is not a SqlFulltextIndexColumn, the column comes from
		/// CreateColumn, so a subclass that overrides CreateColumn receives its own column type
		/// from XML. Formater is set before FromXml reads the attributes.
		/// </summary>
		public override object AddToColumns(object objectToAdd, XmlReader xmlReader)
		{
			SqlFulltextIndexColumn ftColumn = objectToAdd as SqlFulltextIndexColumn;
			if (ftColumn == null)
				ftColumn = CreateColumn();
			ftColumn.Formater = Formater;
			ftColumn.FromXml(xmlReader);
			AddColumn(ftColumn);
			return ftColumn;
		}

		protected internal virtual SqlFulltextIndexColumn CreateColumn()
		{
			return new SqlFulltextIndexColumn();
		}

		/// <summary>
		/// True when the parent table's sysobjects row has a nonzero ftcatid.
		/// </summary>
		public override string ExistsStatement
		{
			get
			{
				return string.Format("EXISTS (SELECT * FROM sysobjects WHERE [id]=OBJECT_ID(N{0}) and ftcatid <>0)", Formater.SqlQuoted(Parent.QualifiedName));
			}
		}

		/// <summary>
		/// Each call starts with Formater.Cr, so the calls follow the sp_fulltext_table line one
		/// per line. Empty for Azure V11.
		/// </summary>
		public override string ColList
		{
			get
			{
				if (IsScriptForAzureV11)
					return string.Empty;
				StringBuilder sb = new StringBuilder();
				foreach (SqlFulltextIndexColumn column in Columns)
					sb.AppendFormat("{2}exec sp_fulltext_column @tabname=N{0}, {1}", Formater.SqlQuoted(Parent.QualifiedName), column.Definition, Formater.Cr);
				return sb.ToString();
			}
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			if (Formater.Options.IgnoreFullTextIndexes && !Formater.Options.IgnoreOptions)
				return true;
			if (string.IsNullOrEmpty(FulltextCatalogName))
				return true;
			if (IsScriptForAzureV11)
				return true;

			script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			if (NeedCheckBeforeCreate)
				script.Write("BEGIN\r\n");
			script.Write("exec sp_fulltext_table @tabname=N{0}, @action='Create', @ftcat=N{1}, @keyname=N{2}", Formater.SqlQuoted(Parent.QualifiedName), Formater.SqlQuoted(FulltextCatalogName), Formater.SqlQuoted(UniqueIndex.Name));
			script.Write(ColList);
			if (NeedCheckBeforeCreate)
				script.Write("\r\nEND");
			script.Write(Formater.Delimiter);
			if (ExProperties.Count > 0)
				ExProperties.ScriptCreate(script);
			script.Flush();

            return true;
		}

		/// <summary>
		/// Compares the absolute numeric value of the compatibility level, so a level stored as a
		/// negative number is judged by its magnitude; below Sql2005 nothing is written.
		/// </summary>
		public override bool ScriptDrop(StreamWriter script)
		{
			if (System.Math.Abs((int)Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2005)
				return true;
			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			script.Write("exec sp_fulltext_table @tabname=N{0}, @action='Drop'", Formater.SqlQuoted(Parent.QualifiedName));
			script.Write(Formater.Delimiter);
			script.Flush();
			return true;
		}
	}
}
