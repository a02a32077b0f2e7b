/*
 * Models a marker template element. String settings such as labels, offsets, size and tooltip are
 * read raw from the XML each time they are requested. The action info, marker and style children
 * sit behind Lazy fields, so each is built at most once, on first access. Each child receives this
 * object's Context and Host along with its own child element.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	public class MapMarkerTemplateType : XmlDefinitionBase
	{
		private readonly Lazy<ActionInfoType> m_actionInfo;
		private readonly Lazy<MapMarkerType> m_mapMarker;
		private readonly Lazy<StyleType> m_style;

		public MapMarkerTemplateType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// The order in which these three Lazy fields are created has no effect, because none
			// of the getters runs until its property is read.
			m_style = new Lazy<StyleType>(GetStyle); 
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
			m_mapMarker = new Lazy<MapMarkerType>(GetMapMarker);
		}

		public ActionInfoType ActionInfo => m_actionInfo.Value;
		
		public string DataElementLabel => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementLabel");

		public string DataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementName");

		public string DataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "DataElementOutput");
		
		public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

		public string Label => Definition.ElementValueRawSafe(DefinitionNamespace + "Label");

		public string LabelPlacement => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPlacement");

		public MapMarkerType MapMarker => m_mapMarker.Value;

		public string OffsetX => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");

		public string OffsetY => Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");

		public string Size => Definition.ElementValueRawSafe(DefinitionNamespace + "Size");

		public StyleType Style => m_style.Value;

		public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

		/// <summary>
		/// Builds the model from whatever ElementSafe returns for the ActionInfo child. No check is
		/// made here, so what happens when the element is absent depends on ElementSafe and the
		/// ActionInfoType constructor.
		/// </summary>
		private ActionInfoType GetActionInfo()
		{
			var actionInfoElement = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");

			return new ActionInfoType(Context, Host, actionInfoElement);
		}

		private MapMarkerType GetMapMarker()
		{
			var mapMarkerElement = Definition.ElementSafe(DefinitionNamespace + "MapMarker");

			return new MapMarkerType(Context, Host, mapMarkerElement);
		}

		private StyleType GetStyle()
		{
			var styleElement = Definition.ElementSafe(DefinitionNamespace + "Style");

			return new StyleType(Context, Host, styleElement);
		}
	}
}
