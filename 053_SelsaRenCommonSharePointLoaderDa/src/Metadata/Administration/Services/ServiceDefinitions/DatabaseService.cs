/*
 * Extends WindowsService for a database service whose Instances list holds DatabaseServiceInstance
 * entries. LoadTopology runs the inherited one-argument loader for spObject, then assigns
 * Instances from ServiceHelper.InitInstances.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Services.Instances;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class DatabaseService : WindowsService
    {
        #region Constructors

        public DatabaseService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// Overridden to carry Topology and Ignore on this type; only code in the assembly can set
        /// it.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<ServiceInstanceMetadata> Instances { get; internal set; }

        #endregion



        #region Functions

        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject);

            Instances = ServiceHelper.InitInstances<DatabaseServiceInstance>(spObject);

        }
        #endregion
    }
}
