/*
 * Holds a snapshot of one site collection. The constructor takes an SPSite, picks administration
 * or ordinary web application metadata and copies the site's usage counters. LockStatus is
 * computed on read from the three nullable lock flags. LoadTopology runs the base load and then
 * lists the farm's site-scoped feature definitions, marking each as custom and/or active for this
 * site.
 */
#region

#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Quota;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Instances;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Site;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
#endregion

#endregion

namespace SelsaRen.Common.SharePointLoader.Data.Metadata
{
    public class SiteMetadata : BaseMetadata
    {
        internal SiteMetadata(object spObject) : base(spObject)
        {
            // A direct cast, so spObject must be a non-null SPSite; any other type throws before
            // anything is set.
            SPSite site = (SPSite)spObject;

            // The administration subtype is tested first so Central Administration sites get
            // AdministrationWebApplicationMetadata; every other site gets the plain
            // WebApplicationMetadata.
            if (site.WebApplication is SPAdministrationWebApplication)
            {
                WebApplication = new AdministrationWebApplicationMetadata(site.WebApplication);
            }
            else
            {
                WebApplication = new WebApplicationMetadata(site.WebApplication);
            }

            // The counters are written into the existing Usage object rather than a new one, so
            // Usage must already be non-null at this point.
            Usage.Bandwidth = site.Usage.Bandwidth;
            Usage.DiscussionStorage = site.Usage.DiscussionStorage;
            Usage.Hits = site.Usage.Hits;
            Usage.Storage = site.Usage.Storage;
            Usage.Visits = site.Usage.Visits;
        }

        public AdministrationSiteType AdministrationSiteType { get; internal set; }
        public List<User> Administrators { get; internal set; }
        public ScriptSafeExternalEmbedding AllowExternalEmbedding { get; internal set; }

        [Topology]
        public List<WebMetadata> AllWebs { get; internal set; }

        public BasePermissions ApplicationRightsMask { get; internal set; }
        public Audit Audit { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal Dictionary<object, object> Cache { get; set; }

        [Topology]
        public ContentDatabase ContentDatabase { get; internal set; }

        public ChangeToken CurrentChangeToken { get; internal set; }
        public BasePermissions DenyPermissionsMask { get; internal set; }
        public List<EventReceiverDefinition> EventReceivers { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        [Obsolete("Use RemoteBlobStorageSettings instead")]
        internal object ExternalBinaryIds { get; set; }

        [Topology]
        public List<FeatureDefinitionMetadata> FeatureDefinitions { get; internal set; }
        public List<Administration.Features.FeatureMetadata> Features { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        [Obsolete("Use SPWebApplication.RightsMask instead")]
        internal object GlobalPermMask { get; set; }

        public Guid ID { get; internal set; }

        /// <summary>
        /// Lock status information for site.
        /// Required as SPSite.ReadOnly property can not be evaluated if access is denied to site.
        /// </summary>
        /// <example>
        /// This property is  computed based upon the following properties:
        /// ReadOnly, ReadLocked, WriteLocked
        /// </example>
        public LockStatus LockStatus
        {
            get
            {
                bool? isReadOnly;
                bool? isReadLocked;
                bool? isWriteLocked;

                // Default return to NoAccess
                LockStatus siteLockStatus = LockStatus.NoAccess;
                isReadOnly = ReadOnly;
                isReadLocked = ReadLocked;
                isWriteLocked = WriteLocked;

                // A single-pass loop used only so that break can end the checks early. The result
                // keeps its NoAccess default unless a later branch sets it.
                do
                {
                    // If any of the three flags has no value, the flags could not be read and the
                    // status stays NoAccess.
                    if (!isReadOnly.HasValue || !isReadLocked.HasValue || !isWriteLocked.HasValue)
                    {
                        {
                            break;
                        }
                    }

                    // All three flags false means Unlocked.
                    if (false == isReadOnly.Value && false == isReadLocked.Value && false == isWriteLocked.Value)
                    {
                        // NOT READONLY AND NOT READLOCKED AND NOT WRITELOCKED = Unlocked
                        siteLockStatus = LockStatus.Unlocked;
                        {
                            break;
                        }
                    }

                    // A write lock gives ReadOnly when the read-only flag is also set, and
                    // AddingContentPrevented otherwise. Cases without a write lock that are not
                    // fully unlocked fall through, for example only ReadLocked true, and return
                    // NoAccess.
                    if (true == isWriteLocked.Value)
                    {
                        // WRITELOCKED
                        siteLockStatus =
                            isReadOnly.Value ? LockStatus.ReadOnly : LockStatus.AddingContentPrevented;
                    }
                }
                while (false);
                return siteLockStatus;
            }
        }

        public User Owner { get; internal set; }
        public Uri PrimaryUri { get; internal set; }
        public Quota Quota { get; internal set; }
        public bool? ReadLocked { get; internal set; }
        public bool? ReadOnly { get; internal set; }

        [Topology]
        public List<RecycleBinItem> RecycleBin { get; internal set; }

        [Topology]
        public WebMetadata RootWeb { get; internal set; }

        public SandboxedCodeActivationCapabilities SandboxedCodeActivationCapability { get; internal set; }
        public Version SchemaVersion { get; internal set; }
        public List<string> ScriptSafeDomains { get; internal set; }
        public List<string> ScriptSafePages { get; internal set; }
        [Topology]
        public SearchServiceInstance SearchServiceInstance { get; internal set; }
        public User SecondaryContact { get; internal set; }
        public SiteSubscriptionMetadata SiteSubscription { get; internal set; }

        [Topology]
        public List<UserSolution> Solutions { get; internal set; }

        public User SystemAccount { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object UpgradeContext { get; set; }

        public SiteUpgradeInfo UpgradeInfo { get; internal set; }
        public Uri UpgradeRedirectUri { get; internal set; }
        public string Url { get; internal set; }

        public UsageInfo Usage { get; internal set; }
        public List<UserCustomAction> UserCustomActions { get; internal set; }

        [Topology]
        public List<User> Users { get; internal set; }

        public UserToken UserToken { get; internal set; }

        [Topology]
        [Ignore]
        public WebApplicationMetadata WebApplication { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object WorkflowManager { get; set; }

        public bool? WriteLocked { get; internal set; }
        public UrlZone Zone { get; internal set; }

        public override void LoadTopology(object spObject)
        {
            base.LoadTopology(spObject);

            // An as-cast, so an object that is not an SPSite reaches ProcessFeatureDefinitions as
            // null.
            ProcessFeatureDefinitions(spObject as SPSite);
        }

        private void ProcessFeatureDefinitions(SPSite site)
        {
            // The farm's definitions are appended to whatever FeatureDefinitions already holds, so
            // the list must exist before this runs. The second loop then resets and re-marks every
            // entry in it, not only the ones just added.
            SPFarm farm = SPFarm.Local;

            //Get custom features in farm
            foreach (SPFeatureDefinition fd in farm.FeatureDefinitions)
            {
                // Only definitions scoped to a site collection are kept; web-, web application-
                // and farm-scoped ones are skipped.
                if (fd.Scope == SPFeatureScope.Site)
                {
                    FeatureDefinitions.Add(new FeatureDefinitionMetadata(fd));
                }
            }
            foreach (FeatureDefinitionMetadata featDef in FeatureDefinitions)
            {
                // Every entry starts as not custom, inactive and with an empty solution name. The
                // checks below can only raise these flags.
                featDef.IsCustom = false;
                featDef.IsActive = false;
                featDef.SolutionName = string.Empty;

                // A definition counts as custom only when it names a solution id and that id is
                // found among the farm's solutions. It then takes that solution's name, while an
                // unknown id leaves it not custom.
                if (featDef.SolutionId != Guid.Empty)
                {
                    SPSolution spsol = farm.Solutions[featDef.SolutionId];

                    if (spsol != null)
                    {
                        featDef.IsCustom = true;

                        featDef.SolutionName = spsol.Name;
                    }
                }

                // Active means the site's feature collection holds an activated feature with the
                // same definition id.
                if (site.Features[featDef.Id] != null)
                {
                    featDef.IsActive = true;
                }
            }
        }
    }
}
