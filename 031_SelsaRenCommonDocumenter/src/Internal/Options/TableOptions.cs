using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Holds the table report switches plus nested index options. Properties and Permissions come
    /// from the base class.
    /// </summary>
    internal class TableOptions : PermissionPropertiesOptions
    {
        #region Table options' properties

        /// <summary>
        /// Gets a value indicating whether table checks are on
        /// </summary>
        public bool Checks
        {
            get;
            private set;
        }
    
        /// <summary>
        /// Gets a value indicating whether table columns options are on
        /// </summary>
        public bool Columns
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets a value indicating whether creation options are on
        /// </summary>
        public bool CreationOptions
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets a value indicating whether explicit indexes are on
        /// </summary>
        public bool ExplicitIndexes
        {
            get;
            private set;
        }
   
        /// <summary>
        /// Gets a value indicating whether explicit table realtionships are on
        /// </summary>
        public bool ExplicitRelationships
        {
            get;
            private set;
        }
      
        /// <summary>
        /// Gets a value indicating whether explicit statistics are on
        /// </summary>
        public bool ExplicitStatistics
        {
            get;
            private set;
        }
    
        /// <summary>
        /// Gets a value indicating whether explicit table triggers are on
        /// </summary>
        public bool ExplicitTriggers
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether extended property is on
        /// </summary>
        public bool ExtendedProperties
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether extra attributes are on
        /// </summary>
        public bool ExtraAttributes
        {
            get;
            private set;
        }
       
        /// <summary>
        /// Gets a value indicating whether identity options are on
        /// </summary>
        public bool Identity
        {
            get;
            private set;
        }
      
        /// <summary>
        /// Gets a value indicating whether indexes are on
        /// </summary>
        public bool Indexes
        {
            get;
            private set;
        }
      
        /// <summary>
        /// Gets a value indicating whether options section is on
        /// </summary>
        public bool OptionsSection
        {
            get;
            private set;
        }
    
        /// <summary>
        /// Gets a value indicating whether table realtionships are on
        /// </summary>
        public bool Relationships
        {
            get;
            private set;
        }
      
        /// <summary>
        /// Gets a value indicating whether statistical data analyisis are on
        /// </summary>
        public bool StatisticalDataAnalysis
        {
            get;
            private set;
        }
       
        /// <summary>
        /// Gets a value indicating whether statistics are on
        /// </summary>
        public bool Statistics
        {
            get;
            private set;
        }
       
        /// <summary>
        /// Gets a value indicating whether table triggers are on
        /// </summary>
        public bool Triggers
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Imports table options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Every child must be an element carrying "id". A comment or text node, or a missing
            // "id", throws before any switch is applied.
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // This check also gates the nested "Indexes" entry, so an index node without a
                // "val" attribute is never passed to the index options. Entries with no "val"
                // otherwise keep their current flag.
                if (value != null)
                {
                    // Unknown ids are ignored, and if an id repeats, the last occurrence decides
                    // the flag.
                    switch (id)
                    {
                        case "TableProperties":
                            // Each flag is true only when its value parses to exactly 1, so "2"
                            // means off. Non-numeric text throws FormatException under the
                            // invariant culture.
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableColumns":
                            Columns = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableChecks":
                            Checks = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableIdentity":
                            Identity = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TablePermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        // The id "TableOptions" maps to OptionsSection, not to this class itself.
                        case "TableOptions":
                            OptionsSection = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableCreationOptions":
                            CreationOptions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableStatisticalDataAnalysis":
                            StatisticalDataAnalysis = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        // This id has no "Table" prefix, unlike its neighbours.
                        case "ExtraAttributes":
                            ExtraAttributes = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        // The ids are singular ("TableStatistic", "TableExplicitStatistic") while
                        // the properties are plural.
                        case "TableStatistic":
                            Statistics = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableExplicitStatistic":
                            ExplicitStatistics = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableTriggers":
                            Triggers = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableExplicitTriggers":
                            ExplicitTriggers = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableIndexes":
                            Indexes = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableExplicitIndexes":
                            ExplicitIndexes = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableRelationships":
                            Relationships = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "TableExplicitRelationships":
                            ExplicitRelationships = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        // Here the child node itself is handed to the index options to read its
                        // own children, instead of being parsed as a number.
                        case "Indexes":
                            m_optionsIndex.ImportFromXml(node);
                            break;
                        case "TableExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                    }
                }
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Created once per TableOptions and kept readonly, so every "Indexes" entry imports into
        /// this same instance.
        /// </summary>
        private readonly OptionsIndex m_optionsIndex = new OptionsIndex();

        #endregion
    }
}
