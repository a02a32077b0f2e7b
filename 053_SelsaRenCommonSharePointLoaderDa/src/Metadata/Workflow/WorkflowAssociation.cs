using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Workflow;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Workflow
{
    /// <summary>
    /// Association of the workflow to the list/library
    /// </summary>
    public class WorkflowAssociation : AutoSerializingBaseItem
    {
        /// <summary>
        /// Only the task list content type ID is copied here. Any object that is not an
        /// SPWorkflowAssociation leaves it null.
        /// </summary>
        public WorkflowAssociation(object spObject) : base(spObject)
        {
            SPWorkflowAssociation wfa = spObject as SPWorkflowAssociation;
            if (wfa != null)
            {
                TaskListContentTypeId = wfa.TaskListContentTypeId.ToString();
            }
        }


        /// <summary>Gets the base workflow template associated with this workflow association.</summary>
        /// <returns>The base workflow template.</returns>
        public WorkflowTemplate BaseTemplate { get; internal set; }
        /// <summary>Gets the item that the association is made upon.</summary>
        /// <returns>The parent item for the workflow association. This can be a SPList, SPContentType, or SPWeb object.</returns>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object Item { get; set; }
        /// <summary>Gets the content type that the association is made upon.</summary>
        /// <returns>The parent content type.</returns>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object ParentContentType { get; set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object ParentList { get; set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object ParentSite { get; set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object ParentWeb { get; set; }
        /// <summary>
        /// Permissions the association needs in order to be started by hand.
        /// </summary>
        public BasePermissions PermissionsManual { get; internal set; }
        /// <summary>Gets the content type ID of the task list where tasks associated with this workflow association will be stored.</summary>
        /// <returns>The content type ID of the task list.</returns>
        [Ignore]
        public string TaskListContentTypeId { get; internal set; }
        }
    }
