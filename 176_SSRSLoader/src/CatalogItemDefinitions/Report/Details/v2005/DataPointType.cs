/*
 * Models one chart data point, combining two text settings read from the XML on every access with
 * five nested parts: an action, a data label, a list of data values, a marker and a style. Each
 * nested part sits behind its own Lazy field and is built by a private Get method when first read,
 * then cached for the life of this object. Every wrapper created here receives this point's
 * Context and Host.
 */
#region

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
    public class DataPointType : XmlDefinitionBase
    {
        private readonly Lazy<ActionType> m_action;
        private readonly Lazy<DataLabelType> m_dataLabel;
        private readonly Lazy<IEnumerable<DataValueType>> m_dataValues;
        private readonly Lazy<MarkerType> m_marker;
        private readonly Lazy<StyleType> m_style;
        /// <summary>
        /// The factory order has no effect, because each part is resolved on its own and only when
        /// its property is first read.
        /// </summary>
        public DataPointType(Context context, ICatalogItem host, XElement definition) : base(context, host,
            definition)
        {
            m_dataLabel = new Lazy<DataLabelType>(GetDataLabel);
            m_action = new Lazy<ActionType>(GetAction);
            m_style = new Lazy<StyleType>(GetStyle);
            m_marker = new Lazy<MarkerType>(GetMarker);
            m_dataValues = new Lazy<IEnumerable<DataValueType>>(GetDataValues);
        }
        public ActionType Action => m_action.Value;
        /// <summary>
        /// DataElementName and DataElementOutput are returned as unparsed strings.
        /// </summary>
        public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");
        public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");
        public DataLabelType DataLabel => m_dataLabel.Value;
        public IEnumerable<DataValueType> DataValues => m_dataValues.Value;
        public MarkerType Marker => m_marker.Value;
        public StyleType Style => m_style.Value;


        private ActionType GetAction()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Action");

            return new ActionType(Context, Host, element);
        }

        private DataLabelType GetDataLabel()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "DataLabel");

            return new DataLabelType(Context, Host, element);
        }

        private IEnumerable<DataValueType> GetDataValues()
        {
            // DataCellType passes only the DataValue name to ElementsSafe, whereas this call
            // passes a DataValues container name as well as the DataValue item name.
            return Definition.ElementModelsSafe(DefinitionNamespace + "DataValues", DefinitionNamespace + "DataValue",
                x => new DataValueType(Context, Host, x));
        }

        private MarkerType GetMarker()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Marker");

            return new MarkerType(Context, Host, element);
        }

        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, element);
        }
    }
}
