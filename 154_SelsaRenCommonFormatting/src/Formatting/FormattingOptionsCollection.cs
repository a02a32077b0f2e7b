using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Formatting
{
    /// <summary>
    /// Saved user named settings of formatting and scripting options
    /// </summary>
    [Serializable]
    public class FormattingOptionsCollection : IList<FormattingOptions>
    {
        #region Fields
        
        /// <summary>
        /// Saved user named settings
        /// </summary>
        public IList<FormattingOptions> Settings { get; } = new List<FormattingOptions>();

        #endregion
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FormattingOptionsCollection"/> class.
        /// </summary>
        public FormattingOptionsCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormattingOptionsCollection"/> class with list of formatting profiles.
        /// </summary>
        /// <param name="items">List of formatting profiles</param>
        public FormattingOptionsCollection(IEnumerable<FormattingOptions> items)
        {
            // A null source throws at once. Null entries inside it are still copied into Settings.
            if(items == null) throw new ArgumentNullException("items");
            foreach (FormattingOptions profile in items)
            {
                // The profile references are added as they are, so the collection and its source
                // share the same FormattingOptions objects.
                Settings.Add(profile);
            }
        }

        #endregion
        
        #region IList Members

        /// <summary>
        /// Adds new formatting profile.
        /// </summary>
        /// <param name="item">Formatting profile</param>
        public void Add(FormattingOptions item)
        {
            Settings.Add(item);
        }

        /// <summary>
        /// Clears saved formatting profiles.
        /// </summary>
        public void Clear()
        {
            Settings.Clear();
        }

        /// <summary>
        /// Gets if formatting profile is saved in this collection.
        /// </summary>
        /// <param name="item">Formatting profile</param>
        public bool Contains(FormattingOptions item)
        {
            return Settings.Contains(item);
        }

        /// <summary>
        /// Copies formatting profiles to array from current index.
        /// </summary>
        /// <param name="array">Array of FormattingOptions</param>
        /// <param name="arrayIndex">Array index from which copying is done</param>
        public void CopyTo(FormattingOptions[] array, int arrayIndex)
        {
            Settings.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets number of formatting profiles in collection.
        /// </summary>
        public int Count => Settings.Count;

        /// <summary>
        /// Gets if collection is read-only.
        /// </summary>
        public bool IsReadOnly => Settings.IsReadOnly;

        /// <summary>
        /// Remove formatting profile from collection.
        /// </summary>
        /// <param name="item">Formatting profile that need be removed</param>
        public bool Remove(FormattingOptions item)
        {
            return Settings.Remove(item);
        }

        #endregion

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>Enumerator of Formatting Profiles</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator forwards to the generic one, so both walk Settings in
            // insertion order.
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>Enumerator of Formatting Profiles</returns>
        public IEnumerator<FormattingOptions> GetEnumerator()
        {
            return Settings.GetEnumerator();
        }

        /// <summary>
        /// Determines the index of a specific item in the collection.
        /// </summary>
        /// <param name="item">The item to locate in the collection.</param>
        /// <returns>Index of the item in the collection</returns>
        public int IndexOf(FormattingOptions item)
        {
            return Settings.IndexOf(item);
        }

        /// <summary>
        /// Inserts a item to the collection at the specified index.
        /// </summary>
        /// <param name="index">The index at which the item should be inserted.</param>
        /// <param name="item">The item to insert into the list.</param>
        public void Insert(int index, FormattingOptions item)
        {
            Settings.Insert(index, item);
        }

        /// <summary>
        /// Gets or sets the <see cref="FormattingOptions"/> at the specified index.
        /// </summary>
        /// <value>The <see cref="FormattingOptions"/>.</value>
        /// <param name="index">Index of the <see cref="FormattingOptions"/> to get or set.</param>
        /// <returns>The <see cref="FormattingOptions"/>.</returns>
        public FormattingOptions this[int index]
        {
            get { return Settings[index]; }
            // Replaces the entry in place. An index outside 0..Count-1 throws from the underlying
            // List.
            set { Settings[index] = value; }
        } 

        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        /// <param name="index">Index of the item that need fo be removed.</param>
        public void RemoveAt(int index)
        {
            Settings.RemoveAt(index);
        }

        /// <summary>
        /// Add new profiles if not exists.
        /// </summary>
        public bool AddAdditionalProfilesIfNotExcists()
        {
            bool compactExcists = false;
            bool extendedExcists = false;
            bool msdnsqlBolExcists = false;
            bool defaultProfileExcists = false;
            bool newDefaultProfileExcists = false;

            FormattingOptions defaultProfile = null;
            // Every profile is read here without a null check, so a null entry throws, unlike in
            // RenameProfileIfExcists.
            foreach (FormattingOptions profile in this)
            {
                // Matching is by exact, case-sensitive name. The built-in profiles below must also
                // carry "SelsaRen" as author, so a user profile with the same name does not count
                // as the built-in one.
                if (string.Equals(profile.Name, "SelsaRen default"))
                {
                    defaultProfileExcists = true;
                    defaultProfile = profile;
                }
                if (string.Equals(profile.Name, "SelsaRen"))
                {
                    newDefaultProfileExcists = true;
                }
                if (string.Equals(profile.Name, "Compact") &&
                    string.Equals(profile.Author, "SelsaRen"))
                {
                    compactExcists = true;
                }
                if (string.Equals(profile.Name, "Extended") &&
                    string.Equals(profile.Author, "SelsaRen"))
                {
                    extendedExcists = true;
                }
                if (string.Equals(profile.Name, "MSDN SQL BOL") &&
                    string.Equals(profile.Author, "SelsaRen"))
                {
                    msdnsqlBolExcists = true;
                }
            }

            if (!compactExcists)
            {
                // A user profile already using the built-in name gets " Copy" appended first, so
                // GetProfileByName then finds the built-in. Only the first clash is renamed; e.g.
                // two user profiles named "Compact" leave one still named "Compact".
                RenameProfileIfExcists("Compact");
                // Each built-in is a fresh instance filled by CopySettings, so edits to the list
                // entry are kept apart from the FormattingProfiles source.
                FormattingOptions compact = new FormattingOptions();
                compact.CopySettings(FormattingProfiles.Compact);
                Add(compact);
            }

            if (!extendedExcists)
            {
                RenameProfileIfExcists("Extended");
                FormattingOptions extended = new FormattingOptions();
                extended.CopySettings(FormattingProfiles.Extended);
                Add(extended);
            }

            if (!msdnsqlBolExcists)
            {
                RenameProfileIfExcists("MSDN SQL BOL");
                FormattingOptions mssqlBol = new FormattingOptions();
                mssqlBol.CopySettings(FormattingProfiles.MsdnSqlBol);
                Add(mssqlBol);
            }

            // "SelsaRen default" is renamed to "SelsaRen" only when no "SelsaRen" profile is
            // present. If several profiles share the old name, only the last one met in the loop
            // is renamed.
            if (defaultProfileExcists && !newDefaultProfileExcists)
            {
                defaultProfile.Name = "SelsaRen";
            }

            // Returns true when the list was changed and may need saving: a built-in profile was
            // added, or "SelsaRen default" was renamed. The && binds tighter than the ||s, so the
            // rename term counts only as a whole.
            return !compactExcists || !extendedExcists || !msdnsqlBolExcists || defaultProfileExcists && !newDefaultProfileExcists;
        }

        /// <summary>
        /// Add default profile if not exists.
        /// </summary>
        public bool AddDefaultProfileIfNotExcists()
        {
            // A new profile is added only when the list is empty. The new profile is built with
            // default settings and no name is set here.
            if (Count <= 0)
            {
                FormattingOptions defaultProfile = new FormattingOptions();
                Add(defaultProfile);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get Formatting profile based on name.
        /// </summary>
        /// <param name="name">Name of profile.</param>
        public FormattingOptions GetProfileByName(string name)
        {
            // Returns the first exact, case-sensitive match. Returns null when none is found,
            // including when name is null and no profile name is null.
            foreach (FormattingOptions profile in this)
            {
                if (string.Equals(profile.Name, name))
                {
                    return profile;
                }
            }
            return null;
        }


        /// <summary>
        /// Gets the name of the profile for telemetry as it does not pass the name for the custom created or modified profiles, custom profiles are send as Custom.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// Profile name or Custom for telemetry
        /// </returns>
        public string GetProfileNameForTelemetry(string name)
        {
            // Only the fixed built-in names pass through. Every other name, including null and
            // "Default", becomes "Custom", so names typed by users are never reported.
            if ((name == "SelsaRen")||
                (name == "Compact") ||
                (name == "Extended") ||
                (name == "MSDN SQL BOL"))
            {
                return name;
            }
            return "Custom";

        }

        private bool RenameProfileIfExcists(string name)
        {
            foreach (FormattingOptions profile in this)
            {
                // Null entries are skipped here. Entries added through Add or Insert are not
                // checked for null.
                if (profile != null && string.Equals(name, profile.Name))
                {
                    // The " Copy" suffix is appended once with no check for a clash. If "Compact
                    // Copy" already exists, two profiles end up with that name.
                    profile.Name += " Copy";
                    return true;
                }
            }
            return false;
        }
    }
}
