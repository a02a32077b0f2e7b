/*
 * Adds property lookups to Element and groups elements into collections tagged with their key
 * names and SSIS version, which are kept in a dictionary sorted by key with the default string
 * comparer.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace SelsaRen.Common.SsisLoader
{
    public static class ElementExtensions
    {
        public static int GetIntPropertyValue(this Element element, string propertyKey)
        {
            // Indexes Properties directly, with no ContainsKey check as in GetStringPropertyValue,
            // and parses the value text, so int.Parse throws when it does not read as an integer.
            return int.Parse(element.Properties[propertyKey].Value.ToString());
        }

        public static string GetName(this Element element)
        {
            return element.GetStringPropertyValue("Name");
        }

        public static string GetStringPropertyValue(this Element element, string propertyKey)
        {
            // Returns null when the key is absent or its entry is null, instead of failing.
            Property property = element.Properties.ContainsKey(propertyKey) ? element.Properties[propertyKey] : null;

            return property != null ? property.Value.ToString() : null;
        }
    }

    public class ElementCollection : Collection<Element>
    {
        #region Constructors

        internal ElementCollection(string[] keyNames, SsisVersion version)
        {
            this.KeyNames = keyNames;
            this.Version = version;
        }
        #endregion


        #region Properties

        internal string[] KeyNames { get; }

        internal SsisVersion Version { get; }
        #endregion
    }

    [System.Serializable]
    public class ElementCollectionHashTable : SortedDictionary<string, ElementCollection>
    {
    }
}
