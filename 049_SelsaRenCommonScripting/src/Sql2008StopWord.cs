/*
 * Describes one full-text stop word as a sub-object whose key is rebuilt from its parent's key and
 * its index. Setting Index calls RebuildKey, so the key follows the index; the language id and the
 * word text never enter the key.
 */
using System;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class represents Sql2008StopWord 
    /// </summary>
    public class Sql2008StopWord : SqlSubObject
    {
        #region Constants

        /// <summary>
        /// CLASS_NAME.
        /// </summary>
        public const string CLASS_NAME = "StopWord";

        #endregion Constants
        #region Properties overrides

        public override string ObjectClassName
        {
            get 
            {
                return CLASS_NAME;
            }
        }

        #endregion Properties overrides

        #region Methods overrides

        /// <summary>
        /// With a parent, the key is the parent key plus the index in hexadecimal; without one, it
        /// is the index alone in decimal.
        /// </summary>
        public override void RebuildKey()
        {
            if (Parent != null)
            {
                // {1,16:X} right-aligns the uppercase hex index in a 16-character field padded
                // with spaces. Parent key P with index 26 gives "P." followed by 14 spaces and
                // "1A"; an unset index of -1 gives FFFFFFFF padded to 16.
                key = String.Format(CultureInfo.InvariantCulture, "{0}.{1,16:X}", Parent.Key, Index);
            }
            else
            {
                key = String.Format(CultureInfo.InvariantCulture, "{0}", Index);
            }
        }

        #endregion Methods overrides
        #region Fields
        private int language_id;
        private string stopword = string.Empty;
        /// <summary>
        /// -1 marks an index not yet assigned; the initializer does not rebuild the key, only the
        /// Index setter does.
        /// </summary>
        private int index = -1;
        #endregion Fields
        #region Construction

        /// <summary>
        /// Public class constructor
        /// </summary>
        public Sql2008StopWord()
        {}
        #endregion Construction
        #region Properties

        /// <summary>
        /// Represents language id of stop word
        /// </summary>
        [XmlSerializable]
        public int LanguageId
        {
            get
            {
                return language_id;
            }
            set
            {
                language_id = value;
            }
        }

        /// <summary>
        /// Represents stop word
        /// </summary>
        [XmlSerializable]
        public string StopWord
        {
            get
            {
                return stopword;
            }
            set
            {
                stopword = value;
            }
        }
        /// <summary>
        /// Represents index of stop word in collection
        /// </summary>
        [XmlSerializable]
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                // Runs after the assignment because RebuildKey reads Index; Parent must already be
                // set for the parent key to be included.
                RebuildKey();
            }
        }
        #endregion Properties
    }
}
