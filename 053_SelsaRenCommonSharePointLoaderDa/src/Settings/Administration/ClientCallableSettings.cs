/*
 * Wraps client-callable settings and exposes request limits, an execution timeout, logging and
 * validation switches, and three lists: object model types restricted for anonymous callers, proxy
 * libraries, and users with stack traces enabled.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Administration
{
    public class ClientCallableSettings : AutoSerializingBaseItem
    {
        /// <summary>
        /// The constructor is internal, so only this assembly can create an instance.
        /// </summary>
        internal ClientCallableSettings(object spObject) : base(spObject)
        {
        }

        #region Properties

        /// <summary>
        /// Nothing in this type creates the list properties; each stays null until this assembly
        /// assigns it.
        /// </summary>
        public List<ObjectModelType> AnonymousRestrictedTypes { get; internal set; }

        public bool EnableRequestUsage { get; internal set; }

        public bool EnableStackTrace { get; internal set; }

        public bool EnableXsdValidation { get; internal set; }

        public TimeSpan ExecutionTimeout { get; internal set; }

        public bool LogActionsIfHasRequestException { get; internal set; }

        public int MaxObjectPaths { get; internal set; }

        public int MaxResourcesPerRequest { get; internal set; }

        public List<ClientCallableProxyLibrary> ProxyLibraries { get; internal set; }

        public int RequestUsageExecutionTimeThreshold { get; internal set; }

        public int RequestXmlMaxDepth { get; internal set; }

        public List<string>StackTraceEnabledUsers { get; internal set; }
                
        #endregion
    }
}
