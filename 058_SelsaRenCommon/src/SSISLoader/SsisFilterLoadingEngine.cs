/*
 * Builds a property-name filter for each SSIS version whose library is initialized, from the
 * readable properties and fields of that version's package type, and checks that all of them
 * agree. GetFilter runs the build once, caches the result in a static field and hands callers a
 * clone. MergeFilters serializes each filter to XML and compares every pair; on a mismatch it
 * saves both texts to files and throws. When the versions agree, the newest loaded filter is kept.
 */
using SelsaRen.Common.SSISLoader.Properties;
using System;
using System.IO;
using System.Xml;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Engine responsible for getting filter data for all supported SSIS packages versions
	/// </summary>
	class SsisFilterLoadingEngine : IDisposable
	{
		public SsisFilterLoadingEngine(SsisVersion version)
		{
			// Default is rejected before any package type is looked up.
			if (version == SsisVersion.Default) throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault,
				ExceptionSeverity.Error, String.Format(Resources.SSISLIBRARYINITIALIZEERROR, version,
				"SsisFilterLoadingEngine initialization"));
			// PackageType comes from SsisLoadingEngineData and may be null, which LoadFilter turns
			// into a null filter.
			PackageType = SsisLoadingEngineData.GetPackageType(version);
		}

		private static ElementFilter filter;

		public Type PackageType { get; }

		/// <summary>
		/// Dispose only suppresses finalization; the engine holds nothing else to release.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public static ElementFilter GetFilter()
		{
			// The build runs only while the cache is empty. If no version is initialized,
			// MergeFilters returns null, so the next call tries again.
			if (filter == null)
			{
				ElementFilter filter2005 = null;
				// A version whose library is not initialized leaves its slot null, and
				// MergeFilters skips that slot.
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2005))
				{
					using (var engine = new SsisFilterLoadingEngine(SsisVersion.MsSql2005))
					{
						filter2005 = engine.LoadFilter();
					}

				}

				ElementFilter filter2008 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2008))
				{
					using (var engine = new SsisFilterLoadingEngine(SsisVersion.MsSql2008))
					{
						filter2008 = engine.LoadFilter();
					}
				}

				ElementFilter filter2012 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2012))
				{
					using (var engine = new SsisFilterLoadingEngine(SsisVersion.MsSql2012))
					{
						filter2012 = engine.LoadFilter();
					}
				}

				ElementFilter filter2014 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2014))
				{
					using (var engine = new SsisFilterLoadingEngine(SsisVersion.MsSql2014))
					{
						filter2014 = engine.LoadFilter();
					}
				}

				ElementFilter filter2016 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2016))
				{
					using (var engine = new SsisFilterLoadingEngine(SsisVersion.MsSql2016))
					{
						filter2016 = engine.LoadFilter();
					}
				}

				ElementFilter filter2017 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2017))
				{
					using (var engine = new SsisFilterLoadingEngine(SsisVersion.MsSql2017))
					{
						filter2017 = engine.LoadFilter();
					}
				}

				ElementFilter filter2019 = null;
				if (SsisLibraryManager.IsInitialized(SsisVersion.MsSql2019))
				{
					using (var engine = new SsisFilterLoadingEngine(SsisVersion.MsSql2019))
					{
						filter2019 = engine.LoadFilter();
					}
				}

				// The static field holds the merged result.
				filter = MergeFilters(filter2005, filter2008, filter2012, filter2014, filter2016, filter2017, filter2019);
			}

			// Callers receive the result of Clone rather than the cached instance; null passes
			// through when nothing was loaded.
			return filter?.Clone();
		}

		private static void CompareFilters(string filters1, string filters2, string version1, string version2)
		{
			// A null filter leaves its builder empty, so any pair with an unloaded version is
			// skipped; only two non-empty, differing texts fail.
			if (!String.IsNullOrEmpty(filters1) && !String.IsNullOrEmpty(filters2) && filters1 != filters2)
			{
				// Both texts are written out before throwing, so the differing filters can be
				// compared afterwards.
				SaveFiltersToFile(filters1, version1);
				SaveFiltersToFile(filters2, version2);

				throw new SsisPackageComparisonEngineException(ExceptionType.InitializationFault, 
					ExceptionSeverity.Error, 
					$"Filters {version1} & {version2} are different");
			}
		}

		/// <summary>
		/// Loads filter data for specified element type
		/// </summary>
		/// <param name="elementFilter">Element filter to be loaded</param>
		/// <param name="type">Type of element to load filer for</param>
		private static void LoadElementFilter(ElementFilter elementFilter, Type type)
		{
			foreach (var property in TypeMembersAccessor.GetTypeProperties(type))
			{
				// Indexers are excluded because they cannot be read without arguments, and the
				// Properties member itself is left out.
				if (property.CanRead && property.GetIndexParameters().Length == 0 && property.Name != "Properties")
				{
					elementFilter.Add(new PropertyFilter(property.Name));
				}
			}

			// Expressions is added even when the package type has no such property, and it is not
			// duplicated when it does.
			if (!elementFilter.Contains("Expressions"))
			{
				elementFilter.Add(new PropertyFilter("Expressions"));
			}

			// Fields are added without the readability and indexer checks that apply to
			// properties.
			foreach (var field in TypeMembersAccessor.GetTypeFields(type))
			{
				elementFilter.Add(new PropertyFilter(field.Name));
			}
		}

		/// <summary>
		/// Loads filter data for specified element type
		/// </summary>
		/// <returns>Element filter for the type loaded</returns>
		private ElementFilter LoadFilter()
		{
			// Each engine builds its filter from its own PackageType, so every version is read
			// separately.
			if (PackageType != null)
			{
				var elementFilter = new ElementFilter(PackageType.Name);
				LoadElementFilter(elementFilter, PackageType);
				return elementFilter;
			}
			return null;
		}

		private static ElementFilter MergeFilters(ElementFilter filter2005,
		  ElementFilter filter2008, ElementFilter filter2012, ElementFilter filter2014, ElementFilter filter2016,
		  ElementFilter filter2017, ElementFilter filter2019)
		{
			// All seven filters share these settings, so equal filters produce identical text and
			// the string comparison is meaningful.
			var settings = new XmlWriterSettings
			{
				Encoding = System.Text.Encoding.UTF8,
				Indent = true,
				OmitXmlDeclaration = true
			};

			var builder2005 = new System.Text.StringBuilder();
			var builder2008 = new System.Text.StringBuilder();
			var builder2012 = new System.Text.StringBuilder();
			var builder2014 = new System.Text.StringBuilder();
			var builder2016 = new System.Text.StringBuilder();
			var builder2017 = new System.Text.StringBuilder();
			var builder2019 = new System.Text.StringBuilder();

			if (filter2005 != null)
			{
				using (var writer = XmlWriter.Create(builder2005, settings))
				{
					filter2005.WriteXml(writer);
				}
			}

			if (filter2008 != null)
			{
				using (var writer = XmlWriter.Create(builder2008, settings))
				{
					filter2008.WriteXml(writer);
				}
			}

			if (filter2012 != null)
			{
				using (var writer = XmlWriter.Create(builder2012, settings))
				{
					filter2012.WriteXml(writer);
				}
			}

			if (filter2014 != null)
			{
				using (var writer = XmlWriter.Create(builder2014, settings))
				{
					filter2014.WriteXml(writer);
				}
			}

			if (filter2016 != null)
			{
				using (var writer = XmlWriter.Create(builder2016, settings))
				{
					filter2016.WriteXml(writer);
				}
			}

			if (filter2017 != null)
			{
				using (var writer = XmlWriter.Create(builder2017, settings))
				{
					filter2017.WriteXml(writer);
				}
			}

			if (filter2019 != null)
			{
				using (var writer = XmlWriter.Create(builder2019, settings))
				{
					filter2019.WriteXml(writer);
				}
			}

			// Each of the 21 pairs among the seven versions is checked. The first differing pair
			// throws, so later pairs are not compared.
			CompareFilters(builder2005.ToString(), builder2008.ToString(), "2005", "2008");
			CompareFilters(builder2005.ToString(), builder2012.ToString(), "2005", "2012");
			CompareFilters(builder2005.ToString(), builder2014.ToString(), "2005", "2014");
			CompareFilters(builder2005.ToString(), builder2016.ToString(), "2005", "2016");
			CompareFilters(builder2005.ToString(), builder2017.ToString(), "2005", "2017");
			CompareFilters(builder2005.ToString(), builder2019.ToString(), "2005", "2019");
			CompareFilters(builder2008.ToString(), builder2012.ToString(), "2008", "2012");
			CompareFilters(builder2008.ToString(), builder2014.ToString(), "2008", "2014");
			CompareFilters(builder2008.ToString(), builder2016.ToString(), "2008", "2016");
			CompareFilters(builder2008.ToString(), builder2017.ToString(), "2008", "2017");
			CompareFilters(builder2008.ToString(), builder2019.ToString(), "2008", "2019");
			CompareFilters(builder2012.ToString(), builder2014.ToString(), "2012", "2014");
			CompareFilters(builder2012.ToString(), builder2016.ToString(), "2012", "2016");
			CompareFilters(builder2012.ToString(), builder2017.ToString(), "2012", "2017");
			CompareFilters(builder2012.ToString(), builder2019.ToString(), "2012", "2019");
			CompareFilters(builder2014.ToString(), builder2016.ToString(), "2014", "2016");
			CompareFilters(builder2014.ToString(), builder2017.ToString(), "2014", "2017");
			CompareFilters(builder2014.ToString(), builder2019.ToString(), "2014", "2019");
			CompareFilters(builder2016.ToString(), builder2017.ToString(), "2016", "2017");
			CompareFilters(builder2016.ToString(), builder2019.ToString(), "2016", "2019");
			CompareFilters(builder2017.ToString(), builder2019.ToString(), "2017", "2019");

			// The newest non-null filter wins. With only 2012 and 2016 loaded and matching, the
			// 2016 filter is returned; with none loaded, the result is null.
			return filter2019 ?? filter2017 ?? filter2016 ?? filter2014 ?? filter2012 ?? filter2008 ?? filter2005;
		}

		private static void SaveFiltersToFile(string filtersToSave, string version)
		{
			// Files go to the current working directory, and appending DateTime.Now.Ticks keeps
			// saves made at different times from overwriting each other.
			var fileName = Path.Combine(Environment.CurrentDirectory, $"Filters-{version}-{DateTime.Now.Ticks}");
			using (var streamWriter = new StreamWriter(fileName))
			{
				streamWriter.Write(filtersToSave);
			}
		}
	}
}
