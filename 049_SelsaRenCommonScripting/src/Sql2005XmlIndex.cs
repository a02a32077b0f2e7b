/*
 * Scripts an XML index on a table column. A primary XML index has UsingXmlIndexId 0. A secondary
 * one refers to its primary index by id, which is resolved through the parent Sql2005Table's
 * XmlIndexesById, both for XmlPrimaryIndex and for the USING XML INDEX clause. ScriptCreate
 * writes, in this order: the summary, optional ANSI_PADDING, the existence check, the CREATE
 * statement, WITH options, an optional DISABLE and extended properties. It returns true even when
 * it skips scripting.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;
using SelsaRen.Common;
using SelsaRen.Common.Scripting.Properties;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2005XmlIndex.
	/// </summary>
	public class Sql2005XmlIndex : Sql2005Index
	{		
		public const string CLASS_NAME = "Xml Index";		
		#region fields
		
		private string secondaryType = string.Empty;
		/// <summary>
		/// Zero marks a primary XML index. Any other value is the id of the primary index this one
		/// is built on.
		/// </summary>
		private int usingXmlIndexId = 0;		
		private string columnName = string.Empty;
		private int columnId = 0;
		private Sql2005XmlIndex xmlPrimaryIndex = null;

		#endregion

		[XmlSerializable]
		public string SecondaryType
		{
			get { return secondaryType; } 
			set { secondaryType = value; }
		}
		
		[XmlSerializable]
		public int UsingXmlIndexId
		{
			get { return usingXmlIndexId; }
			set { usingXmlIndexId = value; }
		}

		public Sql2005XmlIndex XmlPrimaryIndex
		{
			get 
			{
				Sql2005Table table = this.Parent as Sql2005Table;

				// The first successful lookup is cached. A failed lookup leaves the field null, so
				// the next call looks up again. A value assigned through the setter is returned
				// without any lookup.
				if (this.xmlPrimaryIndex != null)
					return this.xmlPrimaryIndex;
				else if (table != null && table.XmlIndexesById.Contains(this.UsingXmlIndexId))
					xmlPrimaryIndex = table.XmlIndexesById[this.UsingXmlIndexId] as Sql2005XmlIndex;
				
				return this.xmlPrimaryIndex;
			}
			set 
			{
				this.xmlPrimaryIndex = value;
			}
		}

		public string UsingXmlIndexName
		{
			get 
			{				
				Sql2005Table t = this.Parent as Sql2005Table;
				// Throws when the parent is not a Sql2005Table, the id is missing, or the entry is
				// not a Sql2005XmlIndex. Scripting a secondary index therefore needs its primary
				// index loaded on the same table.
				if (t == null || !t.XmlIndexesById.Contains(this.UsingXmlIndexId))
					throw new ApplicationException(Resources.INAPPROPRIATEXMLINDEX);

				Sql2005XmlIndex idx = t.XmlIndexesById[this.UsingXmlIndexId] as Sql2005XmlIndex;
				if (idx == null)
					throw new ApplicationException(Resources.INAPPROPRIATEXMLINDEX);
					
				return idx.Name; 
			}
		}

		[XmlSerializable]
		public int ColumnId
		{
			get { return columnId; }
			set { columnId = value; }
		}

		[XmlSerializable]
		public string ColumnName
		{
			get { return columnName; }
			set { columnName = value; }
		}

		public bool IsPrimary
		{
			get{ return UsingXmlIndexId == 0;}
		}

		public string SecondaryTypeName
		{
			get
			{
				// Maps the one-letter codes P, V and R to the FOR clause keywords. Any other code,
				// including empty, yields an empty string.
				switch (this.SecondaryType)
				{
					case "P":
						return "PATH";																
					case "V":
						return "VALUE";
					case "R":
						return "PROPERTY";
					default: 
						return string.Empty;						
				}
			}
		}

		public override string ObjectClassName
		{
			get { return CLASS_NAME; }
		}

		#region script
		public override bool ScriptCreate(StreamWriter script)
		{
			// Skipping still returns true. Math.Abs makes a negative compatibility level compare
			// by its magnitude against Sql2005.
			if (this.Formater.Options.IgnoreIndexes && !this.Formater.Options.IgnoreOptions)
				return true;
			
			if(Math.Abs((int)this.Formater.Options.ScriptCompatibility) < (int)ScriptCompatibilityLevel.Sql2005)
				return true;
			
			script.Write(this.Formater.ProcessSummary(ScriptActionType.Create, this));

			if (!this.Formater.Options.UseBlankDelimiter && !this.Formater.Options.IgnoreAnsiPadding)
			{
				script.Write("SET ANSI_PADDING ON{0}",this.Formater.Go);
			}			

			this.ScriptCheckBeforeCreate(script);
			// create claused
			script.Write("CREATE ");
			if (this.IsPrimary)
				script.Write("PRIMARY ");
			
			// Writes the index name, a line break and tab, then ON, the parent table and the
			// square-quoted column in parentheses. The word PRIMARY is inserted before it for a
			// primary index.
			script.Write("XML INDEX {0}{1}{2}ON {3} ({4})", this.QualifiedName,
				this.Formater.Cr, this.Formater.Tab, this.Parent.QualifiedName,
				this.Formater.SquareQuoted(this.ColumnName));


			if (!this.IsPrimary)
			{
				// Only secondary indexes get the USING XML INDEX line naming the primary index and
				// the FOR line with PATH, VALUE or PROPERTY.
				script.Write("{0}{1}USING XML INDEX {2}", this.Formater.Cr, this.Formater.Tab, 
					this.Formater.SquareQuoted(this.UsingXmlIndexName));

				script.Write("{0}{1}FOR {2}", this.Formater.Cr, this.Formater.Tab, 
					this.SecondaryTypeName);
			}

			StringBuilder options = new StringBuilder();
			
			if(!this.Formater.Options.IgnoreSecondaryAttributes || this.Formater.Options.IgnoreOptions)
			{
				if(this.IsPadIndex && !this.IsScriptForAzureV11)
					options.Append(", PAD_INDEX = ON");				
			}

			if (!this.Formater.Options.IgnoreFillfactor || this.Formater.Options.IgnoreOptions)
			{
				if (this.FillFactor != 0 && !this.IsScriptForAzureV11)
					options.AppendFormat(", FILLFACTOR = {0}", this.FillFactor);
			}

			if(!this.Formater.Options.IgnoreSecondaryAttributes || this.Formater.Options.IgnoreOptions)
			{
				if(this.IgnoreDupKeys)
				{
					options.Append(", IGNORE_DUP_KEY = ON");
				}
				if(this.NoRecompute)
				{
					options.Append(", STATISTICS_NORECOMPUTE = ON");
				}
			}
			if(!this.Formater.Options.IgnoreIndexLock || this.Formater.Options.IgnoreOptions)
			{
				if(!this.AllowRowLocks && !this.IsScriptForAzureV11)
					options.Append(", ALLOW_ROW_LOCKS = OFF");
				if(!this.AllowPageLocks && !this.IsScriptForAzureV11)
					options.Append(", ALLOW_PAGE_LOCKS = OFF");
			}			

			// Each option begins with ', ', and removing the first character drops the leading
			// comma. For example, ', PAD_INDEX = ON, FILLFACTOR = 80' becomes WITH ( PAD_INDEX =
			// ON, FILLFACTOR = 80). With no options, no WITH clause is written.
			if (options.Length > 0)
			{
				options.Remove(0, 1);
				script.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture, "\r\n{0}WITH ({1})",
					this.Formater.Tab, options));
			}			

			script.Write(this.Formater.Delimiter);

			// A disabled index is created first and then disabled in its own delimited statement.
			if (this.IsDisabled)
			{
				script.Write(string.Format(CultureInfo.InvariantCulture, "ALTER INDEX {0} ON {1} DISABLE",
					this.QualifiedName, this.Parent.QualifiedName));
				script.Write(this.Formater.Delimiter);
			}

			if (this.ExProperties.Count > 0)
				// properties should be script in seperate ExecuteSql batches
				this.ExProperties.ScriptCreate(script);

			script.Flush();
			
			return true;
		}

		#endregion

	}
}
