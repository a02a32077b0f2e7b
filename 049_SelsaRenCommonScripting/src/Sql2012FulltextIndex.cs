using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that encapsulates Fulltext Index in MsSql 2012 database
    /// </summary>
    public class Sql2012FulltextIndex : Sql2008FulltextIndex
    {
        private Sql2012SearchPropertyList searchPropertyList;
        private int searchPropertyListId = -1;
        [XmlSerializableAttribute()] 
        private string searchPropertyListName;

        /// <summary>
        /// Prevents constructing this instance outside assembly
        /// </summary>
        internal Sql2012FulltextIndex()
        {
        }

        /// <summary>
        /// SearchPropertyListId
        /// </summary>
        [XmlSerializableAttribute]
        public int SearchPropertyListId
        { 
            // An attached list's Id takes priority, and -1 means no id has been set.
            get { return SearchPropertyList != null ? SearchPropertyList.Id : searchPropertyListId; }
            internal set { searchPropertyListId = value; }
        }

        /// <summary>
        /// SearchPropertyList name
        /// </summary>
        public string SearchPropertyListName
        {
            // The getter never returns null. The list object's name wins over the stored name, and
            // the setter is ignored while a list is attached.
            get { return SearchPropertyList == null ? string.IsNullOrEmpty(searchPropertyListName) ? string.Empty : searchPropertyListName : SearchPropertyList.Name; }
            set 
            {
                if (SearchPropertyList == null) 
                    searchPropertyListName = value;
            }
        }

        /// <summary>
        /// Reference to the property list object
        /// </summary>
        public Sql2012SearchPropertyList SearchPropertyList
        {
            get { return searchPropertyList; }
            set { searchPropertyList = value; }
        }

        /// <summary>
        /// Must script WITH option
        /// </summary>
        /// <param name="script"></param>
        internal override void ScriptCreate_WithOption(StreamWriter script)
        {
            // The clause is appended after the base WITH options and begins with a comma, so it
            // relies on the base having already opened a WITH list.
            base.ScriptCreate_WithOption(script);
            //added option that use custom property list
            if ((int)formater.Options.ScriptCompatibility < 110 && (int)formater.Options.ScriptCompatibility > -120) return;
            if(!string.IsNullOrEmpty(SearchPropertyListName))
                script.Write(", SEARCH PROPERTY LIST {0}", formater.SquareQuoted(SearchPropertyListName));
        }

        /// <summary>
        /// Create new column
        /// </summary>
        protected internal override SqlFulltextIndexColumn CreateColumn()
        {
            return new Sql2012FulltextIndexColumn();
        }
    }
}
