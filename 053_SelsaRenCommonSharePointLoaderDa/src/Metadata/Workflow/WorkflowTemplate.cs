using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Workflow;
using System;
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Workflow
{
    /// <summary>
    /// Metadata for a workflow template (SPWorkflowTemplate).
    /// </summary>
    public class WorkflowTemplate : AutoSerializingBaseItem
    {
        /// <summary>
        /// Unlike WorkflowAssociation, there is no type check here: a null or non-template object
        /// throws NullReferenceException on the next line.
        /// </summary>
        internal WorkflowTemplate(object spObject) : base(spObject)
        {
            SPWorkflowTemplate wt = spObject as SPWorkflowTemplate;

            TaskListContentTypeId = wt.TaskListContentTypeId.ToString();
        }
        /// <summary>Gets a GUID representing the base workflow template from which the current workflow is derived.</summary>
        /// <returns>A GUID that represents the base workflow template for the SPWorkflowTemplate object.</returns>
        public Guid BaseId { get; internal set; }
        /// <summary>Gets the description of the workflow template.</summary>
        /// <returns>Workflow template description.</returns>
        public string Description { get; internal set; }
        /// <summary>Gets the GUID of the workflow template.</summary>
        /// <returns>SPWorkflowTemplate GUID.</returns>
        public Guid Id { get; internal set; }
        /// <summary>
        /// True for templates defined declaratively instead of in compiled code.
        /// </summary>
        public bool IsDeclarative { get; internal set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object Item { get; set; }
        public string Name { get; internal set; }
        /// <summary>
        /// Permissions needed to start the workflow by hand.
        /// </summary>
        public BasePermissions PermissionsManual { get; internal set; }
        /// <summary>Gets the content type ID of the task list for tasks associated with this template.</summary>
        /// <returns>The content type ID of the task list as a string.</returns>
        [Ignore]
        public string TaskListContentTypeId { get; internal set; }
    }
}
