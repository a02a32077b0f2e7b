/*
 * Extends the 2005 full-text index with a stoplist setting and with Sql2008 forms of the ON and
 * WITH clauses of its CREATE script. The stoplist is described either by an attached
 * Sql2008FullTextStopList object or by a stored id and name. Whenever the object is set, it takes
 * precedence over the stored values. Both scripting overrides fall back to the 2005 clauses when
 * the target level lies strictly between Sql2000 and Sql2008. Otherwise they write clauses that
 * can carry FILEGROUP and STOPLIST.
 */
using System;
using System.IO;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Microsoft Sql2008 Fulltext Index
	/// </summary>
	public class Sql2008FulltextIndex: Sql2005FulltextIndex
	{
		#region Fields

        /// <summary>
        /// When set, its Id and QualifiedName replace the stored stopListId and stopListName in the
        /// properties below.
        /// </summary>
        private Sql2008FullTextStopList stopList = null;
		[XmlSerializable]
        private string stopListName = null;

		/// <summary>
		/// The default of -1 makes StopListName report OFF, so a new index scripts STOPLIST OFF
		/// unless another id is set.
		/// </summary>
		protected int stopListId = -1;
		protected string stopListOption = string.Empty;

		#endregion

		#region Constructors
		internal Sql2008FulltextIndex()
		{}
		#endregion

		#region Properites
        [XmlSerializable]
		public int StopListId
		{
			get
			{
                // An attached StopList's Id always wins, so the stored value only matters while no
                // StopList is attached.
                if (StopList != null)
                {
					return StopList.Id;
				}
				return stopListId;
			}
			set 
            { 
                this.stopListId = value; 
            }
		}
        public string StopListName
        {
            get
            {
                // Ids -1 and 0 map to the keywords OFF and SYSTEM. Any other id names a user
                // stoplist, taken from the attached StopList if present, else from the stored name
                // in square brackets, else empty. An empty result makes ScriptCreate_WithOption
                // leave out STOPLIST.
                switch (StopListId)
                {
                    case -1: return "OFF";
                    case 0: return "SYSTEM";
                    default:
                        if (StopList == null)
                        {
                            if (stopListName == null)
                            {
                                return string.Empty;
                            }
                            else
                            {
                                return Formater.SquareQuoted(stopListName);
                            }
                        }
                        else
                        {
                            return StopList.QualifiedName;
                        }
                }
            }
            set 
            {
                // Writes are dropped while a StopList object is attached, because the getter then
                // reads the name from that object.
                if (StopList == null)
                {
                    stopListName = value;
                }
            }
        }
        [XmlSerializable]
		public string StopListOption
		{
			get 
            { 
                return this.stopListOption; 
            }
			set
			{
                this.stopListOption = value;
			}
		}
		public Sql2008FullTextStopList StopList
		{
			get 
            { 
                return stopList; 
            }
            set 
            { 
                this.stopList = value; 
            }
		}
		#endregion

		#region Scripting
        /// <summary>
        /// This method is used to script ON Catalog|FileGroup for Sql2008FullTextIndex
        /// </summary>
		internal override void ScriptCreate_CatalogFileGroupOption(StreamWriter script)
		{
            // As in ScriptCreate_WithOption, only levels strictly between Sql2000 and Sql2008 keep
            // the 2005 clause; Sql2000 and lower also take the Sql2008 path below.
            if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2008) && Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.Sql2000)
            {
                base.ScriptCreate_CatalogFileGroupOption(script);
                return;
            }

			// Records whether "(FILEGROUP" was opened, so the catalog can go inside the same
			// parentheses or the bracket can be closed. Example: filegroup FG with catalog Cat
			// gives ON (FILEGROUP FG, Cat); Cat alone gives ON Cat; FG alone gives ON (FILEGROUP
			// FG).
			bool hasFilegroup = false;
			// IgnoreOptions overrides IgnoreFileGroups, so filegroups are scripted whenever
			// options are ignored.
			if (!Formater.Options.IgnoreFileGroups || Formater.Options.IgnoreOptions)
            {
                if (!string.IsNullOrEmpty(FileGroupName))
				{
                    script.Write("{0}{1}ON (FILEGROUP {2}", Formater.Cr, Formater.Tab, FileGroupQualifiedName);
					hasFilegroup = true;
				}
            }
			if (!string.IsNullOrEmpty(FulltextCatalogName))
			{
				if (hasFilegroup)
				{
					script.Write(", {0})", FulltextCatalogQualifiedName);
				}
				else
				{
					script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, FulltextCatalogQualifiedName);
				}
			}
			else
			{
				if (hasFilegroup)
				{
					script.Write(")");
				}
			}
		}
        /// <summary>
        /// This method is used to script optional with feature for Sql2008FullTextIndex.
        /// </summary>
        internal override void ScriptCreate_WithOption(StreamWriter script)
        {
            // Levels above Sql2000 and below Sql2008 use the base WITH clause, which has no
            // STOPLIST.
            if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2008) && Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.Sql2000)
            {
                base.ScriptCreate_WithOption(script);
                return;
            }

			// STOPLIST joins the CHANGE_TRACKING clause when that clause is written, and otherwise
			// gets its own WITH; an empty StopListName writes nothing.
			if (!Formater.Options.IgnoreChangeTracking)
			{
				script.Write("{0}{1}WITH CHANGE_TRACKING {2}",
					Formater.Cr, Formater.Tab, ChangeTrackingStateText);
                if (!string.IsNullOrEmpty(StopListName))
				{
					script.Write(", STOPLIST {0}", StopListName);
				}
			}
            else if (!string.IsNullOrEmpty(StopListName))
			{
				script.Write("{0}{1}WITH STOPLIST {2}",
					Formater.Cr, Formater.Tab, StopListName);
            }
        }
		#endregion

		#region Subobject specific
		/// <summary>
		/// Factory used by the base class so that the columns of this index are
		/// Sql2008FulltextIndexColumn instances.
		/// </summary>
		protected internal override SqlFulltextIndexColumn CreateColumn()
		{
			return new Sql2008FulltextIndexColumn();
		}
		#endregion
	}
	/// <summary>
	/// Sql2008 Fulltext Index Column implement
	/// </summary>
	public class Sql2008FulltextIndexColumn : Sql2005FulltextIndexColumn
	{
		#region Constructor
		internal Sql2008FulltextIndexColumn()
		{
		}
		#endregion
	}
}
