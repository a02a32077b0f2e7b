/*
 * Wraps a category axis element whose only exposed content is a nested Axis child. The AxisType
 * wrapper is created on the first read of Axis through the lazy field and then reused, and it
 * shares this object's Context and Host.
 */
#region

using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class CategoryAxisType : XmlDefinitionBase
    {
        private readonly Lazy<AxisType> m_axis;
        public CategoryAxisType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_axis = new Lazy<AxisType>(GetAxis);
        }
        public AxisType Axis => m_axis.Value;

        private AxisType GetAxis()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Axis");

            return new AxisType(Context, Host, element);
        }
    }
}
