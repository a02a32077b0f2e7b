/*
 * Shared base class for several service definitions in this folder, adding only ProcessIdentity to
 * ServiceMetadata. It overrides no LoadTopology, so subclasses calling base.LoadTopology reach
 * ServiceMetadata.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Code.Helper.Administration;
using SelsaRen.Common.SharePointLoader.Code.Validators.Services;
using Microsoft.SharePoint.Administration;
using System.Management;
using System.Security.Principal;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class WindowsService : ServiceMetadata
    {
        #region Constructors

        public WindowsService(object spObject) : base(spObject)
        {

        }


        #endregion
        #region Properties

        /// <summary>
        /// Not assigned in this class; the internal setter leaves it to code in the assembly.
        /// </summary>
        public ProcessIdentity ProcessIdentity { get; internal set; }
        #endregion
    }
}
