/*
 * Wraps a report-definition XElement for a gauge image and exposes it as read-only properties.
 * Each string property looks up its child element, qualified with DefinitionNamespace, on every
 * access and returns the text without converting it. The one nested object, ActionInfo, is built
 * by GetActionInfo on first read and then reused. It shares this object's Context and Host.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
	/// <summary>
	/// Definition of type GaugeImageType.
	/// </summary>
	public class GaugeImageType
		: XmlDefinitionBase
	{
		#region [Constants]

		#endregion [Constants]

		#region [Fields]

		/// <summary>
		/// Holds the ActionInfo wrapper. In its default mode, Lazy runs GetActionInfo at most once
		/// even under concurrent reads. If the factory throws, Lazy caches that exception and
		/// rethrows it on every later read.
		/// </summary>
		private readonly Lazy<ActionInfoType> m_actionInfo;

		#endregion [Fields]

		#region [Construction]

		public GaugeImageType(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
		}

		#endregion [Construction]

		#region [Properties]

		public ActionInfoType ActionInfo{ get { return m_actionInfo.Value; } }

		public string Angle
		{
			get
			{
				// DefinitionNamespace + "Angle" forms an XName, so only an Angle child in the
				// definition's namespace is read. A value such as 45 comes back as the string
				// "45", never as a number.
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

		public string MIMEType
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "MIMEType");
			}
		}

		public string Name
		{
			get
			{
				// Name comes from an attribute, not a child element, and has no fallback. If the
				// attribute is absent, Attribute returns null and reading Value throws
				// NullReferenceException.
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

		public string Source
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Source");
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

		public string Transparency
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Transparency");
			}
		}

		public string TransparentColor
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "TransparentColor");
			}
		}

		public string Value
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Value");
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

		/// <summary>
		/// Factory for m_actionInfo. It looks up the ActionInfo child and wraps it, passing on the
		/// same Context and Host so the nested wrapper is tied to the same catalog item host.
		/// </summary>
		private ActionInfoType GetActionInfo()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "ActionInfo");
			return new ActionInfoType(this.Context, this.Host, element);
		}

		#endregion [Methods]
	}
}
