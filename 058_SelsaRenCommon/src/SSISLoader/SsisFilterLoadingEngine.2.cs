using System.IO;
using System;
using System.Text;
using System.Xml;
using System.Globalization;
using System.Reflection;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Loads a supported ElementFilter
	/// </summary>
	internal class SsisFilterLoadingEngine : IDisposable
	{
		#region Main properties
		private readonly Type packageType;
		/// <summary>
		/// Gets the type of package
		/// </summary>
		public Type PackageType
		{
			get { return packageType; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes this instance
		/// </summary>
		public SsisFilterLoadingEngine(SsisVersion version)
		{
			// Unknown cannot select a library, so construction fails at once instead of producing
			// an engine with no package type.
			if (version == SsisVersion.Incorrect)
			{
				throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, ExceptionSeverity.Error, string.Format(Properties.Resources.SSISLIBRARYINITIALIZEERROR, version, "SsisFilterLoadingEngine initialization"));
			}
			packageType = SsisLoadingEngineData.GetPackageType(version);
		}
		#endregion

		#region Main methods
		/// <summary>
		/// This one static field holds the cache for GetFilter,
		/// across all versions.
		/// </summary>
		private static ElementFilter filter;
		/// <summary>
		/// Gets a filter for available SSIS versions
		/// </summary>
		/// <returns>Filter</returns>
		public static ElementFilter GetFilter()
		{
			// The merged filter is built only once; later calls return clones of the cached
			// result.
			if (filter == null)
			{
				// Only versions whose library is initialized add a filter; the others stay null
				// and are skipped when comparing.
				ElementFilter filter2005 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2005))
				{
					using (SsisFilterLoadingEngine loadingEngine2005 = new SsisFilterLoadingEngine(SsisVersion.MsSql2005))
					{
						filter2005 = loadingEngine2005.LoadFilter();
					}
				}

				ElementFilter filter2008 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2008))
				{
					using (SsisFilterLoadingEngine loadingEngine2008 = new SsisFilterLoadingEngine(SsisVersion.MsSql2008))
					{
						filter2008 = loadingEngine2008.LoadFilter();
					}
				}

				ElementFilter filter2012 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2012))
				{
					using (SsisFilterLoadingEngine loadingEngine2012 = new SsisFilterLoadingEngine(SsisVersion.MsSql2012))
					{
						filter2012 = loadingEngine2012.LoadFilter();
					}
				}

				ElementFilter filter2014 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2014))
				{
					using (SsisFilterLoadingEngine loadingEngine2014 = new SsisFilterLoadingEngine(SsisVersion.MsSql2014))
					{
						filter2014 = loadingEngine2014.LoadFilter();
					}
				}

				ElementFilter filter2016 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2016))
				{
					using (SsisFilterLoadingEngine loadingEngine2016 = new SsisFilterLoadingEngine(SsisVersion.MsSql2016))
					{
						filter2016 = loadingEngine2016.LoadFilter();
					}
				}

				ElementFilter filter2017 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2017))
				{
					using (SsisFilterLoadingEngine loadingEngine2017 = new SsisFilterLoadingEngine(SsisVersion.MsSql2017))
					{
						filter2017 = loadingEngine2017.LoadFilter();
					}
				}

				ElementFilter filter2019 = null;
				if(SsisLibraryManager.IsInitialized(SsisVersion.MsSql2019))
				{
					using (SsisFilterLoadingEngine loadingEngine2019 = new SsisFilterLoadingEngine(SsisVersion.MsSql2019))
					{
						filter2019 = loadingEngine2019.LoadFilter();
					}
				}

				// Each version builds its own filter from its package type, so the versions can
				// be compared against each other.
				filter = MergeFilters(filter2005, filter2008, filter2012, filter2014, filter2016, filter2017, filter2019);
			}
			if (filter == null)
			{
				return null;
			}
			// A clone is returned so callers can change their copy without altering the cache.
			return filter.Clone();
		}

		/// <summary>
		/// Free up managed resources used by this object
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		private ElementFilter LoadFilter()
		{
			// The type is reflected on every call when a package type exists; otherwise null is
			// returned.
			if (PackageType == null)
			{
				return null;
			}
			ElementFilter elementFilter = new ElementFilter(PackageType.Name);
			LoadElementFilter(elementFilter, PackageType);
			return elementFilter;
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// Fills an element filter with the readable properties and the fields of a type
		/// </summary>
		/// <param name="elementFilter">Element filter to fill</param>
		/// <param name="type">Type whose members are added</param>
		private static void LoadElementFilter(ElementFilter elementFilter, Type type)
		{
			foreach (PropertyInfo propertyInfo in TypeMembersAccessor.GetTypeProperties(type))
			{
				// Indexers and write-only properties are left out because they cannot be read
				// without arguments; Properties is left out by name.
				if (propertyInfo.CanRead && propertyInfo.GetIndexParameters().Length == 0 && propertyInfo.Name != "Properties")
				{
					elementFilter.Add(new PropertyFilter(propertyInfo.Name));
				}
			}
			// Expressions is added even when the package type has no such property, and the check
			// avoids adding it twice.
			if (!elementFilter.Contains("Expressions"))
			{
				elementFilter.Add(new PropertyFilter("Expressions"));
			}
			foreach (FieldInfo fieldInfo in TypeMembersAccessor.GetTypeFields(type))
			{
				// Public fields are added after properties with no duplicate check.
				elementFilter.Add(new PropertyFilter(fieldInfo.Name));
			}
		}

		/// <summary>
		/// Merges multiple filters for all supported SSIS versions
		/// </summary>
		/// <param name="filter2005">SQL Server 2005 SSIS element filter</param>
		/// <param name="filter2008">SQL Server 2008 SSIS element filter</param>
		/// <param name="filter2012">SQL Server 2012 SSIS element filter</param>
		/// <param name="filter2014">SQL Server 2014 SSIS element filter</param>
		/// <param name="filter2016">SQL Server 2016 SSIS element filter</param>
		/// <param name="filter2017">SQL Server 2017 SSIS element filter</param>
		/// <param name="filter2019">SQL Server 2019 SSIS element filter</param>
		/// <returns>Element filter covering all supported versions</returns>
		private static ElementFilter MergeFilters(ElementFilter filter2005, ElementFilter filter2008, ElementFilter filter2012, ElementFilter filter2014, ElementFilter filter2016, ElementFilter filter2017, ElementFilter filter2019)
		{
			XmlWriterSettings settings = new XmlWriterSettings {Encoding = Encoding.UTF8, Indent = true, OmitXmlDeclaration = true};
			StringBuilder filters2005 = new StringBuilder();
			StringBuilder filters2008 = new StringBuilder();
			StringBuilder filters2012 = new StringBuilder();
			StringBuilder filters2014 = new StringBuilder();
			StringBuilder filters2016 = new StringBuilder();
			StringBuilder filters2017 = new StringBuilder();
			StringBuilder filters2019 = new StringBuilder();

			if (filter2005 != null)
			{
				// Filters are written to XML so whole filters can be compared as strings; absent
				// versions leave an empty string.
				using (XmlWriter stream = XmlWriter.Create(filters2005, settings))
				{
					filter2005.WriteXml(stream);
				}
			}
			if (filter2008 != null)
			{
				using (XmlWriter stream = XmlWriter.Create(filters2008, settings))
				{
					filter2008.WriteXml(stream);
				}
			}
			if (filter2012 != null)
			{
				using (XmlWriter stream = XmlWriter.Create(filters2012, settings))
				{
					filter2012.WriteXml(stream);
				}
			}
			if (filter2014 != null)
			{
				using (XmlWriter stream = XmlWriter.Create(filters2014, settings))
				{
					filter2014.WriteXml(stream);
				}
			}
			if (filter2016 != null)
			{
				using (XmlWriter stream = XmlWriter.Create(filters2016, settings))
				{
					filter2016.WriteXml(stream);
				}
			}
			if (filter2017 != null)
			{
				using (XmlWriter stream = XmlWriter.Create(filters2017, settings))
				{
					filter2017.WriteXml(stream);
				}
			}
			if (filter2019 != null)
			{
				using (XmlWriter stream = XmlWriter.Create(filters2019, settings))
				{
					filter2019.WriteXml(stream);
				}
			}

			// Compare each filter against every other one
			CompareFilters(filters2005.ToString(), filters2008.ToString(), "2005", "2008");
			CompareFilters(filters2005.ToString(), filters2012.ToString(), "2005", "2012");
			CompareFilters(filters2005.ToString(), filters2014.ToString(), "2005", "2014");
			CompareFilters(filters2005.ToString(), filters2016.ToString(), "2005", "2016");
			CompareFilters(filters2005.ToString(), filters2017.ToString(), "2005", "2017");
			CompareFilters(filters2005.ToString(), filters2019.ToString(), "2005", "2019");
			CompareFilters(filters2008.ToString(), filters2012.ToString(), "2008", "2012");
			CompareFilters(filters2008.ToString(), filters2014.ToString(), "2008", "2014");
			CompareFilters(filters2008.ToString(), filters2016.ToString(), "2008", "2016");
			CompareFilters(filters2008.ToString(), filters2017.ToString(), "2008", "2017");
			CompareFilters(filters2008.ToString(), filters2019.ToString(), "2008", "2019");
			CompareFilters(filters2012.ToString(), filters2014.ToString(), "2012", "2014");
			CompareFilters(filters2012.ToString(), filters2016.ToString(), "2012", "2016");
			CompareFilters(filters2012.ToString(), filters2017.ToString(), "2012", "2017");
			CompareFilters(filters2012.ToString(), filters2019.ToString(), "2012", "2019");
			CompareFilters(filters2014.ToString(), filters2016.ToString(), "2014", "2016");
			CompareFilters(filters2014.ToString(), filters2017.ToString(), "2014", "2017");
			CompareFilters(filters2014.ToString(), filters2019.ToString(), "2014", "2019");
			CompareFilters(filters2016.ToString(), filters2017.ToString(), "2016", "2017");
			CompareFilters(filters2016.ToString(), filters2019.ToString(), "2016", "2019");
			CompareFilters(filters2017.ToString(), filters2019.ToString(), "2017", "2019");

			// The newest available version's filter is returned; null only when no version is
			// initialized.
			return filter2019 ?? filter2017 ?? filter2016 ?? filter2014 ?? filter2012 ?? filter2008 ?? filter2005;
		}

		/// <summary>
		/// Compares two filters
		/// </summary>
		/// <param name="filters1">Filter 1</param>
		/// <param name="filters2">Filter 2</param>
		/// <param name="version1">SQL Server version the first filter belongs to</param>
		/// <param name="version2">SQL Server version the second filter belongs to</param>
		private static void CompareFilters(string filters1, string filters2, string version1, string version2)
		{
			// An empty string means the version was absent, so the pair is not compared; any text
			// difference counts as a mismatch.
			if (!string.IsNullOrEmpty(filters1) && !string.IsNullOrEmpty(filters2) && filters1 != filters2)
			{
				// Both versions are written to files before throwing, so the difference can be
				// inspected afterwards.
				SaveFiltersToFile(filters1, version1);
				SaveFiltersToFile(filters2, version2);
				throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, ExceptionSeverity.Error, string.Format(CultureInfo.InvariantCulture, "Filters {0} & {1} are different", version1, version2));
			}
		}

		/// <summary>
		/// Saves filters to file
		/// </summary>
		/// <param name="filtersToSave">Filters to save</param>
		/// <param name="version">SQL Server version filters belong to</param>
		private static void SaveFiltersToFile(string filtersToSave, string version)
		{
			// The file goes into the current working directory, named by version and tick count so
			// repeated failures do not overwrite each other.
			using (StreamWriter streamWriter = new StreamWriter(Path.Combine(Environment.CurrentDirectory,string.Format("Filters-{0}-{1}", version, DateTime.Now.Ticks))))
			{
				streamWriter.Write(filtersToSave);
			}
		}
		#endregion

	}
}
