/*
 * Wraps a linear gauge XElement, exposing its layout and display settings as strings and its parts
 * as nested wrappers. Each string getter reads a child element in DefinitionNamespace afresh on
 * each call. ActionInfo, BackFrame, TopImage and the GaugeScales sequence are each produced by a
 * private factory on first access, cached in a Lazy field, and then reused. Every nested wrapper
 * receives this gauge's Context and Host.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
	/// <summary>
	/// Definition of type LinearGaugeType.
	/// </summary>
	public class LinearGaugeType
		: XmlDefinitionBase
	{
		#region [Constants]

		#endregion [Constants]

		#region [Fields]

		/// <summary>
		/// In the default Lazy mode, each factory runs at most once even with concurrent readers. A
		/// factory exception is cached and rethrown on each later read.
		/// </summary>
		private readonly Lazy<ActionInfoType> m_actionInfo;
		private readonly Lazy<BackFrameType> m_backFrame;
		private readonly Lazy<IEnumerable<LinearScaleType>> m_gaugeScales;
		private readonly Lazy<TopImageType> m_topImage;

		#endregion [Fields]

		#region [Construction]

		public LinearGaugeType(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
			m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
			m_backFrame = new Lazy<BackFrameType>(GetBackFrame);
			m_topImage = new Lazy<TopImageType>(GetTopImage);
			// The constructor touches no child element. Each lookup waits for the first read of
			// the matching property.
			m_gaugeScales = new Lazy<IEnumerable<LinearScaleType>>(GetGaugeScales);
		}

		#endregion [Construction]

		#region [Properties]

		public ActionInfoType ActionInfo{ get { return m_actionInfo.Value; } }

		public string AspectRatio
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "AspectRatio");
			}
		}

		public BackFrameType BackFrame{ get { return m_backFrame.Value; } }

		public string ClipContent
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "ClipContent");
			}
		}

		public IEnumerable<LinearScaleType> GaugeScales{ get { return m_gaugeScales.Value; } }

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
				// Name is read from an attribute without a fallback. A missing attribute makes
				// Attribute return null and Value throw NullReferenceException.
				return Definition.Attribute("Name").Value;
			}
		}

		public string Orientation
		{
			get
			{
				// Orientation is returned as text, and this class does not check it against any
				// set of allowed values.
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Orientation");
			}
		}

		public string ParentItem
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "ParentItem");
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

		public TopImageType TopImage{ get { return m_topImage.Value; } }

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

		private BackFrameType GetBackFrame()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "BackFrame");
			return new BackFrameType(this.Context, this.Host, element);
		}

		private IEnumerable<LinearScaleType> GetGaugeScales()
		{
			// Items are requested by the name LinearScale inside the GaugeScales container, and
			// the lambda wraps each one as a LinearScaleType. The property is typed for linear
			// scales only.
			return Definition.ElementModelsSafe(this.DefinitionNamespace + "GaugeScales"
				, this.DefinitionNamespace + "LinearScale"
				, x => new LinearScaleType(this.Context, this.Host, x));
		}

		private TopImageType GetTopImage()
		{
			var element = Definition.ElementSafe(this.DefinitionNamespace + "TopImage");
			return new TopImageType(this.Context, this.Host, element);
		}

		#endregion [Methods]
	}
}
