/*
 * Wraps an element loaded from an SSIS package and exposes its name, description, properties and
 * child elements for documentation. Children are built lazily from the element's named
 * collections, skipping "EventInfos". Each child gets a hierarchical key of parent key, collection
 * name and a 1-based position. SetElement replaces the wrapped element and clears the cached
 * children, so they are rebuilt from the new element on the next access.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.SsisLoader;

namespace SelsaRen.Common.Documenter.Internal.Ssis
{
    internal class SsisElement
    {
        private readonly string m_name;
        /// <summary>
        /// Collections listed here are left out when the Elements property builds the child list.
        /// </summary>
        private static readonly string[] s_exludedCollections = new[]
        {
            "EventInfos"
        };

        private List<SsisElement> m_elements;

        internal SsisElement(NamedElement element, string key, string collectionName)
        {
            Element = element;
            Key = key;
            CollectionName = collectionName;
            // A null element leaves the name null. SsisPackage relies on this by passing null and
            // supplying its own name.
            m_name = element?.Name;
        }

        internal SsisElement(Element element, string name, string key, string collectionName)
        {
            m_name = name;
            Element = element;
            Key = key;
            CollectionName = collectionName;
        }

        internal string CollectionName { get; }

        internal string Description
        {
            get
            {
                // Returns an empty string when the element has no Description property.
                if (Element.Properties.TryGetValue("Description", out Property descriptionProperty))
                {
                    return descriptionProperty.Value.ToString();
                }
                return string.Empty;
            }
        }

        internal Element Element { get; private set; }

        internal List<SsisElement> Elements
        {
            get
            {
                // Built once and cached until SetElement clears it.
                if (m_elements == null)
                {
                    m_elements = new List<SsisElement>();
                    foreach (KeyValuePair<string, ElementCollection> pair in Element.Elements)
                    {
                        if (System.Array.IndexOf(s_exludedCollections, pair.Key) < 0)
                        {
                            AddElementCollection(m_elements, pair.Value, pair.Key);
                        }
                    }
                }

                return m_elements;
            }
        }

        internal bool IsSystemVariable => Element.IsSystemVariable;

        public string Key { get; }

        internal virtual string Name
        {
            get
            {
                // Falls back to the element's own name when no name was stored, which happens when
                // the first constructor got a null element.
                if (m_name == null)
                {
                    if (Element is NamedElement namedElement)
                    {
                        return namedElement.Name;
                    }
                }
                return m_name;
            }
        }

        internal PropertyHashTable Properties => Element.Properties;

        protected void AddElementCollection(ICollection<SsisElement> list, IEnumerable<Element> collection,
            string collectionName)
        {
            // The counter only advances for items that are actually added. With Key "P" and
            // collection "Executables", the first added child is keyed "P.Executables.1" even if
            // an unnamed item came before it.
            int i = 1;
            foreach (Element item in collection)
            {
                if (item is NamedElement namedElement)
                {
                    CultureInfo culture = CultureInfo.InvariantCulture;
                    string key = string.Format(culture, "{0}.{1}.{2}", Key, collectionName, i++);
                    list.Add(new SsisElement(namedElement, key, collectionName));
                }
                else
                {
                    // Items that are neither named elements nor carry a Name property are skipped.
                    // Their name is taken only if the property value is a string.
                    item.Properties.TryGetValue("Name", out Property nameProperty);
                    if (nameProperty != null)
                    {
                        string key = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", Key, collectionName, i++);
                        list.Add(new SsisElement(item, nameProperty.Value as string, key, collectionName));
                    }
                }
            }
        }

        internal void SetElement(NamedElement newElement)
        {
            Element = newElement;
            m_elements = null;
        }
    }
}
