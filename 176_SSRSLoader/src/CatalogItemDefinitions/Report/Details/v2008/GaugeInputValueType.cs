/*
 * Wraps an XElement that describes a gauge input value and exposes its child elements as strings.
 * It holds no fields or nested wrappers. Every getter looks up its child, named in
 * DefinitionNamespace, on each call, so later changes to the underlying XElement show through.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
	/// <summary>
	/// Definition of type GaugeInputValueType.
	/// </summary>
	public class GaugeInputValueType
		: XmlDefinitionBase
	{
		#region [Constants]

		#endregion [Constants]

		#region [Fields]

		#endregion [Fields]

		#region [Construction]

		public GaugeInputValueType(Context context, ICatalogItem host, XElement definition)
			: base(context, host, definition)
		{
		}

		#endregion [Construction]

		#region [Properties]

		public string AddConstant
		{
			get
			{
				// Numeric-looking entries such as AddConstant, Multiplier, MinPercent and
				// MaxPercent are returned as stored text. A caller that needs numbers must parse
				// them; for example, "1.5" stays "1.5".
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "AddConstant");
			}
		}

		public string DataElementName
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "DataElementName");
			}
		}

		public string DataElementOutput
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "DataElementOutput");
			}
		}

		public string Formula
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Formula");
			}
		}

		public string MaxPercent
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "MaxPercent");
			}
		}

		public string MinPercent
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "MinPercent");
			}
		}

		public string Multiplier
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Multiplier");
			}
		}

		public string Value
		{
			get
			{
				return Definition.ElementValueRawSafe(this.DefinitionNamespace + "Value");
			}
		}


		#endregion [Properties]

		#region [Methods]

		#endregion [Methods]
	}
}
