/*
 * Represents one loaded version of a package as a named element whose child collections and
 * properties live in the base Elements and Properties dictionaries. Connections, EventHandlers and
 * Executables look up fixed keys. AddProperty checks the optional ElementFilter, and
 * SetPropertyValue changes only entries that AddProperty has already stored, so a property must be
 * added before its value is set.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Version of the package
    /// </summary>
    public class PackageVersion : NamedElement
    {
        internal PackageVersion(SsisVersion version)
            : base(version)
        {
        }

        /// <summary>
        /// Connections collection
        /// </summary>
        public ElementCollection Connections
        {
            get
            {
                // Returns null rather than an empty collection when the key is missing, so callers
                // check before iterating; the two getters below work the same way.
                return Elements.ContainsKey("Connections") ?
                    Elements["Connections"]
                    : null;
            }
        }

        /// <summary>
        /// Collection of event handlers in the package
        /// </summary>
        public ElementCollection EventHandlers
        {
            get
            {
                return Elements.ContainsKey("EventHandlers") ?
                    Elements["EventHandlers"]
                    : null;
            }
        }

        /// <summary>
        /// Executables collection of the package
        /// </summary>
        public ElementCollection Executables
        {
            get
            {
                return Elements.ContainsKey("Executables") ?
                     Elements["Executables"]
                    : null;
            }
        }

        /// <summary>
        /// Project parameters for project based deployment model
        /// </summary>
        public Dictionary<string, object> ProjectParameters { get; set; }

        /// <summary>
        /// Element type
        /// </summary>
        /// <returns></returns>
        public override Element.ElementTypeCode GetElementType()
        {
            return ElementTypeCode.PackageVersion;
        }

        /// <summary>
        /// ToString method
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Doubled braces print as literal braces. For example, name P1 with 3 elements and 5
            // properties gives PackageVersion {Name='P1'; Elements count=3; Properties count=5}.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "PackageVersion {{Name='{0}'; Elements count={1}; Properties count={2}}}", Name, Elements.Count, Properties.Count);
        }

        internal void AddProperty(string propname, Property property, ElementFilter filter)
        {
            // The first property stored under a name wins; later calls with the same name are
            // ignored.
            if (!Properties.ContainsKey(propname))
            {
                // With no filter every property is kept. Otherwise the filter is asked about this
                // name for this version's package type, and only DoNotLoad drops it.
                if (filter == null || ObjectElementLoader.GetFilterValue(filter, SsisLibraryManager.GetInstance(Version).PackageType.Name, propname) != FilterValueType.DoNotLoad)
                {
                    Properties[propname] = property;
                }
            }
        }

        internal void SetPropertyValue(string propname, object propvalue)
        {
            // Unknown names are skipped silently instead of creating a property.
            if (Properties.ContainsKey(propname))
            {
                Properties[propname].Value = propvalue;
            }
        }
    }
}
