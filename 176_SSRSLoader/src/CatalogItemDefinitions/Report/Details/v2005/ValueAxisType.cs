/*
 * Wraps a value axis element whose only content used here is a nested Axis, built as an AxisType
 * once on first access and then cached.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class ValueAxisType : XmlDefinitionBase
    {
        private readonly Lazy<AxisType> m_axis;

        public ValueAxisType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_axis = new Lazy<AxisType>(GetAxis);
        }

        public AxisType Axis => m_axis.Value;

        /// <summary>
        /// Uses nameof(Axis), so the child element must be named Axis and renaming the property
        /// changes the lookup.
        /// </summary>
        private AxisType GetAxis()
        {
            var axis = Definition.ElementSafe($"{DefinitionNamespace}{nameof(Axis)}");
            return new AxisType(Context, Host, axis);
        }
    }
}
