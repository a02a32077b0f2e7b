/*
 * Describes a workflow service definition whose Applications are built as IisWebServiceApplication
 * entries, the same element type that IisWebService uses, although this class derives from
 * ServiceMetadata directly. LoadTopology runs the base loader with includeApplications false, then
 * assigns the list from ServiceHelper.InitApplications.
 */
using SelsaRen.Common.SharePointLoader.Code.Helper;
using Microsoft.SharePoint.Workflow;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class WorkflowService : ServiceMetadata
    {
        #region Constructors

        public WorkflowService(object spObject) : base(spObject)
        {

        }

        /// <summary>
        /// Redeclared for this type's Topology and Ignore attributes; only code in the assembly can
        /// set it.
        /// </summary>
        [Topology]
        [Ignore]
        public override List<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.ServiceApplication> Applications { get; internal set; }


        #endregion

        #region Functions

        public override void LoadTopology(object spObject)
        {
            // Runs before the assignment below, so the IisWebServiceApplication list is what
            // Applications holds afterwards.
            base.LoadTopology(spObject, false);
            Applications = ServiceHelper.InitApplications<SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications.IisWebServiceApplication>(spObject);
        }
        #endregion

    }
}
