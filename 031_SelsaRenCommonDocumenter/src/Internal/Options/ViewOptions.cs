using System;
using System.Xml;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal.Options
{
    /// <summary>
    /// Holds the view report switches plus nested index options. Properties and Permissions come
    /// from the base class.
    /// </summary>
    internal class ViewOptions : PermissionPropertiesOptions
    {
        #region View options' properties

        /// <summary>
        /// Gets a value indicating whether view columns are on
        /// </summary>
        public bool Columns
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
        /// Gets a value indicating whether explicit statistics are on
        /// </summary>
        public bool ExplicitStatistics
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
        /// Gets a value indicating whether view indexes are on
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
        /// Gets a value indicating whether statistics are on
        /// </summary>
        public bool Statistics
        {
            get;
            private set;
        }

        #endregion

       #region Methods

        /// <summary>
        /// Imports view options from the given xml node
        /// </summary>
        /// <param name="optionNode">The xml node to import options from</param>
        public void ImportFromXml(XmlNode optionNode)
        {
            // Every child must be an element with an "id" attribute. Otherwise reading the
            // attribute throws.
            foreach (XmlNode node in optionNode.ChildNodes)
            {
                string id = node.Attributes["id"].Value;
                XmlAttribute attribute = node.Attributes["val"];
                string value = attribute == null ? null : attribute.Value;
                // This check applies to the nested "Index" entry too, so an index node without
                // "val" is skipped. Other entries missing "val" keep their current flag.
                if (value != null)
                {
                    // Unknown ids fall through without effect, and for repeated ids the last one
                    // decides.
                    switch (id)
                    {
                        case "ViewProperties":
                            // Flags are on only for the integer 1. For example, "1" gives true and
                            // "3" gives false, and non-numeric text throws FormatException.
                            Properties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ViewColumns":
                            Columns = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ViewPermissions":
                            Permissions = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        // The id "ViewOptions" maps to OptionsSection.
                        case "ViewOptions":
                            OptionsSection = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ViewStatistics":
                            Statistics = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ViewExplicitStatistics":
                            ExplicitStatistics = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ViewIndexes":
                            Indexes = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ViewExplicitIndexes":
                            ExplicitIndexes = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        case "ViewExtendedProperties":
                            ExtendedProperties = int.Parse(value, CultureInfo.InvariantCulture) == 1;
                            break;
                        // The view reads its nested index options from the id "Index", while
                        // tables use "Indexes". The node itself is forwarded so the index options
                        // can read its children.
                        case "Index":
                            m_optionsIndex.ImportFromXml(node);
                            break;
                    }
                }
            }
        }

        #endregion

        #region Members                                                             

        /// <summary>
        /// One readonly instance per view; every "Index" entry imports into it.
        /// </summary>
        private readonly OptionsIndex m_optionsIndex = new OptionsIndex();

        #endregion
    }
}                                                                                  
