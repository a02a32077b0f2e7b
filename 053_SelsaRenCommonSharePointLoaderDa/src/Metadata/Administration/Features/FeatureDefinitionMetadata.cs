using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Microsoft.SharePoint.Administration;

using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features
{
    //
    // Summary:
    //     Represents a definition of a feature.
    public class FeatureDefinitionMetadata : PersistedBaseItem
    {
        /// <summary>
        /// The object must be an SPFeatureDefinition. Any other type makes the cast below throw
        /// InvalidCastException, and the whole construction fails.
        /// </summary>
        internal FeatureDefinitionMetadata(object spObject) : base(spObject)
        {
            // Creates an empty list first so Properties is never null, even though
            // InitializeProperties replaces it straight away.
            Properties = new List<FeaturePropertyMetadata>();
            var spf = (SPFeatureDefinition)spObject;

            // Properties are read before Version and Title, so a failure while reading the title
            // cannot leave them unset.
            InitializeProperties(spf);

            Version = spf.Version;

            // A failure to read the title is swallowed, and Title stays null while the rest of the
            // object is still built.
            try
            {
                // The current culture is used only when the feature supports it; otherwise the
                // invariant culture is used, so some title is still requested.
                CultureInfo culture = spf.SupportsLanguage(CultureInfo.CurrentCulture) ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
                Title = spf.GetTitle(culture);
            }
            catch
            {
            }
        }

        //
        // Summary:
        //     Gets a value that indicates whether to activate this feature when the site master
        //     setting changes.
        //
        // Returns:
        //     ActivateFeatureOnSiteMaster
        public ActivateFeatureOnSiteMaster ActivateOnSiteMaster { get; internal set; }

        //
        // Summary:
        //     Gets the list of feature dependencies of the feature definition.
        //
        // Returns:
        //     System.Collections.Generic.List<FeatureDependency>
        public List<FeatureDependency> ActivationDependencies { get; internal set; }

        //
        // Summary:
        //     Gets a value that indicates whether the feature will appear in lists of activated
        //     features.
        //
        // Returns:
        //     System.Boolean
        public bool Hidden { get; internal set; }

        //
        // Summary:
        //     Gets a value that indicates whether the feature is active.
        //
        // Returns:
        //     System.Boolean
        public bool IsActive { get; internal set; }

        //
        // Summary:
        //     Gets a value that indicates whether the feature was not deployed as part of a
        //     full trust farm solution.
        //
        // Returns:
        //     System.Boolean
        public bool IsCustom { get; internal set; }

        //
        // Summary:
        //     Gets the list of properties from the feature definition.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPFeatureProperty
        [Data.Ignore]
        public List<FeaturePropertyMetadata> Properties { get; internal set; }

        //
        // Summary:
        //     Gets the scope of activation of the feature.
        //
        // Returns:
        //     Microsoft.SharePoint.Administration.SPFeatureScope
        public FeatureScope Scope { get; internal set; }

        //
        // Summary:
        //     Gets the GUID that identifies the feature definition.
        //
        // Returns:
        //     System.Guid
        public System.Guid SolutionId { get; internal set; }

        //
        // Summary:
        //     Gets the name of the feature file saved in C:\Program Files\Common Files\Microsoft
        //     Shared\web server extensions [Version]\Template\FEATURES. When the feature is
        //     part of a solution, this name is customized, so that the solution is bound to
        //     the feature.
        //
        // Returns:
        //     System.String
        public string SolutionName { get; internal set; }

        //
        // Summary:
        //     Gets the title of the feature definition.
        //
        // Returns:
        //     System.String
        [Data.Ignore]
        public string Title { get; internal set; }

        //
        // Summary:
        //     Gets the version of the feature definition.
        //
        // Returns:
        //     System.Version
        [Data.Ignore]
        public System.Version Version { get; internal set; }

        /// <summary>
        /// Builds a new list holding one entry per raw property, in the order the definition
        /// enumerates them. Any list already present is discarded.
        /// </summary>
        private void InitializeProperties(SPFeatureDefinition feature)
        {
            Properties = new List<FeaturePropertyMetadata>();
            foreach (object featureProperty in feature.Properties)
            {
                Properties.Add(new FeaturePropertyMetadata(featureProperty));
            }
        }
    }
}
