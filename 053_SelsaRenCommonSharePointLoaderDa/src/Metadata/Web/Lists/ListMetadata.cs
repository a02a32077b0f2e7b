using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields;
using Microsoft.SharePoint;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists
{
    /// <summary>
    /// List metadata
    /// </summary>
    public class ListMetadata : BaseMetadata
    {
        ///<summary>
        /// Initialize list metadata
        /// </summary>
        /// <param name="spObject">SharePoint object</param>
        public ListMetadata(object spObject) : base(spObject)
        {
            // Fields is created before the type check, so it is never null: a non-list object, or
            // a list without fields, leaves it as an empty list rather than null.
            Fields = new List<FieldMetadata>();
            // Any object that is not an SPList is only handled by the base constructor, which
            // leaves Fields empty and InformationRightsManagementSettings null.
            if (spObject is SPList)
            {
                // A direct cast is enough here because the type test above guarantees the object
                // is an SPList, so this cast cannot throw.
                SPList spList = (SPList) spObject;

                // Get fields metadata
                foreach (SPField field in spList.Fields)
                {
                    // Every field goes through FieldHelper.ResolveField, which picks the metadata
                    // type. Fields are added in the order the list enumerates them, and the list
                    // keeps whatever the helper returns for each one.
                    Fields.Add(FieldHelper.ResolveField(field));
                }

                // Get information rights management settings if list is not Picture library
                if (spList.BaseTemplate != SPListTemplateType.PictureLibrary)
                {
                    // Picture libraries are skipped, so their InformationRightsManagementSettings
                    // stays null. Callers must check for null instead of assuming every list
                    // carries these settings. The settings are wrapped in a plain BaseMetadata
                    // rather than a dedicated type.
                    InformationRightsManagementSettings = new BaseMetadata(spList.InformationRightsManagementSettings);
                }
            }
        }

        /// <summary>
        /// The persisted properties for the alert template
        /// </summary>
        public Administration.PersistedBaseItem AlertTemplate { get; internal set; }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object AllRolesForCurrentUser { get; set; }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] [System.Obsolete("Use the AnonymousPermMask64 property instead")] internal object AnonymousPermMask { get; set; }

        /// <summary>
        /// Retrieves the inheritable anonymous user permissions for the current list.
        /// </summary>
        public Administration.BasePermissions AnonymousPermMask64 { get; internal set; }

        /// <summary>
        /// Gets a Microsoft.SharePoint.SPListAudit object that you can use to manage the auditing policy for the list.
        /// </summary>
        public Site.Audit Audit { get; internal set; }

        /// <summary>
        /// Gets the SPUser object that represents the list creator.
        /// </summary>
        public Security.User Author { get; internal set; }

        /// <summary>
        /// Gets or sets the type of root site list template from which the list is based
        /// </summary>
        public ListTemplateType BaseTemplate { get; internal set; }

        /// <summary>
        /// Gets a BaseType value that indicates the base document or list type from which this list derives.
        /// </summary>
        public BaseType BaseType { get; internal set; }

        /// <summary>
        /// Retrieves the behavior for handling Web browser-enabled files when they are opened in a browser
        /// </summary>
        public Administration.BrowserFileHandling BrowserFileHandling { get; internal set; }

        /// <summary>
        /// Gets the constant representing the calculation options for a column.
        /// </summary>
        public CalculationOptions CalculationOptions { get; internal set; }

        /// <summary>
        /// Dictionary containing keys and respected values from internal DataAccessors.ClientFormList
        /// </summary>
        public Dictionary<string, object> ClientFormListData { get; internal set; }

        /// <summary>
        ///  Returns all the content types available on a SPList.
        /// </summary>
        public List<ContentTypes.ContentTypeMetadata> ContentTypes { get; internal set; }

        /// <summary>
        /// Gets a SPChangeToken object that represents a token that indicates a change to this object
        /// </summary>
        public ChangeToken CurrentChangeToken { get; internal set; }

        /// <summary>
        /// Gets a collection of Microsoft.SharePoint.SPData source objects that contains columns in SharePoint 
        /// list items that are retrieved from source list items in the same site.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object DataSource { get; set; }

        /// <summary>
        /// Gets a DefaultItemOpen constant that specifies whether or not fields in document library files are opened to be edited in a client application
        /// </summary>
        public DefaultItemOpen DefaultItemOpen { get; internal set; }

        /// <summary>
        /// Retrieves the default view for the list associated with the current Web site.
        /// </summary>
        public View.ViewMetadata DefaultView { get; internal set; }

        /// <summary>
        /// Gets a Microsoft.SharePoint.SPUserResource it represents the text that is used for the list description value
        /// </summary>
        public Site.UserResource DescriptionResource { get; internal set; }

        /// <summary>
        /// Gets an integer that indicates who can view draft versions for minor versions when the minor versions 
        /// require approval.
        /// </summary>
        public DraftVisibilityType DraftVersionVisibility { get; internal set; }

        /// <summary>
        /// Gets the minimum permission masks that combine permissions that the current user has through all role 
        /// assignments or through list anonymous access.
        /// </summary>
        public Administration.BasePermissions EffectiveBasePermissions { get; internal set; }

        /// <summary>
        /// Gets the minimum permission masks that contain permissions that the current user has in the clients portion of 
        /// the user interface.
        /// </summary>
        public Administration.BasePermissions EffectiveBasePermissionsForUI { get; internal set; }

        /// <summary>
        /// Gets a Microsoft.SharePoint.SPRoleDefinition object that contains permissions that a user has to 
        /// the folder for which we are checking security.
        /// </summary>
        public Administration.BasePermissions EffectiveFolderPermissions { get; internal set; }

        /// <summary>
        /// Gets a Microsoft.SharePoint.SPRoleDefinition object that contains permissions that a user has to 
        /// the folder for which we are checking security in the clients portion of the user interface.
        /// </summary>
        public Administration.BasePermissions EffectiveFolderPermissionsForUI { get; internal set; }

        /// <summary>
        /// Collects client application code that is defined for a Microsoft.SharePoint.SPList object.
        /// </summary>
        public List<Site.EventReceiverDefinition> EventReceivers { get; internal set; }

        /// <summary>
        /// Collects metadata that is used to optimize query performance for a Microsoft.SharePoint.SPList object.
        /// </summary>
        public List<BaseMetadata> FieldIndexes { get; internal set; }

        /// <summary>
        /// Metadata containing information for a given site, list, or Microsoft.SharePoint.SPFieldIndex object
        /// </summary>
        [Ignore] public List<FieldMetadata> Fields { get; internal set; }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object FirstUniqueAncestor { get; set; }

        /// <summary>
        /// Gets a Microsoft.SharePoint.SPSecurableObject object from which the current object inherits role 
        /// assignments.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object FirstUniqueAncestorSecurableObject { get; set; }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object Folders { get; set; }

        /// <summary>
        /// Collects forms that are defined for a list
        /// </summary>
        public List<Form> Forms { get; internal set; }

        /// <summary>
        /// Collects metadata paths that Microsoft.SharePoint.Administration.SPIndexedPropertyKeys.RootFolderPropertyKey
        /// is set on an editing user interface and for a given document library.
        /// </summary>
        public List<string> IndexedRootFolderPropertyKeys { get; internal set; }

        /// <summary>
        /// Metadata containing information rights management settings for a list according to protection throughout 
        /// various apps within an Office 365 suite to help enterprises to maintain the governance, security, 
        /// and compliance of its documents
        /// </summary>
        [Ignore] public BaseMetadata InformationRightsManagementSettings { get; internal set; }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object Items { get; set; }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object Lists { get; set; }

        /// <summary>
        /// Retrieves the view that will be displayed on a mobile device if the list or document library does not use 
        /// the default view.
        /// </summary>
        public View.ViewMetadata MobileDefaultView { get; internal set; }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object ParentWeb { get; set; }

        /// <summary>
        /// Gets the Microsoft.SharePoint.SPBasePermissions values that represent the level of access that users 
        /// have to this security scope, and the level of access that is inherited by securable objects in this security scope.
        /// </summary>
        /// <remarks>This property is obsolete and was replaced by AnonymousPermMask64.</remarks>
        [ExcludeFromCodeCoverage][Ignore][System.Obsolete] internal object Permissions { get; set; }

        /// <summary>
        /// Do not use. For internal use only.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object ReusableAcl { get; set; }
        
        /// <summary>
        /// Collects security principals that are defined for a securable object
        /// </summary>
        public List<Security.RoleAssignment> RoleAssignments { get; internal set; }

        /// <summary>
        /// Gets a Microsoft.SharePoint.SPFolder object that corresponds to the root folder of 
        /// the current Microsoft.SharePoint.SPList object.
        /// </summary>
        [ExcludeFromCodeCoverage][Ignore] internal object RootFolder { get; set; }

        /// <summary>
        /// The custom properties for all instances of the Short Message System (SMS) template for an alert
        /// </summary>
        public Administration.PersistedBaseItem SmsAlertTemplate { get; internal set; }

        /// <summary>
        /// Gets an Microsoft.SharePoint.SPUserResource object that represents the text that is to be used for 
        /// the list title value.
        /// </summary>
        public Site.UserResource TitleResource { get; internal set; }

        /// <summary>
        /// Collects user actions that are defined for an Microsoft.SharePoint.SPSite object
        /// </summary>
        public List<Site.UserCustomAction> UserCustomActions { get; internal set; }

        /// <summary>
        /// Collects user resource instances that are defined for a given list item, or the root site, 
        /// or a Microsoft.SharePoint.SPWeb object
        /// </summary>
        public List<Site.UserResource> UserResources { get; internal set; }

        /// <summary>
        /// Collects view instances that are available to an Microsoft.SharePoint.SPList object.
        /// </summary>
        public List<View.ViewMetadata> Views { get; internal set; }
        
        /// <summary>
        /// Collects Windows Workflow Foundation (WF) instances that are defined for a list.
        /// </summary>
        public List<Workflow.WorkflowAssociation> WorkflowAssociations { get; internal set; }
    }
}
