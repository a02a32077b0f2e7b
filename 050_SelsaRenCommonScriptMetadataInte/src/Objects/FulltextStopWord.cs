/*
 * Represents one stopword of a stoplist, identified by its text and its language together.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;
	using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;


	internal class FulltextStopWord : DataObject, ISubObject
	{
		private int stoplist_id;
		private string stopword;
		private int language_id;

		internal FulltextStopWord(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.FulltextStopWord)
		{
		}

		/// <summary>
		/// Hides the base Name: reads return the word and language joined by an underscore, and
		/// writes go to the base Name, which is how PostProcessWords stores the composite.
		/// </summary>
		internal string Name
		{
			get => this.stopword + "_" + this.language_id.ToString();
			set => base.Name = value;
		}

		internal string Stopword
		{
			get => this.stopword;
			set => this.stopword = value;
		}

		internal int LanguageId
		{
			get => this.language_id;
			set => this.language_id = value;
		}

		internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
		{
			if (saveDataEnum == SaveDataEnum.fulltextStopWords)
			{
				// Row: stoplist id, word text, language id.
				values[0] = this.stoplist_id;
				values[1] = this.stopword;
				values[2] = this.language_id;
				return true;
			}

			return false;
		}

		#region ISubObject Members

		public int ParentId
		{
			get => this.stoplist_id;
			set => this.stoplist_id = value;
		}

		#endregion ISubObject Members

		/// <summary>
		/// Sets only the stoplist id, word and language on a new object built from the same store.
		/// </summary>
		internal FulltextStopWord Clone()
		{
			return new FulltextStopWord(this.DataObjectsStore)
			{
				stoplist_id = this.stoplist_id,
				stopword = this.stopword,
				language_id = this.language_id,
			};
		}
	}
}
