/*
 * Wraps a custom report item from a 2005 report definition. Its Type text is read from the XML on
 * each access, while its CustomData model is built once, on first read, through a Lazy field.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    using System;
    using System.Xml.Linq;
    using Details.v2005;
    using Extensions;
    using Interfaces.CatalogItems.Base;
    using Interfaces.CatalogItemDefinitions.Report.Items;
    using Items.Base;
    using IItem = Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

    public class CustomReportItem2005 : Item2005Base, ICustomReportItem
    {
        private readonly Lazy<CustomDataType> m_customData;

        public CustomReportItem2005(Context context, ICatalogItem host, XElement definition, IItem parent)
            : base(context, host, definition, parent)
        {
            m_customData = new Lazy<CustomDataType>(GetCustomData);
        }

        public CustomDataType CustomData => m_customData.Value;

        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        private CustomDataType GetCustomData()
        {
            // Element returns null when there is no CustomData child, and that null is passed on
            // to the CustomDataType constructor.
            var definition = Definition.Element(DefinitionNamespace + "CustomData");

            return new CustomDataType(Context, Host, definition);
        }
    }
}
