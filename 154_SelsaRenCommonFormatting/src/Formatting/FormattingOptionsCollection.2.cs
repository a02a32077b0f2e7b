/*
 * Holds an ordered, serializable list of FormattingOptions profiles, looked up by exact name, and
 * can add missing ones. The IList members pass straight through to one private List, so every add,
 * remove and index change lands in the same storage that name lookups and the enumerator read.
 * AddDefaultProfileIfNotExcists seeds an empty collection, and AddAdditionalProfilesIfNotExcists
 * restores the three built-in profiles and renames the legacy default. Both report whether they
 * changed anything.
 */
#region Usings

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace SelsaRen.Common.Formatting.Formatting
{
    [Serializable]
    public class FormattingOptionsCollection : IList<FormattingOptions>
    {
        /// <summary>
        /// The one backing store; the constructor, each wrapper member and the Settings property
        /// all reach this same List.
        /// </summary>
        private readonly IList<FormattingOptions> m_settings = new List<FormattingOptions>();

        public FormattingOptionsCollection()
        {
        }

        /// <summary>
        /// Copies the items one by one in order, duplicates and nulls included. Later changes to
        /// the source sequence do not reach this collection.
        /// </summary>
        public FormattingOptionsCollection(IEnumerable<FormattingOptions> items)
        {
            if(items == null)
            {
                throw new ArgumentNullException("items");
            }

            foreach (FormattingOptions options in items)
            {
                m_settings.Add(options);
            }
        }

        /// <summary>
        /// Case-sensitive ordinal match that returns the first profile with the name, or null when
        /// none matches. A null name matches a profile whose Name is null.
        /// </summary>
        public FormattingOptions GetProfileByName(string name)
        {
            foreach (var setting in this)
            {
                if (string.Equals(setting.Name, name))
                    return setting;
            }
            return null;
        }

        /// <summary>
        /// Provides name of the profile for use in telemetry
        /// </summary>
        /// <param name="name">Name of the profile</param>
        /// <returns>Name of the profile for use in telemetry</returns>
        public string GetProfileNameForTelemetry(string name)
        {
            // Any name other than the four built-in names, null included, is reported as "Custom".
            // For example, "Compact Copy" gives "Custom".
            if (name != "SelsaRen" && 
                name != "Compact" &&
                name != "Extended" &&
                name != "MSDN SQL BOL")
            {
                return "Custom";
            }
            return name;
        }

        #region IList<FormattingOptions> members

        /// <summary>
        /// Exposes the backing list itself rather than a copy, so edits through it change this
        /// collection directly.
        /// </summary>
        public IList<FormattingOptions> Settings
        {
            get
            {
                return m_settings;
            }
        }

        public IEnumerator<FormattingOptions> GetEnumerator()
        {
            return m_settings.GetEnumerator();
        }


        public void Add(FormattingOptions item)
        {
            m_settings.Add(item);
        }

        public void Clear()
        {
            m_settings.Clear();
        }

        public bool Contains(FormattingOptions item)
        {
            return m_settings.Contains(item);
        }

        public void CopyTo(FormattingOptions[] array, int arrayIndex)
        {
            m_settings.CopyTo(array, arrayIndex);
        }

        public bool Remove(FormattingOptions item)
        {
            return m_settings.Remove(item);
        }

        public int Count
        {
            get { return m_settings.Count; }
        }

        public bool IsReadOnly
        {
            // Passes through the backing List's flag, which is false, so callers may add and
            // remove.
            get { return m_settings.IsReadOnly; }
        }

        public int IndexOf(FormattingOptions item)
        {
            return m_settings.IndexOf(item);
        }

        public void Insert(int index, FormattingOptions item)
        {
            m_settings.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            m_settings.RemoveAt(index);
        }

        public FormattingOptions this[int index]
        {
            get
            {
                return m_settings[index];
            }
            set
            {
                m_settings[index] = value;
            }
        }
        #endregion

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Adds default FormattingOptions if there are no profiles in the collection
        /// </summary>
        /// <returns>Flag if profile was added</returns>
        public bool AddDefaultProfileIfNotExcists()
        {
            // Count is never negative, so this is the empty case. A non-empty collection gets
            // nothing even if it lacks a default-named profile.
            if (Count <= 0)
            {
                // The added profile carries whatever the FormattingOptions default constructor
                // sets.
                FormattingOptions options = new FormattingOptions();
                Add(options);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Adds additional artificial profiles if they don't exists in the collection and support for legacy project files
        /// </summary>
        /// <returns>Flag if there was at least one profiles which was inculded</returns>
        public bool AddAdditionalProfilesIfNotExcists()
        {
            // One pass over the collection sets these flags. All Add calls happen after the loop,
            // because adding during the foreach would break the enumeration.
            var compactFound = false;
            var extendedFound = false;
            var msdnSqlBolFound = false;
            var newDefaultProfileFound = false;
            var selsaRenFound = false;
            FormattingOptions newDefaultProfile = null;
            foreach (var setting in this)
            {
                // Only an unsuffixed "SelsaRen default" matches; if several share the name, the
                // last one seen is the one renamed later.
                if (string.Equals(setting.Name, "SelsaRen default"))
                {
                    newDefaultProfileFound = true;
                    newDefaultProfile = setting;
                }

                if (string.Equals(setting.Name, "SelsaRen"))
                {
                    selsaRenFound = true;
                }

                // A "Compact" profile only counts as built-in when its author is also "SelsaRen";
                // a same-named profile by anyone else gets renamed and a fresh built-in added.
                if (string.Equals(setting.Name, "Compact") && string.Equals(
                    setting.Author, "SelsaRen"))
                {
                    compactFound = true;
                }

                if (string.Equals(setting.Name, "Extended") && string.Equals(setting.Author, "SelsaRen"))
                {
                    extendedFound = true;
                }

                if (string.Equals(setting.Name, "MSDN SQL BOL") && string.Equals(
                    setting.Author, "SelsaRen"))
                {
                    msdnSqlBolFound = true;
                }

            }
            // Reaching here with a "Compact" profile present means its author is not "SelsaRen".
            // That profile keeps its settings under "Compact Copy", and a fresh copy of the
            // built-in settings is appended.
            if (!compactFound)
            {
                // Renaming before the Add means the search sees only the profiles that already
                // existed. If two such profiles share the name, just the first is renamed.
                RenameProfileIfExcists("Compact");
                var compactProfile = new FormattingOptions();
                compactProfile.CopySettings(FormattingProfiles.Compact);
                Add(compactProfile);
            }


            if (!extendedFound)
            {
                RenameProfileIfExcists("Extended");
                var extendedProfile = new FormattingOptions();
                extendedProfile.CopySettings(FormattingProfiles.Extended);
                Add(extendedProfile);
            }

            // Same rename-then-append step as for Compact, here for the MSDN SQL BOL settings.
            if (!msdnSqlBolFound)
            {
                RenameProfileIfExcists("MSDN SQL BOL");
                var msdnSqlBolProfile = new FormattingOptions();
                msdnSqlBolProfile.CopySettings(FormattingProfiles.MsdnSqlBol);
                Add(msdnSqlBolProfile);
            }


            // "SelsaRen default" becomes "SelsaRen" only when no "SelsaRen" profile exists
            // alongside it.
            if (newDefaultProfileFound && !selsaRenFound)
            {
                if (newDefaultProfile != null)
                {
                    newDefaultProfile.Name = "SelsaRen";
                }
            }

            // True when any built-in was appended or the default was renamed. For example, with
            // all three built-ins present and a lone "SelsaRen default", the flags give false ||
            // false || false || (true && true), which is true.
            return !compactFound || !extendedFound || !msdnSqlBolFound || (newDefaultProfileFound && !selsaRenFound);
        }

        /// <summary>
        /// Appends " Copy" to the first profile whose Name equals name exactly and returns true, or
        /// returns false when none matches. Null entries are skipped.
        /// </summary>
        private bool RenameProfileIfExcists(string name)
        {
            foreach (var setting in this)
            {
                if (setting != null && string.Equals(name, setting.Name))
                {
                    setting.Name = setting.Name + " Copy";
                    // Returning here stops the scan after the first match, so later profiles with
                    // the same name keep it.
                    return true;
                }
            }
            return false;
        }
    }
}
