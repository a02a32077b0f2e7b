/*
 * Models a full-text stoplist whose words include copies of its parent's words and, through the
 * parent, of every ancestor's. Inheritance happens in two phases. During parsing,
 * LoadStopWordsInParsing copies words from a parent already in the store; during ResolveLinks,
 * GetStopWordsInPostProcess walks up the parent chain for anything still missing. addedParentWords
 * means the direct parent's words were copied, and addedAllParentsWords means no more ancestor
 * words are needed. PostProcessWords then drops duplicate names and registers the remaining words
 * with the store.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;
	using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;
	using System;
	using System.Collections.Generic;


	internal class FulltextStopList : DataObject, IOwnerObject
	{
		DateTime create_date = DateTime.Now;
		int principal_id = 1;
		string principalName = string.Empty;
		/// <summary>
		/// Starts at -1; a value of 0 is treated as having no parent and ends inheritance at once.
		/// </summary>
		int parentStopListId = -1;
		string parentStopListName;
		FulltextStopList parentStopList;
		List<FulltextStopWord> words = new List<FulltextStopWord>();
		bool addedParentWords;
		bool addedAllParentsWords;
		/// <summary>
		/// Words gained from ancestors during post-processing, kept so that a child asking only for
		/// parent words gets them without this list's own words.
		/// </summary>
		List<FulltextStopWord> ancestorWordsInPostProcess = new List<FulltextStopWord>();

		internal FulltextStopList(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.FulltextStopList)
		{
		}

		#region IOwnerObject Members

		public string PrincipalName
		{
			get => this.principalName;
			set => this.principalName = this.ProcessStringField(SqlTypes.Principal, this.principalName, value);
		}

		public int PrincipalId
		{
			get => this.principal_id;
			set => this.principal_id = value;
		}

		#endregion IOwnerObject Members

		internal DateTime CreateDate
		{
			get => this.create_date;
			set => this.create_date = value;
		}

		public int ParentStopListId
		{
			get => this.parentStopListId;
			set => this.parentStopListId = value;
		}

		internal string ParentStopListName
		{
			get => this.parentStopListName;
			set => this.parentStopListName = value;
		}

		internal List<FulltextStopWord> StopWords
		{
			get => this.words;
			set => this.words = value;
		}

		internal bool AddedAllParentsWords
		{
			get => this.addedAllParentsWords;
			set => this.addedAllParentsWords = value;
		}

		internal bool AddedParentWords
		{
			get => this.addedParentWords;
			set => this.addedParentWords = value;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.fulltextStopList)
			{
				values[0] = this.Id;
				values[1] = this.Name;
				values[2] = this.create_date;
				values[3] = this.principal_id;
				values[4] = this.principalName;
				return true;
			}

			return false;
		}

		internal override bool ResolveLinks(bool generate, List<DependentObject> dependentObjects)
		{
			bool isValid = base.ResolveLinks(generate, dependentObjects);
			if (!generate)
			{
				return isValid;
			}
			if (!this.addedAllParentsWords)
			{
				// The words come back as clones, and the returned list can be this list itself, so
				// repeated names may appear here; PostProcessWords removes them.
				this.words.AddRange(CloneStopWords(this.GetStopWordsInPostProcess(this.addedParentWords)));
			}
			this.PostProcessWords();
			return isValid;
		}

		internal void ResolveParentStopListLink(string stopListName)
		{
			this.parentStopListName = stopListName;
			// An empty parent name means there is nothing to inherit.
			if (string.IsNullOrEmpty(this.parentStopListName))
			{
				this.addedAllParentsWords = true;
				return;
			}
			this.LoadStopWordsInParsing();
		}

		internal void LoadStopWordsInParsing()
		{
			if (!this.addedAllParentsWords && !this.addedParentWords)
			{
				if (this.parentStopListId == 0)
				{
					this.addedAllParentsWords = true;
					return;
				}
				// If the parent is not in the store yet, both flags stay false, and the words are
				// fetched later by GetStopWordsInPostProcess.
				this.parentStopList = this.DataObjectsStore.FindObject(SqlTypes.FulltextStopList, this.parentStopListName) as FulltextStopList;
				if (this.parentStopList != null)
				{
					this.parentStopListId = this.parentStopList.Id;
					this.words.AddRange(CloneStopWords(this.parentStopList.StopWords));
					// If the parent already held all its ancestors' words, the copy above includes
					// them, so this list needs nothing further.
					this.addedAllParentsWords = this.parentStopList.AddedAllParentsWords;
					this.addedParentWords = true;
				}
			}
		}

		/// <summary>
		/// Returns the full word list, or with requireOnlyParentWords just the words gained from
		/// ancestors, after making sure ancestor words are added once. Example: C copied B's words
		/// while parsing, before B had A's. C asks B for parent-only words, B pulls in A's words,
		/// stores them as its ancestor words and returns them, and C adds clones of those.
		/// </summary>
		internal List<FulltextStopWord> GetStopWordsInPostProcess(bool requireOnlyParentWords)
		{
			if (this.addedAllParentsWords)
			{
				if (!requireOnlyParentWords)
				{
					return this.words;
				}
				// When only parent words are wanted and all were already taken, only the ancestor
				// words added during post-processing are returned to avoid duplicates.
				return this.ancestorWordsInPostProcess;
			}

			// No parent: nothing is added, and an empty list is returned even when the full list
			// was asked for.
			if (string.IsNullOrEmpty(this.parentStopListName) || (this.parentStopListId == 0))
			{
				this.addedAllParentsWords = true;
				return new List<FulltextStopWord>();
			}
			if ((this.parentStopList == null) && (this.parentStopListId != 0))
			{
				this.parentStopList = this.DataObjectsStore.FindObject(SqlTypes.FulltextStopList, this.parentStopListName) as FulltextStopList;
			}
			if (this.parentStopList != null)
			{
				List<FulltextStopWord> parentStopList = this.parentStopList.GetStopWordsInPostProcess(this.addedParentWords);
				this.ancestorWordsInPostProcess = parentStopList;
				this.words.AddRange(CloneStopWords(parentStopList));
				this.addedAllParentsWords = true;
				if (!requireOnlyParentWords)
				{
					return this.words;
				}
				return parentStopList;
			}
			this.addedAllParentsWords = true;
			if (!requireOnlyParentWords)
			{
				return this.words;
			}
			return new List<FulltextStopWord>();
		}

		internal void DropStopWord(FulltextStopWord word)
		{
			int i = 0;
			while (i < this.words.Count)
			{
				FulltextStopWord loaded = this.words[i];
				// Compares composite names, so only entries with the same word and language are
				// removed; the index stays put after a removal because the next entry shifts into
				// it.
				if (loaded.Name.Equals(word.Name))
				{
					this.words.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}

		internal void DropStopWordsByLanguage(FulltextStopWord word)
		{
			int i = 0;
			while (i < this.words.Count)
			{
				FulltextStopWord loaded = this.words[i];
				// Removes every word in the given word's language, whatever its text.
				if (loaded.LanguageId == word.LanguageId)
				{
					this.words.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}

		/// <summary>
		/// Cloning keeps the words in this list separate from the parent's objects, which matters
		/// because PostProcessWords reassigns their ParentId.
		/// </summary>
		private static List<FulltextStopWord> CloneStopWords(IEnumerable<FulltextStopWord> words)
		{
			List<FulltextStopWord> clones = new List<FulltextStopWord>();
			foreach (FulltextStopWord word in words)
			{
				clones.Add(word.Clone());
			}
			return clones;
		}

		private void PostProcessWords()
		{
			Dictionary<string, string> names = new Dictionary<string, string>();
			List<FulltextStopWord> uniqueWords = new List<FulltextStopWord>();
			foreach (FulltextStopWord word in this.words)
			{
				string name = word.Name;
				// The first occurrence of each composite name wins.
				if (!names.ContainsKey(name))
				{
					names.Add(name, null);
					uniqueWords.Add(word);
				}
			}
			this.words.Clear();
			foreach (FulltextStopWord word in uniqueWords)
			{
				word.ParentId = this.Id;
				// Writes the composite name into the base Name; for example, the word "the" with
				// language 1033 becomes "the_1033".
				word.Name = word.Name;
				this.words.Add(word);
				this.DataObjectsStore.AddDataObject(word);
			}
		}
	}
}
