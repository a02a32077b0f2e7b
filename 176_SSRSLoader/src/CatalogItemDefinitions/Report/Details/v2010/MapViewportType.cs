using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	/// <summary>
	/// Represents the type that contains information about a map element that contains a viewport for a <see cref="MapType"/>
	/// </summary>
	/// <seealso cref="CatalogItemDefinitions.Base.XmlDefinitionBase" />
	public class MapViewportType : CatalogItemDefinitions.Base.XmlDefinitionBase
	{
		/// <summary>
		/// Nine child objects, each deferred so that inspecting a single viewport setting does not
		/// build every nested map view, limit and grid-line wrapper.
		/// </summary>
		private readonly Lazy<MapCustomViewType> m_mapCustomView;
		private readonly Lazy<MapDataBoundViewType> m_mapDataBoundView;
		private readonly Lazy<MapElementViewType> m_mapElementView;
		private readonly Lazy<MapLimitsType> m_mapLimits;
		private readonly Lazy<MapLocationType> m_mapLocation;
		/// <summary>
		/// Meridians and parallels share MapGridLinesType and differ only in the element name their
		/// factory looks up.
		/// </summary>
		private readonly Lazy<MapGridLinesType> m_mapMeridians;
		private readonly Lazy<MapGridLinesType> m_mapParallels;
		private readonly Lazy<MapSizeType> m_mapSize;
		private readonly Lazy<StyleType> m_style;

		/// <summary>
		/// Initializes a new instance of the <see cref="MapViewportType"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="host">The host.</param>
		/// <param name="definition">The definition.</param>
		public MapViewportType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// The order of these assignments has no effect, since none of the factories runs until
			// its property is read.
			m_style = new Lazy<StyleType>(GetStyle);
			m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
			m_mapSize = new Lazy<MapSizeType>(GetMapSize);
			m_mapCustomView = new Lazy<MapCustomViewType>(GetMapCustomView);
			m_mapElementView = new Lazy<MapElementViewType>(GetMapElementView);
			m_mapDataBoundView = new Lazy<MapDataBoundViewType>(GetMapDataBoundView);
			m_mapLimits = new Lazy<MapLimitsType>(GetMapLimits);
			m_mapMeridians = new Lazy<MapGridLinesType>(GetMapMeridians);
			m_mapParallels = new Lazy<MapGridLinesType>(GetMapParallels);
		}

		/// <summary>
		/// Gets the bottom margin.
		/// </summary>
		public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.BottomMargin);

		/// <summary>
		/// Gets the content margin.
		/// </summary>
		public string ContentMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ContentMargin);

		/// <summary>
		/// Gets the grid under content.
		/// </summary>
		public string GridUnderContent => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.GridUnderContent);

		/// <summary>
		/// Gets the left margin.
		/// </summary>
		public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.LeftMargin);

		/// <summary>
		/// Gets the map coordinate system.
		/// </summary>
		public string MapCoordinateSystem => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.MapCoordinateSystem);

		/// <summary>
		/// Gets the map custom view.
		/// </summary>
		public MapCustomViewType MapCustomView => m_mapCustomView.Value;

		/// <summary>
		/// Gets the map data bound view.
		/// </summary>
		public MapDataBoundViewType MapDataBoundView => m_mapDataBoundView.Value;

		/// <summary>
		/// Gets the map element view.
		/// </summary>
		public MapElementViewType MapElementView => m_mapElementView.Value;

		/// <summary>
		/// Gets the map limits.
		/// </summary>
		public MapLimitsType MapLimits => m_mapLimits.Value;

		/// <summary>
		/// Gets the map location.
		/// </summary>
		public MapLocationType MapLocation => m_mapLocation.Value;

		/// <summary>
		/// Gets the map meridians.
		/// </summary>
		public MapGridLinesType MapMeridians => m_mapMeridians.Value;

		/// <summary>
		/// Gets the map parallels.
		/// </summary>
		public MapGridLinesType MapParallels => m_mapParallels.Value;

		/// <summary>
		/// Gets the map projection.
		/// </summary>
		public string MapProjection => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.MapProjection);

		/// <summary>
		/// Gets the size of the map.
		/// </summary>
		public MapSizeType MapSize => m_mapSize.Value;

		/// <summary>
		/// Gets the maximum zoom.
		/// </summary>
		public string MaximumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.MaximumZoom);

		/// <summary>
		/// Gets the minimum zoom.
		/// </summary>
		public string MinimumZoom => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.MinimumZoom);

		/// <summary>
		/// Gets the projection center x.
		/// </summary>
		public string ProjectionCenterX => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ProjectionCenterX);

		/// <summary>
		/// Gets the projection center y.
		/// </summary>
		public string ProjectionCenterY => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ProjectionCenterY);

		/// <summary>
		/// Gets the right margin.
		/// </summary>
		public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.RightMargin);

		/// <summary>
		/// Gets the simplification resolution.
		/// </summary>
		public string SimplificationResolution => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.SimplificationResolution);

		/// <summary>
		/// Gets the style.
		/// </summary>
		public StyleType Style => m_style.Value;

		/// <summary>
		/// Gets the top margin.
		/// </summary>
		public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.TopMargin);

		/// <summary>
		/// Gets the z index.
		/// </summary>
		public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ZIndex);

		/// <summary>
		/// The custom, element and data-bound views are each read from their own child element, and
		/// all three are built independently of one another.
		/// </summary>
		private MapCustomViewType GetMapCustomView()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.MapCustomView);
			return new MapCustomViewType(Context, Host, node);
		}

		private MapDataBoundViewType GetMapDataBoundView()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.MapDataBoundView);
			return new MapDataBoundViewType(Context, Host, node);
		}

		private MapElementViewType GetMapElementView()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.MapElementView);
			return new MapElementViewType(Context, Host, node);
		}

		/// <summary>
		/// Runs once per instance through m_mapLimits; the result is cached for the life of this
		/// viewport.
		/// </summary>
		private MapLimitsType GetMapLimits()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.MapLimits);
			return new MapLimitsType(Context, Host, node);
		}

		private MapLocationType GetMapLocation()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.MapLocation);
			return new MapLocationType(Context, Host, node);
		}

		/// <summary>
		/// The element name is written out as a literal here rather than taken from KnownNodeNames,
		/// so a rename there does not reach this lookup.
		/// </summary>
		private MapGridLinesType GetMapMeridians()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + "MapMeridians");
			return new MapGridLinesType(Context, Host, node);
		}

		/// <summary>
		/// Uses a literal element name like GetMapMeridians; both produce MapGridLinesType, so the
		/// caller tells them apart only by the property used.
		/// </summary>
		private MapGridLinesType GetMapParallels()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + "MapParallels");
			return new MapGridLinesType(Context, Host, node);
		}

		/// <summary>
		/// Runs once per instance through m_mapSize; it uses the same lookup as
		/// MapTitleType.GetMapSize.
		/// </summary>
		private MapSizeType GetMapSize()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.MapSize);
			return new MapSizeType(Context, Host, node);
		}

		/// <summary>
		/// Runs once per instance through m_style; every style read on this viewport goes through
		/// the one object built here.
		/// </summary>
		private StyleType GetStyle()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.Style);
			return new StyleType(Context, Host, node);
		}
	}
}
