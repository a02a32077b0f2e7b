using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Definitions.v2010;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
	/// <summary>
	/// Represents the type that contains information about a map element that contains the title for a <see cref="MapType"/>
	/// </summary>
	/// <seealso cref="CatalogItemDefinitions.Base.XmlDefinitionBase" />
	public class MapTitleType : CatalogItemDefinitions.Base.XmlDefinitionBase
	{
		/// <summary>
		/// Each child object is wrapped in Lazy so its element is looked up and its wrapper built
		/// only on first access, then reused for every later read of the property.
		/// </summary>
		private readonly Lazy<ActionInfoType> m_actionInfo;
		private readonly Lazy<MapLocationType> m_mapLocation;
		private readonly Lazy<MapSizeType> m_mapSize;
		private readonly Lazy<StyleType> m_style;

		/// <summary>
		/// Initializes a new instance of the <see cref="MapTitleType"/> class.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="host">The host.</param>
		/// <param name="definition">The definition.</param>
		public MapTitleType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// Construction only registers the factories; no XML is read here, so a missing child
			// element shows up only when its property is first read.
			m_style = new Lazy<StyleType>(GetStyle);
			m_mapLocation = new Lazy<MapLocationType>(GetMapLocation);
			m_mapSize = new Lazy<MapSizeType>(GetMapSize);
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
		}

		/// <summary>
		/// Gets the action information.
		/// </summary>
		public ActionInfoType ActionInfo => m_actionInfo.Value;

		/// <summary>
		/// Gets the angle.
		/// </summary>
		public string Angle => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Angle);

		/// <summary>
		/// Gets the bottom margin.
		/// </summary>
		public string BottomMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.BottomMargin);

		/// <summary>
		/// Gets the dock outside viewport.
		/// </summary>
		public string DockOutsideViewport => Definition.ElementValueRawSafe(DefinitionNamespace + "DockOutsideViewport");

		/// <summary>
		/// Gets the hidden.
		/// </summary>
		public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Hidden);

		/// <summary>
		/// Gets the left margin.
		/// </summary>
		public string LeftMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.LeftMargin);

		/// <summary>
		/// Gets the map location.
		/// </summary>
		public MapLocationType MapLocation => m_mapLocation.Value;

		/// <summary>
		/// Gets the size of the map.
		/// </summary>
		public MapSizeType MapSize => m_mapSize.Value;

		/// <summary>
		/// Gets the name.
		/// </summary>
		public string Name => Definition.Attribute(KnownAttributeNames.Name).Value;

		/// <summary>
		/// Gets the position.
		/// </summary>
		public string Position => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Position);

		/// <summary>
		/// Gets the right margin.
		/// </summary>
		public string RightMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.RightMargin);

		/// <summary>
		/// Gets the style.
		/// </summary>
		public StyleType Style => m_style.Value;

		/// <summary>
		/// Gets the text.
		/// </summary>
		public string Text => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.Text);

		/// <summary>
		/// Gets the text shadow offset.
		/// </summary>
		public string TextShadowOffset => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.TextShadowOffset);

		/// <summary>
		/// Gets the tool tip.
		/// </summary>
		public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ToolTip);

		/// <summary>
		/// Gets the top margin.
		/// </summary>
		public string TopMargin => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.TopMargin);

		/// <summary>
		/// Gets the z index.
		/// </summary>
		public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + KnownNodeNames.ZIndex);

		/// <summary>
		/// Builds the wrapper from whatever ElementSafe returns for ActionInfo; the wrapper is
		/// passed the same context and host as this title so its own lookups resolve against the
		/// same report.
		/// </summary>
		private ActionInfoType GetActionInfo()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.ActionInfo);
			return new ActionInfoType(Context, Host, node);
		}

		/// <summary>
		/// Runs once per instance through m_mapLocation, so repeated reads of MapLocation return
		/// the same object rather than a fresh wrapper.
		/// </summary>
		private MapLocationType GetMapLocation()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.MapLocation);
			return new MapLocationType(Context, Host, node);
		}

		/// <summary>
		/// Runs once per instance through m_mapSize; the size element is looked up in the
		/// definition namespace, so an element in another namespace is not found.
		/// </summary>
		private MapSizeType GetMapSize()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.MapSize);
			return new MapSizeType(Context, Host, node);
		}

		/// <summary>
		/// Runs once per instance through m_style; every style read on this title goes through the
		/// one object built here.
		/// </summary>
		private StyleType GetStyle()
		{
			var node = Definition.ElementSafe(DefinitionNamespace + KnownNodeNames.Style);
			return new StyleType(Context, Host, node);
		}
	}
}
