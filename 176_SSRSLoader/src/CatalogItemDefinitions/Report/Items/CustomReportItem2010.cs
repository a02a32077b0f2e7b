/*
 * Wraps the custom report item element of a 2010-schema report definition and exposes two values
 * from it: the text of its Type child and a CustomDataType from the v2010 details. Only a Lazy is
 * set up at construction, so GetCustomData runs on the first read of CustomData. That result is
 * then reused for the life of this object. Type is read again from Definition on each access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class CustomReportItem2010 : Item2010Base, ICustomReportItem
    {
        #region Fields

        /// <summary>
        /// Holds the CustomData wrapper. GetCustomData fills it once on first access.
        /// </summary>
        private readonly Lazy<CustomDataType> m_customData;

        #endregion //Fields

        #region Constructors

        public CustomReportItem2010(Context context,
                                    ICatalogItem host,
                                    XElement definition,
                                    IItem parent)
            : base(context,
                   host,
                   definition,
                   parent)
        {
            // A Lazy built from only a factory is thread-safe, so concurrent first reads run
            // GetCustomData once; if it throws, the same exception is rethrown on every later read
            // of CustomData.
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
                // The name is combined with DefinitionNamespace so that the lookup matches the
                // namespaced element in the report XML. The value is re-read on each call.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Type");
            }
        }

        #endregion //Properties

        #region Methods

        private CustomDataType GetCustomData()
        {
            // The CustomData child is looked up in the definition's namespace, then wrapped with
            // the shared Context and Host in the v2010 CustomDataType.
            var e = Definition.ElementSafe(DefinitionNamespace +
                                           "CustomData");

            return new CustomDataType(Context,
                                      Host,
                                      e);
        }

        #endregion //Methods
    }
}
