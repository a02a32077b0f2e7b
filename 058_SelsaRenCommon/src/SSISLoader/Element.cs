/*
 * A node in a loaded SSIS object tree: it carries the SsisVersion it was built for, a table of
 * child element collections, a property table, and a type code that subclasses report by
 * overriding GetElementType.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    public class Element
    {
        public enum ElementTypeCode
        {
            Element = 0,
            NamedElement = 1,
            PackageVersion = 2
        }

        /// <summary>
        /// Elements created through this constructor are comparable by default.
        /// </summary>
        public Element(SsisVersion version) : this(version, true)
        {
        }
        public string ElementTypeName { get; set; } = string.Empty;

        public bool Comparable { get; }

        public ElementCollectionHashTable Elements { get; }

        /// <summary>
        /// False when the property is absent; when present, its Value is unboxed as bool.
        /// </summary>
        public bool IsSystemVariable => Properties.ContainsKey("SystemVariable") && (bool) Properties["SystemVariable"].Value;
        
        public PropertyHashTable Properties { get; } = new PropertyHashTable();

        public SsisVersion Version { get; }

        public Element(SsisVersion version, bool comparable)
        {
            Version = version;
            Elements = new ElementCollectionHashTable();
            Comparable = comparable;
        }

        public virtual ElementTypeCode GetElementType()
        {
            return ElementTypeCode.Element;
        }
    }
}
