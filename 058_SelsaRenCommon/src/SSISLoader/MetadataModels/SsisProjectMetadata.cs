/*
 * Plain holder for three project-level values read as text: the deployment model, the product
 * version and the schema version.
 */
namespace SelsaRen.Common.SsisLoader.MetadataModels
{
    public class SsisProjectMetadata
    {
        #region Properties

        public string DeploymentModel
        {
            get;
            set;
        }

        public string ProductVersion
        {
            get;
            set;
        }

        public string SchemaVersion
        {
            get;
            set;
        }

        #endregion
    }
}
