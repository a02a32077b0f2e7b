/*
 * Builds a hint data source of built-in function hints from the embedded SystemFunctions.xml
 * resource. LoadSystemAggregates reads each function element into a SysFunction.
 * GetFunctionDataSource then classifies each one by name as aggregate, table-valued or scalar and
 * adds a SystemFunctionHint that refers back to the same data source. A missing resource gives
 * null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal static class SystemFunctionHintHelper
	{
		internal static HintDataSource LoadSystemAggregates()
		{
			CustomHintDataSource systemFunctions = new CustomHintDataSource();
			systemFunctions.Hints.Clear();

			
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
				"SelsaRen.Common.Formatting.Autocomplete.Sysobjects.SystemFunctions.xml");
			if (stream == null)
				return null;
			
			XmlTextReader reader = new XmlTextReader(stream);
			reader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;

			List<SysFunction> sysFunctions = new List<SysFunction>();

			
			// Parses only when the first node read is a functions element, so an XML declaration
			// or another root leaves the returned data source empty rather than null.
			if (reader.Read() && reader.NodeType == XmlNodeType.Element && reader.Name == "functions")
			{
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.Element && reader.Name == "function")
					{
						SysFunction model = new SysFunction();

						// A missing attribute or any value other than a case-insensitive "false"
						// leaves HasParameters true.
						string attrValue = reader.GetAttribute("HasParameters");
						model.HasParameters = !string.Equals(attrValue, "false", StringComparison.OrdinalIgnoreCase);

						
						// Expects name and then description as the next two elements. If either is
						// absent or out of order, that property stays null and the function is
						// still added.
						if (reader.Read() && reader.Name == "name")
							model.Name = reader.ReadString().Trim();

						
						if (reader.Read() && reader.Name == "description")
							model.Description = reader.ReadString();

						
						sysFunctions.Add(model);
					}
				}
			}

			GetFunctionDataSource(sysFunctions, systemFunctions);

			return systemFunctions;
		}

		private static void GetFunctionDataSource(IEnumerable<SysFunction> sysFunctions, CustomHintDataSource systemFunctions)
		{
			foreach (SysFunction sysFunction in sysFunctions)
			{
				HintType type;
				string objectName = sysFunction.Name;
				string description = sysFunction.Description;

				
				// Matching is case-sensitive against these upper-case names; any name not listed,
				// including a null Name, becomes a scalar function.
				switch (objectName)
				{
					case "AVG":
					case "MIN":
					case "CHECKSUM_AGG":
					case "SUM":
					case "COUNT":
					case "STDEV":
					case "COUNT_BIG":
					case "ROWCOUNT_BIG":
					case "STDEVP":
					case "GROUPING":
					case "VAR":
					case "MAX":
					case "VARP":

						type = HintType.SystemAggregate;
						break;

					case "CONTAINSTABLE":
					case "OPENQUERY":
					case "FREETEXTTABLE":
					case "OPENROWSET":
					case "OPENDATASOURCE":
					case "OPENXML":
					case "OPENJSON":
					case "STRING_SPLIT":
						type = HintType.TableValuedFunction;
						break;

					default:
						type = HintType.ScalarFunction;
						break;
				}

				systemFunctions.Hints.Add(new SystemFunctionHint(objectName, description, sysFunction.HasParameters, type, systemFunctions, false));
			}
		}


		/// <summary>
		/// Holds one parsed function entry between reading the XML and building hints; ToString
		/// shows its name.
		/// </summary>
		private class SysFunction
		{
			private string m_name;
			private string m_description;
			private bool m_hasParameters;

			public string Name
			{
				get { return m_name; }
				set { m_name = value; }
			}

			public string Description
			{
				get { return m_description; }
				set { m_description = value; }
			}

			public bool HasParameters
			{
				get { return m_hasParameters; }
				set { m_hasParameters = value; }
			}
			public override string ToString()
			{
				return Name;
			}
		}
	}
}
