#pragma warning disable CS1591

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
	using System;
	using System.Xml.Linq;
	using SSRSLoader.CatalogItemDefinitions.Base;
	using SSRSLoader.Extensions;
	using SSRSLoader.Interfaces.CatalogItems.Base;
	
	/// <summary>
	/// Define the map color scale properties.
	/// </summary>
	public class MapColorScaleType
		: XmlDefinitionBase
	{
		#region Fields (5)

		/// <summary>
		/// Each nested element is wrapped once, on first access of its property. Simple values
		/// below are read from the XML on every call and are not cached.
		/// </summary>
		private readonly Lazy<ActionInfoType> m_actionInfo;

		private readonly Lazy<MapColorScaleTitleType> m_mapColorScaleTitle;

		private readonly Lazy<MapLocationType> m_mapLocation;

		private readonly Lazy<MapSizeType> m_mapSize;

		private readonly Lazy<StyleType> m_style;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MapColorScaleType" /> class.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="host"></param>
		/// <param name="definition"></param>
		public MapColorScaleType(Context context, ICatalogItem host, XElement definition) 
			: base(context, host, definition)
		{
			// Order does not matter here, since each factory runs independently on first read of
			// its own property.
			m_style = new Lazy<StyleType>(GetStyle);
			m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
			m_mapSize = new Lazy<MapSizeType>(GetMapSize);
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
			m_mapColorScaleTitle = new Lazy<MapColorScaleTitleType>(GetMapColorScaleTitle);
		}

		#endregion

		#region Properties (23)

		/// <summary>
		/// Gets the action to take when the map color scale is selected.
		/// </summary>
		public ActionInfoType ActionInfo => m_actionInfo.Value;

		/// <summary>
		/// Gets the map color scale position in respect to a viewport.
		/// </summary>
		public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "BottomMargin", null);

		/// <summary>
		/// Gets the map color scale border color.
		/// </summary>
		public string ColorBarBorderColor => Definition.ElementValueRawSafe(DefinitionNamespace + "ColorBarBorderColor", null);

		/// <summary>
		/// Gets whether a color scale gets docked outside of map viewport.
		/// </summary>
		public string DockOutsideViewport => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideViewport", null);

		/// <summary>
		/// Gets whether a color scale gets hidden.
		/// </summary>
		public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden", null);

		/// <summary>
		/// Gets whether color scale end point labels get hidden.
		/// </summary>
		public string HideEndLabels => Definition.ElementValueRawSafe(DefinitionNamespace + "HideEndLabels", null);

		/// <summary>
		/// Gets a color scale label behavior.
		/// </summary>
		public string LabelBehavior => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelBehavior", null);

		/// <summary>
		/// Gets the map color scale format and style.
		/// </summary>
		public string LabelFormat => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelFormat", null);

		/// <summary>
		/// Gets the map color scale interval.
		/// </summary>
		public string LabelInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelInterval", null);

		/// <summary>
		/// Gets the map color scale label placement.
		/// </summary>
		public string LabelPlacement => Definition.ElementValueRawSafe(DefinitionNamespace + "LabelPlacement", null);

		/// <summary>
		/// Gets the map color scale position in respect to a viewport.
		/// </summary>
		public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "LeftMargin", null);

		/// <summary>
		/// Define map color scale position.
		/// </summary>
		public MapLocationType MapLocation => m_mapLocation.Value;

		/// <summary>
		/// Gets the map color scale title properties.
		/// </summary>
		public MapColorScaleTitleType MapColorScaleTitle => m_mapColorScaleTitle.Value;

		/// <summary>
		/// Defines the width and height of the map color scale.
		/// </summary>
		public MapSizeType MapSize => m_mapSize.Value;

		/// <summary>
		/// Gets the map color scale no data text.
		/// </summary>
		public string NoDataText => Definition.ElementValueRawSafe(DefinitionNamespace + "NoDataText", null);

		/// <summary>
		/// Gets the map color scale position.
		/// </summary>
		public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + "Position", null);

		/// <summary>
		/// Gets the map color scale range gap color.
		/// </summary>
		public string RangeGapColor => Definition.ElementValueRawSafe(DefinitionNamespace + "RangeGapColor", null);

		/// <summary>
		/// Gets the map color scale position in respect to a viewport.
		/// </summary>
		public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "RightMargin", null);

		/// <summary>
		/// Gets the map color scale borders and background properties.
		/// </summary>
		public StyleType Style => m_style.Value;

		/// <summary>
		/// Gets the map color scale tick mark length.
		/// </summary>
		public string TickMarkLength => Definition.ElementValueRawSafe(DefinitionNamespace + "TickMarkLength", null);

		/// <summary>
		/// Gets the map color scale tool-tip.
		/// </summary>
		public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip", null);

		/// <summary>
		/// Gets the map color scale position in respect to a viewport.
		/// </summary>
		public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + "TopMargin", null);

		/// <summary>
		/// Gets the map color scale drawing order.
		/// </summary>
		public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex", null);

		#endregion

		#region Methods (5)

		/// <summary>
		/// ActionInfo is looked up as a direct child only. Element returns null if it is absent.
		/// </summary>
		private ActionInfoType GetActionInfo()
		{
			var xml = Definition.Element(DefinitionNamespace + "ActionInfo");
			return new ActionInfoType(Context, Host, xml);
		}

		/// <summary>
		/// The title is a direct MapColorScaleTitle child, wrapped with this scale's context and
		/// host.
		/// </summary>
		private MapColorScaleTitleType GetMapColorScaleTitle()
		{
			var xml = Definition.Element(DefinitionNamespace + "MapColorScaleTitle");
			return new MapColorScaleTitleType(Context, Host, xml);
		}

		/// <summary>
		/// The MapLocation child gives the color scale position. Null is passed on when it is
		/// missing.
		/// </summary>
		private MapLocationType GetMapLocation()
		{
			var xml = Definition.Element(DefinitionNamespace + "MapLocation");
			return new MapLocationType(Context, Host, xml);
		}

		/// <summary>
		/// The MapSize child gives the width and height of the scale. Element yields null when it
		/// is absent.
		/// </summary>
		private MapSizeType GetMapSize()
		{
			var xml = Definition.Element(DefinitionNamespace + "MapSize");
			return new MapSizeType(Context, Host, xml);
		}

		/// <summary>
		/// Style is read from the direct Style child in the definition's namespace.
		/// </summary>
		private StyleType GetStyle()
		{
			var xml = Definition.Element(DefinitionNamespace + "Style");
			return new StyleType(Context, Host, xml);
		}

		#endregion
	}
}

#pragma warning restore CS1591
