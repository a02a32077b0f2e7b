/*
 * Maps a PackageMetaData element: an SSIS-qualified Name attribute, plus Properties and Parameters
 * wrappers whose items come from Property and Parameter elements.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel {
    public class PackageMetaDataModel {
        [XmlAttribute("Name", Form = XmlSchemaForm.Qualified, Namespace = SsisProjectModel.SsisNamespace)]
        public string Name { get; set; }

        /// <summary>
        /// Each Property child inside the Properties wrapper becomes one SsisPropertyModel, with
        /// both element names qualified by the SSIS namespace.
        /// </summary>
        [XmlArray("Properties", Namespace = SsisProjectModel.SsisNamespace)]
        [XmlArrayItem("Property", Namespace = SsisProjectModel.SsisNamespace)]
        public List<SsisPropertyModel> Properties { get; set; }

        [XmlArray("Parameters", Namespace = SsisProjectModel.SsisNamespace)]
        [XmlArrayItem("Parameter", Namespace = SsisProjectModel.SsisNamespace)]
        public List<SsisParameterModel> Parameters { get; set; }
    }
}
