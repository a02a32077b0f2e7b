/*
 * Wraps the custom report item element of a 2008-schema report definition and exposes two values
 * from it: the text of its Type child and a CustomDataType built from its CustomData child. The
 * constructor only creates a Lazy, so GetCustomData does not run until CustomData is first read.
 * After that first read the same wrapper is returned for the life of this object. Type is not
 * cached and is looked up in Definition again on every read.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class CustomReportItem2008 : Item2008Base, ICustomReportItem
    {
        #region Fields

        /// <summary>
        /// Holds the CustomData wrapper. GetCustomData fills it once on first access.
        /// </summary>
        private readonly Lazy<CustomDataType> m_customData;

        #endregion //Fields

        #region Constructors

        public CustomReportItem2008(Context context,
                                    ICatalogItem host,
                                    XElement definition,
                                    IItem parent)
            : base(context,
                   host,
                   definition,
                   parent)
        {
            // A Lazy built from just a factory uses thread-safe ExecutionAndPublication mode, so
            // two threads reading CustomData at once still call GetCustomData only once; if that
            // call throws, the exception is cached and rethrown on every later read.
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
                // DefinitionNamespace plus "Type" forms a namespaced XName. Without the namespace,
                // the lookup would not match the element in the definition.
                return Definition.ElementValueRawSafe(DefinitionNamespace +
                                                      "Type");
            }
        }

        #endregion //Properties

        #region Methods

        private CustomDataType GetCustomData()
        {
            // The CustomData child is looked up in the definition's own namespace, then passed
            // with the shared Context and Host to the 2008 CustomDataType.
            var e = Definition.ElementSafe(DefinitionNamespace +
                                           "CustomData");

            return new CustomDataType(Context,
                                      Host,
                                      e);
        }

        #endregion //Methods
    }
}
