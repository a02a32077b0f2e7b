/*
 * Reads a report's definition XML into models that are built lazily. Page, header, body, footer,
 * variables, data sources, data sets, parameters and embedded images are each created on first
 * access, then cached in a Lazy field. Scalar values such as author, description and width are
 * read from the XML on every access. Version subclasses override the Get methods to change where
 * page, header and footer come from. Parameters pair each XML ReportParameter element with the
 * same-named parameter that the data origin returns for the host.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.Extensions;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Common;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItems;
using IDataSource = SSRSLoader.Interfaces.CatalogItemDefinitions.Report.IDataSource;

namespace SSRSLoader.CatalogItemDetails.Report
{
	public abstract class Definition : Base.DefinitionBase, Interfaces.CatalogItemDetails.Report.IDefinition, Interfaces.CatalogItemDetails.Common.IDefinition
	{
		// Cached members

		private readonly System.Lazy<List<CatalogItemDefinitions.Common.DataSet>> m_dataSets;
		private readonly System.Lazy<List<CatalogItemDefinitions.Report.DataSource>> m_dataSources;
		private readonly System.Lazy<List<EmbeddedImage>> m_images;
		private readonly System.Lazy<Page> m_page;
		private readonly System.Lazy<PageBody> m_pageBody;
		private readonly System.Lazy<PageFooter> m_pageFooter;
		private readonly System.Lazy<PageHeader> m_pageHeader;
		private readonly System.Lazy<List<Parameter>> m_parameters;
		private readonly System.Lazy<List<Variable>> m_variables;

		// Constructors

		protected Definition(Context context, IReport host)
			: base(context, host, host.DefinitionXml)
		{
			// Cached members

			m_page = new System.Lazy<Page>(GetPage);
			// Only the factories are bound here. Each runs once on the first read of Value, after
			// all constructors have finished, so subclass overrides and fields set in subclass
			// constructors are in place by then. Lazy's default mode also caches an exception
			// thrown by a factory.
			m_pageHeader = new System.Lazy<PageHeader>(GetPageHeader);
			m_pageBody = new System.Lazy<PageBody>(GetPageBody);
			m_pageFooter = new System.Lazy<PageFooter>(GetPageFooter);
			m_variables = new System.Lazy<List<Variable>>(GetVariables);
			m_dataSources = new System.Lazy<List<CatalogItemDefinitions.Report.DataSource>>(GetDataSources);
			m_dataSets = new System.Lazy<List<CatalogItemDefinitions.Common.DataSet>>(GetDataSets);
			m_parameters = new System.Lazy<List<Parameter>>(GetParameters);
			m_images = new System.Lazy<List<EmbeddedImage>>(GetImages);
		}

		// Publics

		public string Author => Definition.ElementValueRawSafe(DefinitionNamespace + "Author");

		/// <summary>
		/// A missing AutoRefresh element gives 0. Otherwise int.Parse applies, so "30" gives 30 and
		/// non-numeric text throws FormatException.
		/// </summary>
		public int AutoRefresh
		{
			get
			{
				var element = Definition.Element(DefinitionNamespace + "AutoRefresh");
				if (element == null)
				{
					return 0;
				}

				return int.Parse(element.Value);
			}
		}

		public IEnumerable<IDataSet> DataSets => m_dataSets.Value;

		public IEnumerable<IDataSource> DataSources => m_dataSources.Value;

		public string Description => Definition.ElementValueRawSafe(DefinitionNamespace + "Description");

		public IEnumerable<IEmbeddedImage> Images => m_images.Value;

		/// <summary>
		/// Page is virtual and the footer and header getters read it through this property, so an
		/// override of Page also changes where header and footer come from.
		/// </summary>
		public virtual IPage Page => m_page.Value;

		public virtual IPageBody PageBody => m_pageBody.Value;

		public IPageFooter PageFooter => m_pageFooter.Value;

		public IPageHeader PageHeader => m_pageHeader.Value;

		public IEnumerable<IParameter> Parameters => m_parameters.Value;

		/// <summary>
		/// This value lives in the Report Designer namespace, not in the definition namespace used
		/// elsewhere.
		/// </summary>
		public string ReportUnitType => Definition.ElementValueRawSafe(Helpers.DefinitionHelper.Namespace.ReportDesigner.Default + "ReportUnitType");

		public IEnumerable<IVariable> Variables => m_variables.Value;

		public virtual string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

		// Protected Methods

		protected virtual Page GetPage()
		{
			var definition = Definition.Element(DefinitionNamespace + "Page");

			return new Page(Context, Host, definition);
		}

		protected virtual PageBody GetPageBody()
		{
			var definition = Definition.Element(DefinitionNamespace + "Body");

			return ReportPageBodyDefinitionFactory.Construct(Context, Host as IReport, definition);
		}

		protected virtual PageFooter GetPageFooter()
		{
			// Reading PageFooter forces the cached Page to be built first.
			return (Page as Page).Footer;
		}

		protected virtual PageHeader GetPageHeader()
		{
			return (Page as Page).Header;
		}

		protected virtual List<Parameter> GetParameters()
		{
			var definition = Definition.Element(DefinitionNamespace + "ReportParameters");
			var parameters = new List<Parameter>();
			// With no ReportParameters element, the data origin is never called and the list is
			// empty.
			if (definition != null)
			{
				// The fetch starts before the XML elements are collected, and Result below then
				// blocks until it completes.
				var promise = DataOrigin.GetParametersAsync(Host);
				var definitions = definition.Elements(DefinitionNamespace + "ReportParameter").ToArray();
				var parameterKernels = promise.Result.ToArray();
				foreach (var parameterDefinition in definitions)
				{
					var name = parameterDefinition.Attribute("Name").Value;
					// SingleOrDefault gives null when no service parameter has this name and
					// throws when two share it. With XML parameters A and B and a service
					// returning only A, B is built with a null kernel.
					var parameterKernelMatch = parameterKernels.SingleOrDefault(pk => pk.Name == name);
					var parameter = new Parameter(Context, Host, parameterDefinition, parameterKernelMatch);
					parameters.Add(parameter);
				}
			}

			return parameters;
		}

		// Private Methods

		private List<CatalogItemDefinitions.Common.DataSet> GetDataSets()
		{
			// Builds one model per DataSet element found under DataSets, each sharing this
			// report's context and host; the other list getters follow the same pattern.
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "DataSets",
				DefinitionNamespace + "DataSet",
				x => new CatalogItemDefinitions.Common.DataSet(Context, Host, x));
		}

		private List<CatalogItemDefinitions.Report.DataSource> GetDataSources()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "DataSources",
				DefinitionNamespace + "DataSource",
				x => new CatalogItemDefinitions.Report.DataSource(Context, Host, x));
		}

		private List<EmbeddedImage> GetImages()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "EmbeddedImages",
				DefinitionNamespace + "EmbeddedImage",
				x => new EmbeddedImage(Context, Host, x));
		}

		private List<Variable> GetVariables()
		{
			return Definition.ElementModelsSafe(
				DefinitionNamespace + "Variables",
				DefinitionNamespace + "Variable",
				x => new Variable(Context, Host, x));
		}
	}
}
