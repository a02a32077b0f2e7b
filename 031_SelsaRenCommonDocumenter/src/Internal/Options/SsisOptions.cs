using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Holds the SSIS package report switches. Unlike the database object options, its ids carry no
    /// type prefix, so they match the property names directly.
    /// </summary>
    internal class SsisOptions
    {
        #region SSIS option properties

        /// <summary>
        /// Gets a value indicating whether configuration settings are on
        /// </summary>
        public bool ConfigurationSettings
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets a value indicating whether connection managers are on
        /// </summary>
        public bool ConnectionManagers
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether control flow diagrams are on
        /// </summary>
        public bool ControlFlowDiagrams
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether data flow diagrams are on
        /// </summary>
        public bool DataFlowDiagrams
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether event handlers are on
        /// </summary>
        public bool EventHandlers
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether executables are on
        /// </summary>
        public bool Executables
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether extended properties are on
        /// </summary>
        public bool ExtendedProperties
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether log entries are on
        /// </summary>
        public bool LogEntryInformations
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether log providers are on
        /// </summary>
        public bool LogProviders
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether package precedence constraints are on
        /// </summary>
        public bool PrecedenceConstraints
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether project parameters are on
        /// </summary>
        public bool ProjectParameters
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets a value indicating whether variables are on
        /// </summary>
        public bool Variables
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets a value indicating whether system variables are on
        /// </summary>
        public bool SystemVariables
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether package source is included in documentation
        /// </summary>
        public bool IncludePackageSource
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Imports SSIS options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Every child must be an element with an "id" attribute. Otherwise reading it throws
            // before the switch is reached.
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // A child with no "val" is skipped and its flag keeps its previous value, false by
                // default. Unknown ids fall through without effect, and a later duplicate
                // overrides an earlier one.
                if (value != null)
                {
                    switch (id)
                    {
                        // Each case turns its flag on only for the integer 1. For example, "1"
                        // gives true while "0" or "5" gives false, and text such as "yes" throws
                        // FormatException under the invariant culture.
                        case "ConnectionManagers":
                            ConnectionManagers = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ConfigurationSettings":
                            ConfigurationSettings = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        // The id is singular "LogEntryInformation", while the property it sets is
                        // LogEntryInformations.
                        case "LogEntryInformation":
                            LogEntryInformations = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ProjectParameters":
                            ProjectParameters = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ControlFlowDiagrams":
                            ControlFlowDiagrams = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "DataFlowDiagrams":
                            DataFlowDiagrams = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "EventHandlers":
                            EventHandlers = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "Executables":
                            Executables = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "LogProviders":
                            LogProviders = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "PrecedenceConstraints":
                            PrecedenceConstraints = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "Variables":
                            Variables = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "SystemVariables":
                            SystemVariables = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "IncludePackageSource":
                            IncludePackageSource = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
