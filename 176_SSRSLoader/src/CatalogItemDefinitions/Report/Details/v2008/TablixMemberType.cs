/*
 * Models one member of a 2008 tablix hierarchy. FixedData, HideIfNoRows, KeepTogether and
 * RepeatOnNewPage are parsed to booleans on each read, while the other scalar settings come back
 * as raw strings. The group, header, visibility and three collections are each built once, on
 * demand, through Lazy fields. Because TablixMembers produces further TablixMemberType objects,
 * the hierarchy is built one level at a time: a child level is constructed only when its parent's
 * TablixMembers property is first read.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class TablixMemberType : XmlDefinitionBase
    {

        #region Read-Only Fields

        /// <summary>
        /// The three collection fields hold whatever ElementModelsSafe returns for a container
        /// element name and its repeated child element name. The Lazy keeps that result for later
        /// reads.
        /// </summary>
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;

        private readonly Lazy<GroupType> m_group;

        private readonly Lazy<IEnumerable<SortExpressionType>> m_sortExpressions;

        private readonly Lazy<TablixHeaderType> m_tablixHeader;

        private readonly Lazy<IEnumerable<TablixMemberType>> m_tablixMembers;

        private readonly Lazy<VisibilityType> m_visibility;

        #endregion



        #region Public Properties

        public IEnumerable<CustomPropertyType> CustomProperties
        {
            get { return m_customProperties.Value; }
        }

        public string DataElementName
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName"); }
        }

        public string DataElementOutput
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput"); }
        }

        /// <summary>
        /// Boolean.Parse accepts true or false in any letter case, with surrounding white space, so
        /// an element containing True yields true. Other text makes it throw FormatException. false
        /// is passed to ElementValueSafe as the default argument.
        /// </summary>
        public Boolean FixedData
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "FixedData", Boolean.Parse, false); }
        }

        public GroupType Group
        {
            get { return m_group.Value; }
        }

        public Boolean HideIfNoRows
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "HideIfNoRows", Boolean.Parse, false); }
        }

        public Boolean KeepTogether
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", Boolean.Parse, false); }
        }

        /// <summary>
        /// Unlike the boolean flags around it, KeepWithGroup is not parsed; its text is returned as
        /// written.
        /// </summary>
        public string KeepWithGroup
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + "KeepWithGroup"); }
        }

        public Boolean RepeatOnNewPage
        {
            get { return Definition.ElementValueSafe(DefinitionNamespace + "RepeatOnNewPage", Boolean.Parse, false); }
        }

        public IEnumerable<SortExpressionType> SortExpressions
        {
            get { return m_sortExpressions.Value; }
        }

        public TablixHeaderType TablixHeader
        {
            get { return m_tablixHeader.Value; }
        }

        public IEnumerable<TablixMemberType> TablixMembers
        {
            get { return m_tablixMembers.Value; }
        }

        public VisibilityType Visibility
        {
            get { return m_visibility.Value; }
        }

        #endregion



        #region Construction

        public TablixMemberType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The factories are bound here because they are instance methods. None of them runs
            // until its property is read, so constructing a member never builds its children.
            m_group = new Lazy<GroupType>(GetGroup);
            m_tablixHeader = new Lazy<TablixHeaderType>(GetTablixHeader);
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
            m_sortExpressions = new Lazy<IEnumerable<SortExpressionType>>(GetSortExpressions);
            m_tablixMembers = new Lazy<IEnumerable<TablixMemberType>>(GetTablixMembers);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Passes CustomProperties as the container name and CustomProperty as the item name, and
        /// wraps each item element in a CustomPropertyType that shares this member's Context and
        /// Host.
        /// </summary>
        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "CustomProperties",
                                                DefinitionNamespace + "CustomProperty",
                                                x => new CustomPropertyType(Context, Host, x));
        }

        private GroupType GetGroup()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Group");
            return new GroupType(Context, Host, element);
        }

        private IEnumerable<SortExpressionType> GetSortExpressions()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "SortExpressions",
                                                DefinitionNamespace + "SortExpression",
                                                x => new SortExpressionType(Context, Host, x));
        }

        private TablixHeaderType GetTablixHeader()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "TablixHeader");
            return new TablixHeaderType(Context, Host, element);
        }

        /// <summary>
        /// This is where the hierarchy recurses. Each nested TablixMember element becomes a new
        /// TablixMemberType with the same Context and Host, and its own children stay unbuilt until
        /// they are asked for.
        /// </summary>
        private IEnumerable<TablixMemberType> GetTablixMembers()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "TablixMembers",
                                                DefinitionNamespace + "TablixMember",
                                                x => new TablixMemberType(Context, Host, x));
        }

        private VisibilityType GetVisibility()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Visibility");
            return new VisibilityType(Context, Host, element);
        }

        #endregion

    }
}
