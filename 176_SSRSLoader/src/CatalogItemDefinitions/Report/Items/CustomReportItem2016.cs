/*
 * Wraps the custom report item element of a 2016-schema report definition and exposes two values
 * from it: the raw text of its Type child and a v2016 CustomDataType for its CustomData child.
 * CustomData is built lazily by GetCustomData on first access and cached afterwards. Type is read
 * from Definition on every access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class CustomReportItem2016 : Item2016Base, ICustomReportItem
    {
        #region Fields

        /// <summary>
        /// Holds the CustomData wrapper. GetCustomData fills it once on first access.
        /// </summary>
        private readonly Lazy<CustomDataType> m_customData;

        #endregion //Fields

        #region Constructors

        public CustomReportItem2016(Context context,
                                    ICatalogItem host,
                                    XElement definition,
                                    IItem parent)
            : base(context,
                   host,
                   definition,
                   parent)
        {
            // A Lazy built from only a factory runs GetCustomData once even under concurrent first
            // reads; an exception from that call is cached and rethrown on later reads.
            m_customData = new Lazy<CustomDataType>(GetCustomData);
        }

        #endregion //Constructors

        #region Properties

        public CustomDataType CustomData
        {
            get
            {
                return m_customData.Value;
            }
        }

        public string Type
        {
            get
            {
                // The lookup uses DefinitionNamespace plus "Type" so it matches the namespaced
                // child. The text is not cached.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Type");
            }
        }

        #endregion //Properties

        #region Methods

        private CustomDataType GetCustomData()
        {
            // XElement.Element returns null when no CustomData child exists, and that null is
            // passed as is to the CustomDataType constructor.
            var e = Definition.Element(DefinitionNamespace +
                                       "CustomData");

            return new CustomDataType(Context,
                                      Host,
                                      e);
        }

        #endregion //Methods
    }
}
