/*
 * Two metadata classes form a parent and child pair. An area holds a list of categories, and each
 * category points back to its area through an internal, ignored property. Neither constructor
 * reads anything beyond the base call, so every value arrives through internal setters.
 */
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.DiagnosticsService
{
    public class DiagnosticsArea : BaseMetadata
    {
        public DiagnosticsArea(object spObject)
            : base(spObject)
        {
        }

        /// <summary>
        /// Not created in the constructor, so it stays null until a list is assigned.
        /// </summary>
        public List<DiagnosticsCategory> Categories { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal ServiceDefinitions.ServerDiagnosticsService DiagnosticsService { get; set; }

        public string Name { get; internal set; }
    }

    public class DiagnosticsCategory : BaseMetadata
    {
        public DiagnosticsCategory(object spObject)
            : base(spObject)
        {
        }

        /// <summary>
        /// Back-reference to the parent area. Together with the area's Categories list it forms a
        /// reference cycle.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal DiagnosticsArea Area { get; set; }

        public EventSeverity DefaultEventSeverity { get; internal set; }

        /// <summary>
        /// Uses this project's own TraceSeverity type, written fully qualified, while the event
        /// severities use the SharePoint EventSeverity type.
        /// </summary>
        public SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics.TraceSeverity DefaultTraceSeverity { get; internal set; }

        public EventSeverity EventSeverity { get; internal set; }

        public string Name { get; internal set; }

        public SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics.TraceSeverity TraceSeverity { get; internal set; }
    }
}
