/*
 * Models a single map marker: MapMarkerStyle is read raw from the XML on each access, while the
 * MapMarkerImage child is wrapped once, on first access, into a model that shares this object's
 * Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	public class MapMarkerType : XmlDefinitionBase
	{
		private readonly Lazy<MapMarkerImageType> m_mapMarkerImage;

		public MapMarkerType(Context context, SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_mapMarkerImage = new Lazy<MapMarkerImageType>(GetMapMarkerImage);
		}

		/// <summary>
		/// Repeated reads return the same cached instance.
		/// </summary>
		public MapMarkerImageType MapMarkerImage => m_mapMarkerImage.Value;
		

		public string MapMarkerStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "MapMarkerStyle");

		private MapMarkerImageType GetMapMarkerImage()
		{
			var mapMarkerImageElement = Definition.ElementSafe(DefinitionNamespace + "MapMarkerImage");

			return new MapMarkerImageType(Context, Host, mapMarkerImageElement);
		}
	}
}
