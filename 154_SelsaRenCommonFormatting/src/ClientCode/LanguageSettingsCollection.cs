/*
 * Keeps an ordered, serializable list of LanguageSettings and adds name-based lookup and a
 * built-in default set. Every IList member forwards to the Settings list, which is also exposed
 * directly, so changes through either reach the same list. AddOrUpdateLanguage relies on
 * FindLanguage to edit the first entry with a matching name in place. SetDefaultLanguages rebuilds
 * the list from resource values through AddOrUpdateLanguage.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Formatting.ClientCode
{
    [Serializable]
    public class LanguageSettingsCollection : IList<LanguageSettings>
    {
        /// <summary>
        /// Created once with the object and never replaced; only its contents change.
        /// </summary>
        public IList<LanguageSettings> Settings { get; } = new List<LanguageSettings>();

        public LanguageSettingsCollection()
        {
        }

        /// <summary>
        /// Stores a copy of each item made by the copy constructor, so later edits to the source
        /// entries don't reach this collection; a null element in items throws
        /// ArgumentNullException from that constructor.
        /// </summary>
        public LanguageSettingsCollection(IEnumerable<LanguageSettings> items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            foreach (LanguageSettings item in items)
            {
                Settings.Add(new LanguageSettings(item));
            }
        }

        /// <summary>
        /// Appends without checking names, so duplicates are possible; FindLanguage and
        /// AddOrUpdateLanguage then only see the first of them.
        /// </summary>
        public void Add(LanguageSettings item)
        {
            Settings.Add(item);
        }

        public void Clear()
        {
            Settings.Clear();
        }

        /// <summary>
        /// Contains, IndexOf and Remove compare by reference, since LanguageSettings does not
        /// override Equals: an equal-valued copy is not found.
        /// </summary>
        public bool Contains(LanguageSettings item)
        {
            return Settings.Contains(item);
        }

        public void CopyTo(LanguageSettings[] array, int arrayIndex)
        {
            Settings.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return Settings.Count; }
        }

        public bool IsReadOnly
        {
            get { return Settings.IsReadOnly; }
        }

        public bool Remove(LanguageSettings item)
        {
            return Settings.Remove(item);
        }

        /// <summary>
        /// Non-generic enumeration goes through the typed enumerator of Settings.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<LanguageSettings> GetEnumerator()
        {
            return Settings.GetEnumerator();
        }

        public int IndexOf(LanguageSettings item)
        {
            return Settings.IndexOf(item);
        }

        public void Insert(int index, LanguageSettings item)
        {
            Settings.Insert(index, item);
        }

        public LanguageSettings this[int index]
        {
            get { return Settings[index]; }
            set { Settings[index] = value; }
        }

        public void RemoveAt(int index)
        {
            Settings.RemoveAt(index);
        }

        /// <summary>
        /// Edits the found entry in place, so references to it held elsewhere see the new values;
        /// otherwise appends a new entry at the end.
        /// </summary>
        public void AddOrUpdateLanguage(string name,
                               string prefix,
                               string suffix,
                               string lineSeparator,
                               string escapeCharsForQuotes,
                               int lengthLimit,
                               bool isEnable)
        {
            LanguageSettings item = FindLanguage(name);

            if (item != null)
            {
                item.Prefix = prefix;
                item.Suffix = suffix;
                item.LineSeparator = lineSeparator;
                item.EscapeCharsForQuotes = escapeCharsForQuotes;
                item.LengthLimit = lengthLimit;
                item.IsEnable = isEnable;
            }
            else
            {
                Add(new LanguageSettings(name, prefix, suffix, lineSeparator, escapeCharsForQuotes, lengthLimit, isEnable));
            }
        }

        /// <summary>
        /// Linear search with string equality, which is ordinal and case-sensitive: "c#" does not
        /// find "C#". A null name matches the first entry whose Name is null, and null is returned
        /// when nothing matches.
        /// </summary>
        public LanguageSettings FindLanguage(string name)
        {
            LanguageSettings result = null;

            foreach (LanguageSettings item in this)
            {
                if (item.Name == name)
                {
                    result = item;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Clear runs first, so the eight distinct names below are always appended, never updated,
        /// in this order. Lengths are parsed with the invariant culture; a resource that isn't an
        /// integer makes Convert.ToInt32 throw after Clear, leaving only the entries added before
        /// it.
        /// </summary>
        public void SetDefaultLanguages()
        {
            Clear();

            AddOrUpdateLanguage("Java",
                                Properties.DefaultLanguages.JavaPrefix,
                                Properties.DefaultLanguages.JavaSuffix,
                                Properties.DefaultLanguages.JavaLineSeparator,
                                Properties.DefaultLanguages.JavaEscapeCharForQuotes,
                                Convert.ToInt32(Properties.DefaultLanguages.JavaLength, CultureInfo.InvariantCulture),
                                true);
            AddOrUpdateLanguage("VB .NET",
                                Properties.DefaultLanguages.VisualBasicPrefix,
                                Properties.DefaultLanguages.VisualBasicSuffix,
                                Properties.DefaultLanguages.VisualBasicLineSeparator,
                                Properties.DefaultLanguages.VisualBasicEscapeCharForQuotes,
                                Convert.ToInt32(Properties.DefaultLanguages.VisualBasicLength, CultureInfo.InvariantCulture),
                                true);
            AddOrUpdateLanguage("C#",
                                Properties.DefaultLanguages.CSharpPrefix,
                                Properties.DefaultLanguages.CSharpSuffix,
                                Properties.DefaultLanguages.CSharpLineSeparator,
                                Properties.DefaultLanguages.CSharpEscapeCharForQuotes,
                                Convert.ToInt32(Properties.DefaultLanguages.CSharpLength, CultureInfo.InvariantCulture),
                                true);
            AddOrUpdateLanguage("Perl",
                                Properties.DefaultLanguages.PerlPrefix,
                                Properties.DefaultLanguages.PerlSuffix,
                                Properties.DefaultLanguages.PerlLineSeparator,
                                Properties.DefaultLanguages.PerlEscapeCharForQuotes,
                                Convert.ToInt32(Properties.DefaultLanguages.PerlLength, CultureInfo.InvariantCulture),
                                true);
            AddOrUpdateLanguage("PHP",
                                Properties.DefaultLanguages.PhpPrefix,
                                Properties.DefaultLanguages.PhpSuffix,
                                Properties.DefaultLanguages.PhpLineSeparator,
                                Properties.DefaultLanguages.PhpEscapeCharForQuotes,
                                Convert.ToInt32(Properties.DefaultLanguages.PhpLength, CultureInfo.InvariantCulture),
                                true);
            AddOrUpdateLanguage("Delphi",
                                Properties.DefaultLanguages.DelphiPrefix,
                                Properties.DefaultLanguages.DelphiSuffix,
                                Properties.DefaultLanguages.DelphiLineSeparator,
                                Properties.DefaultLanguages.DelphiEscapeCharQuotes,
                                Convert.ToInt32(Properties.DefaultLanguages.DelphiLength, CultureInfo.InvariantCulture),
                                true);
            AddOrUpdateLanguage("Ruby",
                                Properties.DefaultLanguages.RubyPrefix,
                                Properties.DefaultLanguages.RubySuffix,
                                Properties.DefaultLanguages.RubyLineSeparator,
                                Properties.DefaultLanguages.RubyEscapeCharQuotes,
                                Convert.ToInt32(Properties.DefaultLanguages.RubyLength, CultureInfo.InvariantCulture),
                                true);

            // C++ takes its own prefix and quote escape but the C# suffix, line separator and
            // length.
            AddOrUpdateLanguage("C++",
                                Properties.DefaultLanguages.CPlusPlusPrefix,
                                Properties.DefaultLanguages.CSharpSuffix,
                                Properties.DefaultLanguages.CSharpLineSeparator,
                                Properties.DefaultLanguages.CPlusPlusEscapeCharForQuotes,
                                Convert.ToInt32(Properties.DefaultLanguages.CSharpLength, CultureInfo.InvariantCulture),
                                true);
        }

        /// <summary>
        /// Loads the defaults only when the list is empty and reports whether it did; a list with
        /// any entries, even unrelated ones, is left as is.
        /// </summary>
        public bool SetDefaultLanguagesIfEmpty()
        {
            bool result = false;

            if (Count <= 0)
            {
                SetDefaultLanguages();
                result = true;
            }

            return result;
        }
    }
}
