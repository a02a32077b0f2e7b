/*
 * Models a group within a 2005 table, bringing together its Grouping, Header, Footer, Visibility
 * and a list of sort entries. Every child sits behind its own Lazy field, so nothing is parsed
 * until the matching property is read, and each wrapper is then cached for later reads. Each
 * wrapper gets this object's Context and Host, so they all resolve against the same catalog item.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class TableGroupType : XmlDefinitionBase
    {
        private readonly Lazy<FooterType> m_footer;
        private readonly Lazy<GroupingType> m_grouping;
        private readonly Lazy<HeaderType> m_header;
        private readonly Lazy<IEnumerable<SortByType>> m_sorting;
        private readonly Lazy<VisibilityType> m_visibility;

        /// <summary>
        /// Only factories are stored here; the order of these assignments has no effect, because
        /// none of them runs until its property is read.
        /// </summary>
        public TableGroupType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_grouping = new Lazy<GroupingType>(GetGrouping);
            m_header = new Lazy<HeaderType>(GetHeader);
            m_footer = new Lazy<FooterType>(GetFooter);
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
            m_sorting = new Lazy<IEnumerable<SortByType>>(GetSorting);
        }

        public FooterType Footer => m_footer.Value;

        public GroupingType Grouping => m_grouping.Value;

        public HeaderType Header => m_header.Value;

        public IEnumerable<SortByType> Sorting => m_sorting.Value;

        public VisibilityType Visibility => m_visibility.Value;

        /// <summary>
        /// Each single-child getter wraps whatever ElementSafe returns for a nameof-derived name,
        /// so renaming Footer, Grouping, Header or Visibility changes the element looked up.
        /// </summary>
        private FooterType GetFooter()
        {
            var footer = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Footer)}");
            return new FooterType(Context, Host, footer);
        }
        private GroupingType GetGrouping()
        {
            var grouping = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Grouping)}");
            return new GroupingType(Context, Host, grouping);
        }
        private HeaderType GetHeader()
        {
            var header = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Header)}");
            return new HeaderType(Context, Host, header);
        }
        /// <summary>
        /// The sequence is produced once inside m_sorting and cached, so Sorting returns the same
        /// sequence object on every read.
        /// </summary>
        private IEnumerable<SortByType> GetSorting()
        {
            // The container name is built from nameof(Sorting); each child is a SortBy element.
            return Definition.ElementModelsSafe(DefinitionNamespace + nameof(Sorting), DefinitionNamespace + "SortBy",
                x => new SortByType(Context, Host, x));    
        }
        private VisibilityType GetVisibility()
        {
            var visibility = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Visibility)}");
            return new VisibilityType(Context, Host, visibility);
        }
    }
}
