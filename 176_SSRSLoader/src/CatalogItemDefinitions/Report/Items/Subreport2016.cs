/*
 * Wraps a 2016 subreport XML element and exposes its settings as properties read from child
 * elements in the definition namespace. Flag and text properties re-read the XML on every access,
 * while the parameter list is built once, on first use, through a Lazy field and then reused.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using IItem = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
	public class Subreport2016 : Base.Item2016Base, ISubreport
	{
		#region Fields

		private readonly Lazy<IEnumerable<ParameterType>> m_parameters;

		#endregion

		#region Constructors

		public Subreport2016(Context context, ICatalogItem host, XElement definition, IItem parent)
			: base(context, host, definition, parent)
		{
			// Only a delegate is stored, so construction reads no XML; on the first read of
			// Parameters, GetParameters runs once and its result is cached.
			m_parameters = new Lazy<IEnumerable<ParameterType>>(GetParameters);
		}

		#endregion

		#region Properties

		public bool KeepTogether => Definition.ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

		public bool MergeTransactions => Definition.ElementValueSafe(DefinitionNamespace + "MergeTransactions", bool.Parse);

		public string NoRowsMessage => Definition.ElementValueRawSafe(DefinitionNamespace + "NoRowsMessage");

		public bool OmitBorderOnPageBreak => Definition.ElementValueSafe(DefinitionNamespace + "OmitBorderOnPageBreak", bool.Parse);

		public IEnumerable<ParameterType> Parameters => m_parameters.Value;

		public string ReportName => Definition.ElementValueRawSafe(DefinitionNamespace + "ReportName");

		#endregion

		#region Methods

		private IEnumerable<ParameterType> GetParameters()
		{
			// Parameter children are looked up under the Parameters wrapper, and each one becomes
			// a ParameterType sharing this item's Context and Host.
			return Definition.ElementModelsSafe(DefinitionNamespace + "Parameters", DefinitionNamespace + "Parameter", x => new ParameterType(Context, Host, x));
		}

		#endregion
	}
}
