/*
 * Holds forms service settings as plain properties: int timeouts and limits, bool switches for
 * data connections, view state and browser forms, and lists of data connection files, exempt user
 * agents and form templates. The constructor only hands spObject to ServiceMetadata, and nothing
 * in this class assigns the properties. Their internal setters restrict writes to this assembly.
 * There is no LoadTopology override, so topology loading is the inherited one.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.FormsService;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class FormsService : ServiceMetadata
    {
        #region Constructors

        public FormsService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties

        public int ActiveSessionsTimeout { get; internal set; }

        public bool AllowEmbeddedSqlForDataConnections { get; internal set; }

        public bool AllowUdcAuthenticationForDataConnections { get; internal set; }

        public bool AllowUserFormBrowserEnabling { get; internal set; }

        public bool AllowUserFormBrowserRendering { get; internal set; }

        public bool AllowUserFormCrossDomainDataConnections { get; internal set; }

        public bool AllowViewState { get; internal set; }

        /// <summary>
        /// Nothing in this class initializes this list or the two lists after it.
        /// </summary>
        public List<DataConnectionFile> DataConnectionFiles { get; internal set; }

        public int DefaultDataConnectionTimeout { get; internal set; }

        public List<PersistedBaseItem> ExemptUserAgents { get; internal set; }

        public  List<FormTemplate> FormTemplates { get; internal set; }

        public int MaxDataConnectionResponseSize { get; internal set; }

        public int MaxDataConnectionTimeout { get; internal set; }

        public int MaxPostbacksPerSession { get; internal set; }

        public int MaxSizeOfFormSessionState { get; internal set; }

        public int MaxUserActionsPerPostback { get; internal set; }

        public bool RequireSslForDataConnections { get; internal set; }

        public int ViewStateThreshold { get; internal set; }

        #endregion

    }
}
