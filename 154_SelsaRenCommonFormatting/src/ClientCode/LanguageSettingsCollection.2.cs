/*
 * Keeps an ordered, list-backed set of per-language copy settings. On top of the IList members,
 * which all forward to the inner list, it adds name-based lookup, upsert and a built-in default
 * set. SetDefaultLanguages clears the list and upserts eight languages whose values come from the
 * DefaultLanguages resources, and SetDefaultLanguagesIfEmpty does so only when nothing is loaded.
 * AddOrUpdateLanguage goes through FindLanguage, so the first item with a matching name is the one
 * updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Shared.Utils;

namespace SelsaRen.Common.Formatting.ClientCode
{
    [Serializable]
    public class LanguageSettingsCollection : IList<LanguageSettings>
    {
        /// <summary>
        /// The only state; every IList member and the Settings property act on this same list.
        /// </summary>
        private readonly IList<LanguageSettings> settings = new List<LanguageSettings>();

        public LanguageSettingsCollection()
        {
        }

        /// <summary>
        /// Each incoming item is cloned with the LanguageSettings copy constructor, so editing this
        /// collection's entries leaves the source items untouched; a null entry makes that
        /// constructor throw ArgumentNullException.
        /// </summary>
        public LanguageSettingsCollection(IEnumerable<LanguageSettings> items)
        {
            if (items == null)
                throw new ArgumentNullException("items");

            foreach (LanguageSettings item in items)
            {
                settings.Add(new LanguageSettings(item));
            }
        }

        public void SetDefaultLanguages()
        {
            // Clearing first means every AddOrUpdateLanguage below appends a new entry, giving
            // exactly eight items in this order whatever the list held before.
            Clear();
            // Length limits are resource strings parsed with the invariant culture; a non-numeric
            // value makes Convert.ToInt32 throw FormatException, leaving only the languages added
            // before it.
            AddOrUpdateLanguage("Java", DefaultLanguages.JavaPrefix,
                DefaultLanguages.JavaSuffix, DefaultLanguages.JavaLineSeparator, DefaultLanguages.JavaEscapeCharForQuotes,
                Convert.ToInt32(DefaultLanguages.JavaLength, CultureInfo.InvariantCulture), true);

            AddOrUpdateLanguage("VB .NET", DefaultLanguages.VisualBasicPrefix,
                DefaultLanguages.VisualBasicSuffix, DefaultLanguages.VisualBasicLineSeparator, DefaultLanguages.VisualBasicEscapeCharForQuotes,
                Convert.ToInt32(DefaultLanguages.VisualBasicLength, CultureInfo.InvariantCulture), true);

            AddOrUpdateLanguage("C#", DefaultLanguages.CSharpPrefix,
                DefaultLanguages.CSharpSuffix, DefaultLanguages.CSharpLineSeparator, DefaultLanguages.CSharpEscapeCharForQuotes,
                Convert.ToInt32(DefaultLanguages.CSharpLength, CultureInfo.InvariantCulture), true);

            AddOrUpdateLanguage("Perl", DefaultLanguages.PerlPrefix,
                DefaultLanguages.PerlSuffix, DefaultLanguages.PerlLineSeparator, DefaultLanguages.PerlEscapeCharForQuotes,
                Convert.ToInt32(DefaultLanguages.PerlLength, CultureInfo.InvariantCulture), true);

            AddOrUpdateLanguage("PHP", DefaultLanguages.PhpPrefix,
                DefaultLanguages.PhpSuffix, DefaultLanguages.PhpLineSeparator, DefaultLanguages.PhpEscapeCharForQuotes,
                Convert.ToInt32(DefaultLanguages.PhpLength, CultureInfo.InvariantCulture), true);

            AddOrUpdateLanguage("Delphi", DefaultLanguages.DelphiPrefix,
                DefaultLanguages.DelphiSuffix, DefaultLanguages.DelphiLineSeparator, DefaultLanguages.DelphiEscapeCharQuotes,
                Convert.ToInt32(DefaultLanguages.DelphiLength, CultureInfo.InvariantCulture), true);

            AddOrUpdateLanguage("Ruby", DefaultLanguages.RubyPrefix,
                DefaultLanguages.RubySuffix, DefaultLanguages.RubyLineSeparator, DefaultLanguages.RubyEscapeCharQuotes,
                Convert.ToInt32(DefaultLanguages.RubyLength, CultureInfo.InvariantCulture), true);

            // The C++ entry uses its own prefix and escape text but takes suffix, line separator
            // and length limit from the C# resources.
            AddOrUpdateLanguage("C++", DefaultLanguages.CPlusPlusPrefix,
                DefaultLanguages.CSharpSuffix, DefaultLanguages.CSharpLineSeparator, DefaultLanguages.CPlusPlusEscapeCharForQuotes,
                Convert.ToInt32(DefaultLanguages.CSharpLength, CultureInfo.InvariantCulture), true);
        }

        public bool SetDefaultLanguagesIfEmpty()
        {
            // Returns true only when defaults were loaded, so the caller knows the settings
            // changed.
            if (Count <= 0)
            {
                SetDefaultLanguages();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Updating mutates the existing object in place and keeps its Name, so references held
        /// elsewhere see the new values; a new item is appended at the end.
        /// </summary>
        public void AddOrUpdateLanguage(string name, string prefix, string suffix, string lineSeparator, string escapeCharsForQuotes, int lengthLimit, bool isEnable)
        {
            LanguageSettings item = FindLanguage(name);
            if (item == null)
            {
                Add(new LanguageSettings(name, prefix, suffix, lineSeparator, escapeCharsForQuotes, lengthLimit, isEnable));
            }
            else
            {
                item.Prefix = prefix;
                item.Suffix = suffix;
                item.LineSeparator = lineSeparator;
                item.EscapeCharsForQuotes = escapeCharsForQuotes;
                item.LengthLimit = lengthLimit;
                item.IsEnable = isEnable;
            }
        }

        /// <summary>
        /// Linear search with ordinal, case-sensitive == on Name, so "c#" does not find "C#"; a
        /// null name matches an entry whose Name is null. Returns null when nothing matches.
        /// </summary>
        public LanguageSettings FindLanguage(string name)
        {
            foreach (LanguageSettings item in this)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }

            return null;
        }

        #region ICollection<Language> Members

		/// <summary>
		/// Returns the backing list itself, not a copy, so changes made through it show up in this
		/// collection.
		/// </summary>
		public IList<LanguageSettings> Settings
        {
            get
            {
                return settings;
            }
        }

        #endregion

        #region IEnumerable<Language> Members

		public IEnumerator<LanguageSettings> GetEnumerator()
        {
            return settings.GetEnumerator();
        }

        #endregion

        #region ICollection<Language> Members

		/// <summary>
		/// No duplicate-name check here; if two entries share a name, FindLanguage and
		/// AddOrUpdateLanguage only ever reach the earlier one.
		/// </summary>
		public void Add(LanguageSettings item)
        {
            settings.Add(item);
        }

        public void Clear()
        {
            settings.Clear();
        }

		/// <summary>
		/// Contains, IndexOf and Remove rely on default equality, and LanguageSettings defines no
		/// Equals override, so they match by reference rather than by equal settings.
		/// </summary>
		public bool Contains(LanguageSettings item)
        {
            return settings.Contains(item);
        }

		public void CopyTo(LanguageSettings[] array, int arrayIndex)
        {
            settings.CopyTo(array, arrayIndex);
        }

		public bool Remove(LanguageSettings item)
        {
            return settings.Remove(item);
        }

		public int Count
        {
            get { return settings.Count; }
        }

		public bool IsReadOnly
        {
            get { return settings.IsReadOnly; }
        }

        #endregion

        #region IList<Language> Members
		public int IndexOf(LanguageSettings item)
        {
            return settings.IndexOf(item);
        }
		public void Insert(int index, LanguageSettings item)
        {
            settings.Insert(index, item);
        }
		public void RemoveAt(int index)
        {
            settings.RemoveAt(index);
        }
		public LanguageSettings this[int index]
        {
            get
            {
                return settings[index];
            }
            set
            {
                settings[index] = value;
            }
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
