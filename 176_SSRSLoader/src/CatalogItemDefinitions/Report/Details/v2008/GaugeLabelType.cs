/*
 * Wraps the XElement of a gauge label and exposes it as read-only properties. Scalar settings are
 * string reads of child elements in DefinitionNamespace, repeated on each access. ActionInfo and
 * Style are nested wrappers created on first use by GetActionInfo and GetStyle. They are cached in
 * Lazy fields and receive this object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
	/// <summary>
	/// Definition of type GaugeLabelType.
	/// </summary>
	public class GaugeLabelType
		: XmlDefinitionBase
	{
		#region [Constants]

		#endregion [Constants]

		#region [Fields]

		/// <summary>
		/// Each Lazy field caches one nested wrapper. In the default Lazy mode the wrapper is built
		/// at most once across threads, and if the factory throws, the same exception is rethrown
		/// on every later read.
		/// </summary>
		private readonly Lazy<ActionInfoType> m_actionInfo;
		private readonly Lazy<StyleType> m_style;

		#endregion [Fields]

		#region [Construction]

		public GaugeLabelType(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			// Only the factories are registered here. No child element is looked up until the
			// matching property is first read, so constructing a label is cheap.
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
			m_style = new Lazy<StyleType>(GetStyle);
		}

		#endregion [Construction]

		#region [Properties]

		public ActionInfoType ActionInfo{ get { return m_actionInfo.Value; } }

		public string Angle
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Angle");
			}
		}

		public string Height
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Height");
			}
		}

		public string Hidden
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Hidden");
			}
		}

		public string Left
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Left");
			}
		}

		public string Name
		{
			get
			{
				// Requires a Name attribute. When it is missing, Attribute returns null and
				// reading Value throws NullReferenceException.
				return Definition.Attribute("Name").Value;
			}
		}

		public string ParentItem
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "ParentItem");
			}
		}

		public string ResizeMode
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "ResizeMode");
			}
		}

		public StyleType Style{ get { return m_style.Value; } }

		public string Text
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Text");
			}
		}

		public string TextShadowOffset
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "TextShadowOffset");
			}
		}

		public string ToolTip
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "ToolTip");
			}
		}

		public string Top
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Top");
			}
		}

		public string UseFontPercent
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "UseFontPercent");
			}
		}

		public string Width
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Width");
			}
		}

		public string ZIndex
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "ZIndex");
			}
		}


		#endregion [Properties]

		#region [Methods]

		private ActionInfoType GetActionInfo()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "ActionInfo");
			return new ActionInfoType(this.Context, this.Host, element);
		}

		/// <summary>
		/// Wraps the Style child in a StyleType. Repeated reads of Style return this one instance.
		/// </summary>
		private StyleType GetStyle()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "Style");
			return new StyleType(this.Context, this.Host, element);
		}

		#endregion [Methods]
	}
}
