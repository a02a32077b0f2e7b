/*
 * Models one map point. Its VectorData and UseCustomPointTemplate strings are read raw from the
 * XML on each access, while its marker template and field list are built once, lazily, sharing
 * this point's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	public class MapPointType : XmlDefinitionBase
	{
		private readonly Lazy<IEnumerable<MapFieldType>> m_mapFields;
		private readonly Lazy<MapMarkerTemplateType> m_mapMarkerTemplate;

		public MapPointType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_mapMarkerTemplate = new Lazy<MapMarkerTemplateType>(GetMapMarkerTemplate);
			m_mapFields = new Lazy<IEnumerable<MapFieldType>>(GetMapFields);
		}

		public IEnumerable<MapFieldType> MapFields => m_mapFields.Value;

		public MapMarkerTemplateType MapMarkerTemplate => m_mapMarkerTemplate.Value;

		/// <summary>
		/// The value comes back as text, not a bool, so callers must interpret it themselves.
		/// </summary>
		public string UseCustomPointTemplate => Definition.ElementValueRawSafe(DefinitionNamespace + "UseCustomPointTemplate");

		public string VectorData => Definition.ElementValueRawSafe(DefinitionNamespace + "VectorData");

		/// <summary>
		/// The returned enumerable is cached by the Lazy field, so repeated reads of MapFields
		/// yield the same instance.
		/// </summary>
		private IEnumerable<MapFieldType> GetMapFields()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "MapFields",
				DefinitionNamespace + "MapField",
				x => new MapFieldType(Context, Host, x));
		}

		private MapMarkerTemplateType GetMapMarkerTemplate()
		{
			var mapMarkerTemplateElement = Definition.ElementSafe(DefinitionNamespace + "MapMarkerTemplate");

			return new MapMarkerTemplateType(Context, Host, mapMarkerTemplateElement);
		}
	}
}
