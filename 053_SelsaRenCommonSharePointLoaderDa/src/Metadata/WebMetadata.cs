using SelsaRen.Common.SharePointLoader.Code.Resources;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Alerts;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Site;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.ContentTypes;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Workflow;
using SelsaRen.Common.SharePointLoader.Data.Settings.Language;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    /// <summary>
    /// Metadata for SPWeb
    /// </summary>
    public class WebMetadata : BaseMetadata
    {
        #region Constructors

        /// <summary>
        /// Builds the web's metadata from an SPWeb. A null web leaves only an empty Properties
        /// dictionary and a null PushNotificationSubscribers list.
        /// </summary>
        internal WebMetadata(object spObject) : base(spObject)
            {
            Properties = new Dictionary<object, object>();
            // A direct cast, so an object that is not an SPWeb throws InvalidCastException here
            // instead of yielding null.
            SPWeb spWeb = (SPWeb)spObject;
            if (spWeb != null)
                {
                // Copies the property bag into a new dictionary. Keys are assumed unique; a
                // repeated key would make Add throw.
                foreach (string key in spWeb.Properties.Keys)
                    {
                    Properties.Add(key, spWeb.Properties[key]);
                    }
                // Push notification subscribers
                PushNotificationSubscribers = new List<SelsaRen.Common.SharePointLoader.Data.Metadata.Web.PushNotificationSubscriber>();
                // Errors while reading subscribers are swallowed, so the list can stay empty or be
                // only partly filled without any signal.
                try
                    {
                    foreach (object pns in spWeb.PushNotificationSubscribers)
                        {
                        // Each subscriber is wrapped in its own metadata object, so later code
                        // does not keep the live SharePoint object.
                        SelsaRen.Common.SharePointLoader.Data.Metadata.Web.PushNotificationSubscriber pns_md = new SelsaRen.Common.SharePointLoader.Data.Metadata.Web.PushNotificationSubscriber(pns);
                        PushNotificationSubscribers.Add(pns_md);
                        }
                    }
                catch { }
                }
            }
        #endregion
        #region Properties

        /// <summary>Alerts defined in the web site</summary>
        public List<Alert> Alerts { get; internal set; }
        /// <summary>
        /// Collection of all AVAILABLE properties of the web
        /// </summary>
        public Hashtable AllProperties { get; internal set; }
        /// <summary>
        /// Roles of the current user in the web site
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object AllRolesForCurrentUser { get; set; }
        /// <summary>
        /// Collection of users in the website
        /// </summary>
        [Topology]
        internal List<User> AllUsers { get; set; }
        /// <summary>
        /// Default permissions in the web site, as represented by the object model
        /// </summary>
        public BasePermissions AnonymousPermMask64 { get; internal set; }
        /// <summary>
        /// Anonymous access state of the web site
        /// </summary>
        public WebAnonymousState AnonymousState { get; internal set; }
        /// <summary>
        /// The app database storage state of the web.
        /// </summary>
        public AppDatabaseStorageState AppDatabaseStorageState { get; internal set; }
        /// <summary>
        /// Default page indexing mode.
        /// </summary>
        public WebASPXPageIndexMode ASPXPageIndexMode { get; internal set; }
        /// <summary>
        /// The groups associated to the web. Will return valid value only if the web has unique permissions.
        /// </summary>
        public List<Group> AssociatedGroups { get; internal set; }
        /// <summary>
        /// The group associated to the web for Members. Will return valid value only if the web has unique permissions.
        /// </summary>
        public Group AssociatedMemberGroup { get; internal set; }
        /// <summary>
        /// The group associated to the web for Owners. Will return valid value only if the web has unique permissions.
        /// </summary>
        public Group AssociatedOwnerGroup { get; internal set; }
        /// <summary>
        /// The group associated to the web for Visitors. Will return valid value only if the web has unique permissions.
        /// </summary>
        public Group AssociatedVisitorGroup { get; internal set; }
        public Audit Audit { get; internal set; }
        /// <summary>
        /// The authentication Mode.
        /// </summary>
        public AuthenticationMode AuthenticationMode { get; internal set; }
        /// <summary>
        /// The author of the item.
        /// </summary>
        public User Author { get; internal set; }
        /// <summary>
        /// Available content types for the web site
        /// </summary>
        [Ignore]
        [Topology]
        public List<ContentTypeMetadata> AvailableContentTypes { get; set; }
        /// <summary>
        /// Available fields for the web site
        /// </summary>
        [Ignore]
        public List<FieldMetadata> AvailableFields { get; internal set; }       
        /// <summary>
        /// Web data for Forms Services List component
        /// </summary>
        public Dictionary<string, object> ClientFormWebData { get; internal set; }
        /// <summary>
        /// Numeric configuration of the web template. WebTemplateFriendlyName joins it to
        /// WebTemplate after a '#'.
        /// </summary>
        public short Configuration { get; internal set; }
        /// <summary>
        /// Content types in the website
        /// </summary>
        [Ignore]
        [Topology]
        public List<ContentTypeMetadata> ContentTypes { get; internal set; }
        /// <summary>
        /// Metadata change token
        /// </summary>
        public ChangeToken CurrentChangeToken { get; internal set; }
        /// <summary>
        /// The "current" user, the user the page is obtained as    
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal User CurrentUser { get; set; }
        /// <summary>
        /// The "Data Leakage Prevention" status information.
        /// </summary>
        public BaseMetadata DataLeakagePreventionStatusInfo { get; internal set; }
        public DataRetrievalServicesSettings DataRetrievalServicesSettings { get; internal set; }
        public UserResource DescriptionResource { get; internal set; }
        public List<BaseMetadata> DocTemplates { get; internal set; }
        /// <summary>
        /// The effective permissions on the Web site for the current user. 
        /// </summary>
        public BasePermissions EffectiveBasePermissions { get; internal set; }
        public List<EventReceiverDefinition> EventReceivers { get; internal set; }
        /// <summary>
        /// Features definition for web. This is the collection available in the SPFarm object (this web has access to it since it has certain permissions)
        /// </summary>
        [Topology]
        public List<FeatureDefinitionMetadata> FeatureDefinitions { get; internal set; }
        public List<FeatureMetadata> Features { get; internal set; }
        /// <summary>
        /// The collection of a Web's fields. 
        /// </summary>
        [Ignore]
        public List<FieldMetadata> Fields { get; internal set; }
        public List<BaseMetadata> FieldTypeDefinitionCollection { get; internal set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal List<object> Files { get; set; }
        /// <summary>
        /// The first ancestor in the hierarchy that has distinct permissions. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        [Obsolete]
        internal object FirstUniqueAncestor { get; set; }
        /// <summary>
        /// The first site collection-scoped object that has distinct permissions in the hierarchy
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object FirstUniqueAncestorSecurableObject { get; set; }
        [Topology]
        public WebMetadata FirstUniqueAncestorWeb { get; internal set; }
        [Topology]
        public WebMetadata FirstUniqueRoleDefinitionWeb { get; internal set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal List<object> Folders { get; set; }
        public List<Group> Groups { get; internal set; }
        public Guid ID { get; internal set; }
        public List<string> IndexedPropertyKeys { get; internal set; }
        [Ignore]
        [Topology]
        public List<SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists.ListMetadata> Lists { get; internal set; }
        /// <summary>
        /// List templates defined for the site level
        /// </summary>
        public List<ListTemplate> ListTemplates { get; internal set; }
        public CultureInfo Locale { get; internal set; }
        [Topology]
        public List<Module> Modules { get; internal set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object Navigation { get; set; }
        [Topology]
        public WebMetadata ParentWeb { get; internal set; }
        public Guid ParentWebId { get; internal set; }
        /// <summary>
        /// The collection of a SPWeb object's role assignments. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        [Obsolete("Use the RoleAssignments property instead")]
        internal List<object> Permissions { get; set; }
        /// <summary>
        /// Filled in the constructor from the web's property bag. Keys and values keep the types
        /// the object model returns.
        /// </summary>
        [Ignore]
        public Dictionary<object, object> Properties { get; internal set; }
        /// <summary>
        /// Created only when a web is passed to the constructor; stays null otherwise.
        /// </summary>
        [Ignore]
        public List<PushNotificationSubscriber> PushNotificationSubscribers { get; internal set; }
        [Topology]
        public List<RecycleBinItem> RecycleBin { get; internal set; }
        public RegionalSettings RegionalSettings { get; internal set; }
        /// <summary>
        /// Reusable access control list of the web
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object ReusableAcl { get; set; }
        /// <summary>
        /// The role assignment collection for the SPWeb object. 
        /// </summary>
        [Ignore]
        [Topology]
        public List<RoleAssignment> RoleAssignments { get; internal set; }
        public List<RoleDefinition> RoleDefinitions { get; internal set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        [Obsolete("Not used in SharePoint 2010/2013/2016")]
        internal List<object> Roles { get; set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object RootFolder { get; set; }
        [Topology]
        public SiteMetadata Site { get; internal set; }
        public List<User> SiteAdministrators { get; internal set; }
        public List<Group> SiteGroups { get; internal set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal List<object> SiteUserInfoList { get; set; }
        [Topology]
        public List<User> SiteUsers { get; internal set; }
        [Topology]
        public List<UserSolution> Solutions { get; internal set; }
        public List<CultureInfo> SupportedUICultures { get; internal set; }
        public ThemeInfo ThemeInfo { get; internal set; }
        public string Title { get; internal set; }
        public UserResource TitleResource { get; internal set; }
        public CultureInfo UICulture { get; internal set; }
        public int UIVersion { get; internal set; }
        /// <summary>
        /// Gets the URL for the Web site.
        /// </summary>
        public string Url { get; internal set; }
        public List<UserCustomAction> UserCustomActions { get; internal set; }
        public List<UserResource> UserResources { get; internal set; }
        /// <summary>
        /// Gets the users who are members of the Web site
        /// </summary>
        [Topology]
        public List<User> Users { get; internal set; }
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal List<object> ViewStyles { get; set; }
        [Topology]
        public List<WebMetadata> Webs { get; internal set; }
        public string WebTemplate { get; internal set; }
        public string WebTemplateFriendlyName
            {
            get
                {
                // Lookup key of template name, '#' and configuration. For example WebTemplate
                // "STS" with Configuration 0 gives "STS#0".
                string key = WebTemplate + "#" + Configuration.ToString();
                // When the key is not in the known-templates table, the raw key itself is returned
                // as the friendly name.
                if (SelsaRen.Common.SharePointLoader.Code.Resources.WebTemplatesInfo.AllTemplates.ContainsKey(key))
                    key = SelsaRen.Common.SharePointLoader.Code.Resources.WebTemplatesInfo.AllTemplates[key];
                return key;
                }
            }
        [Ignore]
        [Topology]
        public List<WorkflowAssociation> WorkflowAssociations { get; internal set; }
        /// <summary>
        /// Gets all workflows in the current SPWeb site.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal List<object> Workflows { get; set; }
        [Ignore]
        [Topology]
        public List<WorkflowTemplate> WorkflowTemplates { get; internal set; }
        #endregion
        #region Methods
        /// <summary>
        /// Topology-level initialization
        /// </summary>
        public override void LoadTopology(object spObject)
            {
            // The base load runs first. ProcessFeatureDefinitions adds to FeatureDefinitions, so
            // that list must exist before this point.
            base.LoadTopology(spObject);
            // Additional loading
            ProcessFeatureDefinitions(spObject as SPWeb);

            }
        /// <summary>
        /// Fills FeatureDefinitions with every web-scoped feature definition in the local farm. It
        /// then flags each one as custom when a farm solution deploys it, and as active when this
        /// web has it turned on. The web must not be null.
        /// </summary>
        private void ProcessFeatureDefinitions(SPWeb web)
            {
            // Web features - the ones that are available on this SharePoint farm
            SPFarm farm = SPFarm.Local;
            // Reads the farm-wide collection, so the same definitions are added for every web.
            // Nothing here clears the list first, so a second call would add duplicates.
            foreach (SPFeatureDefinition f in farm.FeatureDefinitions)
                {
                if (f.Scope != SPFeatureScope.Web) continue; //process only web scoped ones
                FeatureDefinitions.Add(new SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features.FeatureDefinitionMetadata(f));
                }
            // Determine basic properties for the web feature definitions
            foreach (SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features.FeatureDefinitionMetadata feature in FeatureDefinitions)
                {
                // The flags are reset on every entry before they are worked out again, so values
                // from an earlier pass do not carry over.
                feature.IsCustom = false; //reset the flag
                feature.IsActive = false;
                feature.SolutionName = string.Empty;
                // An empty SolutionId means no solution deployed the definition; it stays
                // non-custom and its SolutionName stays empty.
                if (feature.SolutionId != Guid.Empty)
                    {
                    SPSolution sol = farm.Solutions[feature.SolutionId];
                    // A solution ID that no longer resolves in the farm leaves the feature marked
                    // as non-custom.
                    if (sol != null)
                        {
                        feature.IsCustom = true; //this feature is deployed (+may be) by a solution
                        feature.SolutionName = sol.Name;
                        }
                    }
                // Active means the feature is turned on in this web's own feature collection.
                if (web.Features[feature.Id] != null)
                    feature.IsActive = true;
                }
            }
        #endregion
        }
    }
