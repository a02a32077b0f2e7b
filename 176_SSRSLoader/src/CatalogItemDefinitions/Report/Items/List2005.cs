/*
 * Wraps the list element of a 2005-schema report definition. Plain values are read straight from
 * Definition whenever they are asked for: string children come back as raw text, and FillPage,
 * KeepTogether and the two page-break flags go through bool.Parse with false as the fallback. The
 * nested parts are built only on first access and then kept: Grouping, the Filters collection and
 * the Sorting collection. Each of these has a private Get method that turns child elements into
 * v2005 detail objects. All detail objects share this item's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class List2005 : Item2005Base, IList
    {
        #region Fields

        /// <summary>
        /// Filter models built once from the Filters/Filter children and reused on every later read
        /// of Filters.
        /// </summary>
        private readonly Lazy<IEnumerable<FilterType>> m_filters;
        /// <summary>
        /// Holds the single GroupingType. GetGrouping fills it once on first access.
        /// </summary>
        private readonly Lazy<GroupingType> m_grouping;
        /// <summary>
        /// Sort models built once from the Sorting/SortBy children and reused on every later read
        /// of Sorting.
        /// </summary>
        private readonly Lazy<IEnumerable<SortByType>> m_sorting;

        #endregion //Fields

        #region Constructors

        public List2005(Context context,
                        ICatalogItem host,
                        XElement definition,
                        IItem parent)
            : base(context,
                   host,
                   definition,
                   parent)
        {
            // Every Lazy is created after the base constructor has run, so Definition, Context and
            // Host are already set by the time any factory executes. Each factory runs only once,
            // even under concurrent first reads.
            m_grouping = new Lazy<GroupingType>(GetGrouping);
            m_filters = new Lazy<IEnumerable<FilterType>>(GetFilters);
            m_sorting = new Lazy<IEnumerable<SortByType>>(GetSorting);
        }

        #endregion //Constructors

        #region Properties

        public string DataInstanceElementOutput
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "DataInstanceElementOutput");
            }
        }

        public string DataInstanceName
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "DataInstanceName");
            }
        }

        public string DataSetName
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "DataSetName");
            }
        }

        public bool FillPage
        {
            get
            {
                // The third argument passes false as the fallback value. For example, a child
                // holding "True" gives true, because bool.Parse ignores case and surrounding
                // whitespace.
                return Definition.ElementValueSafe(DefinitionNamespace +
                                                   "FillPage",
                                                   bool.Parse,
                                                   false);
            }
        }

        public IEnumerable<FilterType> Filters
        {
            get
            {
                // The sequence is whatever GetFilters returned. It is not rebuilt on later reads.
                return m_filters.Value;
            }
        }

        public GroupingType Grouping
        {
            get
            {
                // The same GroupingType instance is returned on every read. If building it threw,
                // that exception is rethrown on each read.
                return m_grouping.Value;
            }
        }

        public bool KeepTogether
        {
            get
            {
                // Parsed with bool.Parse and defaulting to false, the same way as FillPage.
                return Definition.ElementValueSafe(DefinitionNamespace +
                                                   "KeepTogether",
                                                   bool.Parse,
                                                   false);
            }
        }

        public string LinkToChild
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "LinkToChild");
            }
        }

        public string NoRows
        {
            get
            {
                // Returned as raw text, just like the other string properties.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "NoRows");
            }
        }

        public bool PageBreakAtEnd
        {
            get
            {
                // Parsed with bool.Parse and a false fallback, like the other flags.
                return Definition.ElementValueSafe(DefinitionNamespace +
                                                   "PageBreakAtEnd",
                                                   bool.Parse,
                                                   false);
            }
        }

        public bool PageBreakAtStart
        {
            get
            {
                // Parsed with bool.Parse and a false fallback, like the other flags.
                return Definition.ElementValueSafe(DefinitionNamespace +
                                                   "PageBreakAtStart",
                                                   bool.Parse,
                                                   false);
            }
        }

        public IEnumerable<SortByType> Sorting
        {
            get
            {
                // Returns the cached sequence from GetSorting.
                return m_sorting.Value;
            }
        }

        #endregion //Properties

        #region Methods

        private IEnumerable<FilterType> GetFilters()
        {
            // Passes the container name "Filters", the item name "Filter" and a factory. The
            // factory wraps each element it is given in a FilterType sharing this item's Context
            // and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace +
                                                "Filters",
                                                DefinitionNamespace +
                                                "Filter",
                                                x =>
                                                new FilterType(Context,
                                                               Host,
                                                               x));
        }

        private GroupingType GetGrouping()
        {
            // XElement.Element returns null when there is no Grouping child, and that null is
            // passed as is to the GroupingType constructor.
            var e = Definition.Element(DefinitionNamespace +
                                       "Grouping");

            return new GroupingType(Context,
                                    Host,
                                    e);
        }

        private IEnumerable<SortByType> GetSorting()
        {
            // Passes "Sorting" as the container and "SortBy" as the item name. The factory wraps
            // each given element in a SortByType sharing this item's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace +
                                                "Sorting",
                                                DefinitionNamespace +
                                                "SortBy",
                                                x =>
                                                new SortByType(Context,
                                                               Host,
                                                               x));
        }

        #endregion //Methods
    }
}
