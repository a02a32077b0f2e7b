/*
 * Wraps one member element of a hierarchy. Child wrappers for Group, TablixHeader and Visibility,
 * plus sequences for nested members and custom properties, are built once on first access. Five
 * flags are parsed into bool through ElementValueSafe with bool.Parse, while the other scalar
 * values are returned as raw strings on each read. Nested members are themselves TablixMemberType,
 * so the structure is recursive. Because every level is behind a Lazy field, constructing a member
 * never walks its descendants. Context and Host are passed down to every child.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class TablixMemberType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<GroupType> m_group;
        private readonly Lazy<TablixHeaderType> m_tablixHeader;
        /// <summary>
        /// This field makes the type recursive: each nested member gets its own set of Lazy fields.
        /// Those fields are filled only when that member's properties are read.
        /// </summary>
        private readonly Lazy<IEnumerable<TablixMemberType>> m_tablixMembers;
        private readonly Lazy<VisibilityType> m_visibility;

        #endregion Members

        #region Constructor

        public TablixMemberType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_group = new Lazy<GroupType>(GetGroup);
            m_tablixHeader = new Lazy<TablixHeaderType>(GetTablixHeader);
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
            m_tablixMembers = new Lazy<IEnumerable<TablixMemberType>>(GetTablixMembers);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        #endregion Constructor

        #region Properties

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DataElementName));

        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DataElementOutput));

        /// <summary>
        /// bool.Parse accepts "True" or "False" in any letter case, ignoring surrounding
        /// whitespace, so an element text of "true" gives true. Other text makes bool.Parse throw a
        /// FormatException.
        /// </summary>
        public bool FixedData => Definition.ElementValueSafe(DefinitionNamespace + nameof(FixedData), bool.Parse);

        public GroupType Group => m_group.Value;

        public bool HideIfNoRows => Definition.ElementValueSafe(DefinitionNamespace + nameof(HideIfNoRows), bool.Parse);

        public bool KeepTogether => Definition.ElementValueSafe(DefinitionNamespace + nameof(KeepTogether), bool.Parse);

        /// <summary>
        /// Unlike the flags above, KeepWithGroup is returned as the raw string, with no parsing.
        /// </summary>
        public string KeepWithGroup => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(KeepWithGroup));

        public bool RepeatOnNewPage => Definition.ElementValueSafe(DefinitionNamespace + nameof(RepeatOnNewPage), bool.Parse);

        public TablixHeaderType TablixHeader => m_tablixHeader.Value;

        public IEnumerable<TablixMemberType> TablixMembers => m_tablixMembers.Value;

        public VisibilityType Visibility => m_visibility.Value;

        #endregion Properties

        #region Get Methods
        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // The wrapper element is CustomProperties and the repeated item is CustomProperty.
            // Each item becomes a CustomPropertyType that shares this Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties", DefinitionNamespace + "CustomProperty", x => new CustomPropertyType(Context, Host, x));
        }
        private GroupType GetGroup()
        {
            // Element returns null when the member has no Group child, and that null is passed to
            // the constructor.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(Group));
            return new GroupType(Context, Host, xmlElement);
        }
        private TablixHeaderType GetTablixHeader()
        {
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(TablixHeader));
            return new TablixHeaderType(Context, Host, xmlElement);
        }

        private IEnumerable<TablixMemberType> GetTablixMembers()
        {
            // This uses the same wrapper and item names as TablixHierarchyType.GetTablixMembers.
            // Nested members are therefore built the same way as top-level ones.
            return Definition.ElementModelsSafe(DefinitionNamespace + "TablixMembers", DefinitionNamespace + "TablixMember", x =>
             new TablixMemberType(Context, Host, x));
        }

        private VisibilityType GetVisibility()
        {
            // Element returns the first Visibility child, or null when there is none. Renaming the
            // property would change the name looked up, because it comes from nameof.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(Visibility));
            return new VisibilityType(Context, Host, xmlElement);
        }

        #endregion  Get Methods
    }
}
