/*
 * Models one tablix member element. Flags are read as booleans through bool.Parse, other scalars
 * as raw strings, and the group, header and visibility children are each wrapped once on first
 * access. Nested members are read back into TablixMemberType, so the hierarchy forms a tree. That
 * tree is built one level at a time, only as callers reach down through TablixMembers. The same
 * Context and Host flow down to every level.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class TablixMemberType : XmlDefinitionBase
    {
        /// <summary>
        /// Holds the sequence object returned by ElementModelsSafe. Lazy caches that object, so
        /// later reads of CustomProperties get the same IEnumerable instance.
        /// </summary>
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<GroupType> m_group;

        private readonly Lazy<TablixHeaderType> m_tablixHeader;
        /// <summary>
        /// This field is recursive: each nested member is itself a TablixMemberType with its own
        /// Lazy fields, so a deep hierarchy costs nothing until it is walked.
        /// </summary>
        private readonly Lazy<IEnumerable<TablixMemberType>> m_tablixMembers;
        private readonly Lazy<VisibilityType> m_visibility;

        public TablixMemberType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_group = new Lazy<GroupType>(GetGroup);
            m_tablixHeader = new Lazy<TablixHeaderType>(GetTablixHeader);
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
            m_tablixMembers = new Lazy<IEnumerable<TablixMemberType>>(GetTablixMembers);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");

        /// <summary>
        /// The text is parsed with bool.Parse, which accepts true or false in any letter case, so
        /// both "true" and "True" give true.
        /// </summary>
        public bool FixedData =>
            Definition.ElementValueSafe(DefinitionNamespace + "FixedData", bool.Parse, false);

        public GroupType Group => m_group.Value;

        public bool HideIfNoRows =>
            Definition.ElementValueSafe(DefinitionNamespace + "HideIfNoRows", bool.Parse, false);

        public bool KeepTogether =>
            Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse, false);

        public string KeepWithGroup => Definition.ElementValueRawSafe(DefinitionNamespace + "KeepWithGroup");

        public bool RepeatOnNewPage => Definition.ElementValueSafe(DefinitionNamespace + "RepeatOnNewPage",
            bool.Parse, false);

        public TablixHeaderType TablixHeader => m_tablixHeader.Value;

        public IEnumerable<TablixMemberType> TablixMembers => m_tablixMembers.Value;

        public VisibilityType Visibility => m_visibility.Value;

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // Reads the CustomProperty items under the CustomProperties container and turns each
            // one into a CustomPropertyType. The first name is the container and the second is the
            // item element.
            var setter = Definition.ElementModelsSafe(
                DefinitionNamespace + "CustomProperties", DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));

            return setter;
        }

        private GroupType GetGroup()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Group");

            return new GroupType(Context, Host, element);
        }

        private TablixHeaderType GetTablixHeader()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "TablixHeader");

            return new TablixHeaderType(Context, Host, element);
        }

        private IEnumerable<TablixMemberType> GetTablixMembers()
        {
            // Uses the same container-then-item lookup as custom properties, but the factory calls
            // this class's own constructor, which is where the recursion happens.
            var setter = Definition.ElementModelsSafe(
                DefinitionNamespace + "TablixMembers", DefinitionNamespace + "TablixMember",
                x => new TablixMemberType(Context, Host, x));

            return setter;
        }

        private VisibilityType GetVisibility()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Visibility");

            return new VisibilityType(Context, Host, element);
        }
    }
}
