/*
 * Models a full-text stop list and its stop words, and scripts their create and drop statements.
 * Stop words are read from XML through AddToStopWords, which the constructor hooks onto the
 * stopWords collection. Each stop word gets this list as parent and, if it had none, a 1-based
 * index. The owner can be held either as a principal object or as a bare name; when a principal is
 * set, its name and id win. Both script methods do nothing and return true when the compatibility
 * level is below 2008, unless it is at or below minus Sql2014.
 */
using System;
using System.Xml;
using System.Text;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008FulltextStopList.
	/// </summary>
	public class Sql2008FullTextStopList : SqlObject, ISql2008Object
	{
		#region fields
	
		private ISql2008DatabasePrincipal owningPrincipal;
		[XmlSerializable]
		private string owningPrincipalName;
		/// <summary>
		/// Stays -1 until set. PrincipalId reports it only while no OwningPrincipal is attached.
		/// </summary>
		private int principalId = -1;
		private SubObjectsCollection stopWords = new SubObjectsCollection("StopWords");

		#endregion

		#region construction
		internal Sql2008FullTextStopList()
		{
			this.objectClass = SqlObjClass.FulltextStopList;
			this.stopWords.OnAddToCollection2 += new OnAddToCollectionDelegate2(this.AddToStopWords);
			this.InitOrder();
		}
		#endregion

		#region properties and methods

		public override string ObjectClassName
		{
			get {return "FulltextStopList";}
		}

		public override SqlObjClass ObjectClass
		{
			get {return SqlObjClass.FulltextStopList;}        
		}
	
		public override string QualifiedName
		{
			get {	return this.Formater.SquareQuoted(this.Name);        }
		}

		#region script generation

		/// <summary>
		/// Fills stream with script for create method.
		/// </summary>
		/// <param name="script">Output stream.</param>
		public override bool ScriptCreate(StreamWriter script)
		{
			// A level below Sql2008 but above minus Sql2014 skips scripting. A level of minus
			// Sql2014 or lower still scripts.
			if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2008 &&
				(int)this.Formater.Options.ScriptCompatibility > -(int)ScriptCompatibilityLevel.Sql2014)
				return true;

			
			script.Write(this.Formater.ProcessSummary(ScriptActionType.Create, this));

			this.ScriptCheckBeforeCreate(script);

			StringBuilder batch = new StringBuilder();
			batch.AppendFormat("CREATE FULLTEXT STOPLIST {0}", this.QualifiedName);
			if(!string.IsNullOrEmpty(this.OwningPrincipalName))
				batch.AppendFormat("\r\n{0}AUTHORIZATION {1}", this.Formater.Tab, 
					this.Formater.SquareQuoted(this.OwningPrincipalName)); 

			// The whole batch is built as a single string: the CREATE, then one ALTER ... ADD per
			// stop word with its language id. This lets it be wrapped as one unit below.
			batch.Append(";");

			foreach(Sql2008StopWord stopWord in this.stopWords)
				batch.AppendFormat("{0}ALTER FULLTEXT STOPLIST {1}{0}{2}ADD {3} LANGUAGE {4};", this.Formater.Cr, this.QualifiedName,
					this.Formater.Tab, this.Formater.SqlQuoted(stopWord.StopWord), stopWord.LanguageId);

			// With existence checks on and a non-parser script type, the batch is passed through
			// EncloseInExecuteSql instead of being written directly.
			if(this.Formater.Options.ScriptType != ObjectScriptType.Parser && this.Formater.Options.CheckForExistence)
				script.Write(this.Formater.EncloseInExecuteSql(batch.ToString()));
			else
				script.Write(batch.ToString()); 
						
			script.Write(Formater.Delimiter);
													
			script.Flush();

			return base.ScriptCreate(script);
		}

		/// <summary>
		/// Gets check for existence sql script.
		/// </summary>
		public override string ExistsStatement
		{
			get 
			{   
				return string.Format("EXISTS(SELECT * FROM sys.fulltext_stoplists WHERE [name] = N{0})", Formater.SqlQuoted(this.Name));
			}
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			if (this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2008 &&
				(int)this.Formater.Options.ScriptCompatibility > -(int)ScriptCompatibilityLevel.Sql2014)
				return true;

			// A base failure stops here with false. System stop lists are left in place but still
			// count as success.
			if(!base.ScriptDrop(script))
				return false;
			if(this.IsSystemObject)
				return true;
			script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));


			this.ScriptCheckBeforeDrop(script);

			script.Write("DROP FULLTEXT STOPLIST {0};", this.QualifiedName);
			script.Write(Formater.Delimiter);
			
			
			script.Flush();

			return true;
		}

		#endregion
		#endregion
		
		#region ISql2008Schema
		[XmlSerializable]
		public int PrincipalId
		{
			get {return this.OwningPrincipal == null ? this.principalId : this.OwningPrincipal.Id;}
			set {this.principalId = value;}
		}

		public ISql2008DatabasePrincipal OwningPrincipal
		{
			get { return this.owningPrincipal; }
			set
			{
				this.owningPrincipal = value;
				// Keeps Owner in step: it becomes the principal's name, or empty when the
				// principal is cleared.
				this.Owner = value == null ? string.Empty : this.owningPrincipal.Name;
			}
		}

		public string OwningPrincipalName
		{
			get { return this.OwningPrincipal == null ? this.owningPrincipalName ?? string.Empty : this.OwningPrincipal.Name; }
			// Ignored while a principal is attached, since the getter then returns the principal's
			// name.
			set {if(this.OwningPrincipal == null) this.owningPrincipalName = value;}
		}
		#endregion

		#region members	

		[XmlSerializableMember]
		public SubObjectsCollection StopWords
		{
			get { return this.stopWords; }
		}

		public void AddStopWord(Sql2008StopWord stopWord)
		{
			stopWord.Parent = this;
			// A negative index is replaced by the count plus one, so the first word added to an
			// empty list gets 1.
			if(stopWord.Index < 0) stopWord.Index = this.stopWords.Count + 1;
			this.stopWords.Add(stopWord);
		}

		public object AddToStopWords(object objectToAdd, XmlReader xmlReader)
		{
			// Reuses a passed Sql2008StopWord or creates one through CreateStopWord. The formatter
			// is set before FromXml so reading can use it.
			Sql2008StopWord stopWord = objectToAdd as Sql2008StopWord ?? this.CreateStopWord();
			
			stopWord.Formater = this.Formater;
			stopWord.FromXml(xmlReader);
			stopWord.Parent = this;
			this.AddStopWord(stopWord);
			return stopWord;
		}

		#endregion
		
		#region factory

		internal virtual Sql2008StopWord CreateStopWord()
		{
			return new Sql2008StopWord();
		}
		#endregion
	}
}
