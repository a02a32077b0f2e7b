/*
 * Holds a domain and a name for one entry; both setters are internal, so code outside this
 * assembly can only read them.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server
{
    public class AdministratorMetadata
    {
        #region Properties

        public string Domain { get; internal set; }
        public string Name { get; internal set; }

        #endregion
    }
}
