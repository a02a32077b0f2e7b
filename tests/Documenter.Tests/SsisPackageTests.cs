using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Exceptions;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Documenter.Internal.Ssis;
using SelsaRen.Common.Documenter.SsisGenerators;
using SelsaRen.Common.SsisLoader;
using Xunit;

namespace Documenter.Tests
{
	/// <summary>
	/// SSIS packages documented from the file system: a package file of a project reaches the SSIS file-system source
	/// and its generator; a package's data flow (as 058 loads it: components, their inputs, outputs and
	/// columns) is documented with its components and column mappings.
	/// </summary>
	public class SsisPackageTests
	{
		static string PackageFile()
		{
			return Path.Combine(Path.GetDirectoryName(typeof(SsisPackageTests).Assembly.Location), "Data", "LoadCustomers.dtsx");
		}

		[Fact]
		public void APackageFileOfTheProjectIsDocumentedThroughTheFileSystemSource()
		{
			string projectFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".axdoc");
			try
			{
				// The package-files source as the project saves it (type 4: SSIS packages on the file system).
				File.WriteAllText(projectFile,
					"<?xml version=\"1.0\" encoding=\"utf-8\"?><Project><DataSources FromVersion=\"1.0\">" +
					"<DataSource Type=\"4\" Version=\"1\"><Properties StoreEncryptedPassword=\"False\" UseChecked=\"True\" />" +
					"<File Path=\"" + PackageFile() + "\" Password=\"\" Checked=\"True\" /></DataSource></DataSources></Project>");

				GeneralHelper.LoadOptions(projectFile, out DocOptions options, out _, out List<SsisDataSource> ssisDatasources, out _, out _, out _, out _, out _, out _, out _, out _, out Filter filter, null);

				var source = Assert.IsType<SsisDataSourceFileSystem>(Assert.Single(ssisDatasources));
				Assert.Equal(1, source.PackagesCount);

				var generator = new DocumentGenerator(options) { Filter = filter };
				DocumentGenerator.Errors.Clear();
				StatusReporting.Progress = new DocProgress();
				try
				{
					new SsisFileSystemGenerator { Servers = new List<SsisDataSourceFileSystem> { source } }.Generate(generator);
				}
				finally
				{
					StatusReporting.Progress = null;
				}

				// Loading a package needs the SSIS runtime, which this machine lacks: the source records the error
				// and the run goes on.
				Assert.IsType<SsisPackageSourceException>(Assert.Single(DocumentGenerator.Errors));
			}
			finally
			{
				DocumentGenerator.Errors.Clear();
				File.Delete(projectFile);
			}
		}

		[Fact]
		public void ADataFlowIsDocumentedWithItsComponentsAndColumnMappings()
		{
			const SsisVersion v = SsisVersion.MsSql2016;
			var source = Component(v, "Customers source", "Microsoft.OLEDBSource");
			Output(v, source, "OLE DB Source Output", Column(v, "Name", 11, 0, "DT_WSTR", 50));

			var derived = Component(v, "Upper name", "Microsoft.DerivedColumn");
			Input(v, derived, "Derived Column Input", null, Column(v, "Name", 21, 11, "DT_WSTR", 50));
			Output(v, derived, "Derived Column Output", Column(v, "UpperName", 22, 0, "DT_WSTR", 50));

			var destination = Component(v, "Customers destination", "Microsoft.OLEDBDestination");
			var mapped = Column(v, "UpperName", 31, 22, "DT_WSTR", 50);
			mapped.Properties["ExternalMetadataColumnID"] = new Property("ExternalMetadataColumnID", TypeCode.Int32, 32);
			var external = Column(v, "CustomerName", 32, 0, "DT_WSTR", 100);
			Input(v, destination, "OLE DB Destination Input", external, mapped);

			var dataFlow = Named(v, "Load customers");
			dataFlow.ElementTypeName = "MainPipe";
			dataFlow.Elements["ComponentMetaDataCollection"] = Collection(v, source, derived, destination);

			var sequence = Named(v, "Load sequence");
			sequence.ElementTypeName = "Sequence";
			sequence.Elements["Executables"] = Collection(v, dataFlow);

			var packageElement = Named(v, "LoadCustomers");
			packageElement.Elements["Executables"] = Collection(v, sequence);

			var options = new DocOptions();
			var ssisOptions = new XmlDocument();
			ssisOptions.LoadXml("<Ssis><Option id=\"Executables\" val=\"1\"/></Ssis>");
			options.SsisOptions.ImportFromXml(ssisOptions.DocumentElement);
			var generator = new DocumentGenerator(options);
			var package = new SsisPackage(PackageFile(), "1");
			package.SetElement(packageElement);
			StatusReporting.Progress = new DocProgress();
			try
			{
				new PackageGenerator(new SsisPackageContext(new SsisDataSourceFileSystem(), package)).Generate(generator);
			}
			finally
			{
				StatusReporting.Progress = null;
			}

			string html = generator.ToHtml();
			Assert.Contains("Package: LoadCustomers", html);
			Assert.Contains("Package element: Load customers", html);
			Assert.Contains("Customers source", html);
			Assert.Contains("Upper name", html);
			Assert.Contains("Customers destination", html);
			Assert.Contains("Output column mappings", html);
			// The derived column reads the source's column; the destination writes the derived column into its table
			// column.
			Assert.Contains("[Customers source].Name", html);
			Assert.Contains("[Upper name].[Name]", html);
			Assert.Contains("[Upper name].UpperName", html);
			Assert.Contains("[Customers destination].[CustomerName]", html);
		}

		static NamedElement Named(SsisVersion v, string name)
		{
			var element = new NamedElement(v);
			element.Properties["Name"] = new Property("Name", TypeCode.String, name);
			element.Properties["Description"] = new Property("Description", TypeCode.String, string.Empty);
			return element;
		}

		static NamedElement Component(SsisVersion v, string name, string contactInfo)
		{
			var element = Named(v, name);
			element.Properties["ContactInfo"] = new Property("ContactInfo", TypeCode.String, contactInfo);
			return element;
		}

		static NamedElement Column(SsisVersion v, string name, int id, int lineageOf, string dataType, int length)
		{
			var column = Named(v, name);
			column.Properties["ID"] = new Property("ID", TypeCode.Int32, id);
			column.Properties["LineageID"] = new Property("LineageID", TypeCode.Int32, lineageOf == 0 ? id : lineageOf);
			column.Properties["DataType"] = new Property("DataType", TypeCode.String, dataType);
			column.Properties["Length"] = new Property("Length", TypeCode.Int32, length);
			column.Properties["Precision"] = new Property("Precision", TypeCode.Int32, 0);
			column.Properties["Scale"] = new Property("Scale", TypeCode.Int32, 0);
			column.Properties["CodePage"] = new Property("CodePage", TypeCode.Int32, 0);
			return column;
		}

		static void Output(SsisVersion v, Element component, string name, params Element[] columns)
		{
			var output = Named(v, name);
			output.Elements["OutputColumnCollection"] = Collection(v, columns);
			component.Elements["OutputCollection"] = Collection(v, output);
		}

		static void Input(SsisVersion v, Element component, string name, Element external, params Element[] columns)
		{
			var input = Named(v, name);
			input.Elements["InputColumnCollection"] = Collection(v, columns);
			if (external != null)
				input.Elements["ExternalMetadataColumnCollection"] = Collection(v, external);
			component.Elements["InputCollection"] = Collection(v, input);
		}

		/// <summary>
		/// A child collection as the loader makes it (its constructor is the loader's own).
		/// </summary>
		static ElementCollection Collection(SsisVersion v, params Element[] elements)
		{
			var collection = (ElementCollection)Activator.CreateInstance(typeof(ElementCollection), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new string[0], v }, null);
			foreach (var element in elements)
				collection.Add(element);
			return collection;
		}

		[Fact]
		public void APackagesSourceIsShownAsHtmlInThePiecesTheSourceGeneratorCuts()
		{
			// the "Package source" section converts the root and each child of the package XML with the embedded stylesheet
			var generator = (PackageSourceGenerator)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(PackageSourceGenerator));
			var convert = typeof(PackageSourceGenerator).GetMethod("ConvertPackageSourceToHtml", BindingFlags.Instance | BindingFlags.NonPublic);

			string child = (string)convert.Invoke(generator, new object[] { "<temp><Variable Name=\"Rows\">0</Variable></temp>" });
			int start = child.IndexOf("&gt;", StringComparison.Ordinal) + "&gt;".Length;
			int end = child.LastIndexOf("&lt;", StringComparison.Ordinal) - "<br />".Length;
			Assert.Equal("<br />\u00a0\u00a0&lt;<b>Variable</b> Name=\"Rows\"&gt;0<br />\u00a0\u00a0&lt;/<b>Variable</b>&gt;", child.Substring(start, end - start));
		}

		[Fact]
		public void EveryChildOfAPackageWrittenOnOneLineIsShownInItsSource()
		{
			var package = new SsisPackage(PackageFile(), "1");
			package.Source = "<Package><Variable Name=\"Rows\">0</Variable><Variable Name=\"Errors\">0</Variable><Variable Name=\"Skipped\">0</Variable></Package>";
			var generator = new DocumentGenerator(new DocOptions());

			new PackageSourceGenerator(new SsisPackageContext(new SsisDataSourceFileSystem(), package)).Generate(generator);

			string html = generator.ToHtml();
			Assert.Contains("Rows", html);
			Assert.Contains("Errors", html);
			Assert.Contains("Skipped", html);
		}
	}
}
