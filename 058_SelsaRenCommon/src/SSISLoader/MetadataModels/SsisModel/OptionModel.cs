/*
 * Maps a configuration's Options element; most children are kept as plain strings, and
 * ParameterConfigurationValues becomes a list of settings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel {
    public class OptionModel {
        [XmlElement("OutputPath")]
        public string OutputPath { get; set; }

        [XmlElement("ConnectionMappings")]
        public string ConnectionMappings { get; set; }

        [XmlElement("ConnectionProviderMappings")]
        public string ConnectionProviderMappings { get; set; }

        [XmlElement("ConnectionSecurityMappings")]
        public string ConnectionSecurityMappings { get; set; }

        [XmlElement("DatabaseStorageLocations")]
        public string DatabaseStorageLocations { get; set; }

        /// <summary>
        /// Each ConfigurationSetting child inside ParameterConfigurationValues becomes one
        /// ConfigurationSettingModel.
        /// </summary>
        [XmlArray("ParameterConfigurationValues")]
        [XmlArrayItem("ConfigurationSetting")]
        public List<ConfigurationSettingModel> ConfigurationSettings { get; set; }
    }
}
