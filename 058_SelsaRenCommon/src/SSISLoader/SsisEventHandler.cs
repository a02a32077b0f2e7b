using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.SsisLoader
{
	/// <summary>
	/// Extensions for the SSIS Event handler and its properties
	/// </summary>
	public static class SsisEventHandler
	{
		private const string PrecedenceExecutable = "PrecedenceExecutable";
		private const string ConstrainedExecutable = "ConstrainedExecutable";

		/// <summary>
		/// Get a mapping of the components of event handler
		/// </summary>
		/// <param name="eventHandlerElement"> Event handler of package</param>
		/// <returns>Mappings between the executables of the event handler</returns>
		public static List<ExecutablesMappingModel> GetExecutablesMappings(Element eventHandlerElement)
		{
			ElementCollection executables = eventHandlerElement.Elements["Executables"];
			ElementCollection precedenceConstraints = eventHandlerElement.Elements["PrecedenceConstraints"];

			List<ExecutablesMappingModel> mappings = new List<ExecutablesMappingModel>();

			// One mapping is produced per precedence constraint, in collection order; the
			// executables themselves are not walked.
			foreach (Element precedenceConstraint in precedenceConstraints)
			{
				string precedenceExecutableName = precedenceConstraint.GetStringPropertyValue(PrecedenceExecutable);
				string constrainedExecutableName = precedenceConstraint.GetStringPropertyValue(ConstrainedExecutable);
				ExecutablesMappingModel currentExecutableMapping = new ExecutablesMappingModel();

				// The constraint's property table is shared with the mapping, not copied.
				currentExecutableMapping.Properties = precedenceConstraint.Properties;
				// If no executable has the given name, FirstOrDefault leaves the source as null;
				// with duplicate names the first match wins.
				currentExecutableMapping.SourceExecutable =
					executables.FirstOrDefault(
						x => x.GetName() == precedenceExecutableName);
				// The destination is matched by name in the same way and may also be null.
				currentExecutableMapping.DestinationExecutable =
					executables.FirstOrDefault(
						x => x.GetName() == constrainedExecutableName);

				mappings.Add(currentExecutableMapping);
			}

			return mappings;
		}
	}

	/// <summary>
	/// Model for the executable mappings in Event handler element
	/// </summary>
	public class ExecutablesMappingModel
	{
		/// <summary>
		/// Precendence constraint properties
		/// </summary>
		public PropertyHashTable Properties { get; set; }

		/// <summary>
		/// Executable from which current executable relayed
		/// </summary>
		public Element SourceExecutable { get; set; }

		/// <summary>
		/// Executable which come out of current one
		/// </summary>
		public Element DestinationExecutable { get; set; }
	}
}
