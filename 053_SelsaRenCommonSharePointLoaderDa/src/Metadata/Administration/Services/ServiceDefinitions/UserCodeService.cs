/*
 * Adds to WindowsService lists of blocked solutions, proxy operation types, resource measures,
 * solution validators, tiers and type definitions. It also adds a load balancer, a type definition
 * check level and a local-server flag. There is no loading logic; all values go through internal
 * setters.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserCodeService;
using Microsoft.SharePoint.Administration;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class UserCodeService : WindowsService
    {

        #region

        public UserCodeService(object spObject) : base(spObject)
        {

        }
        #endregion


        #region Properties
        /// <summary>
        /// The lists use two item types: AutoSerializingBaseItem here and for proxy operation types
        /// and type definitions, and PersistedBaseItem for the others.
        /// </summary>
        public List<AutoSerializingBaseItem> BlockedSolutions { get; internal set; }

        public PersistedBaseItem LoadBalancer { get; internal set; }

        public List<AutoSerializingBaseItem> ProxyOperationTypes { get; internal set; }

        public List<PersistedBaseItem> ResourceMeasures { get; internal set; }

        public List<PersistedBaseItem> SolutionValidators { get; internal set; }

        public List<PersistedBaseItem> Tiers { get; internal set; }

        public UserCodeTypeDefinitionCheckLevel TypeDefinitionCheckLevel { get; internal set; }

        public List<AutoSerializingBaseItem> TypeDefinitions { get; internal set; }

        public bool UseLocalServerOnly { get; internal set; }

        #endregion

    }
}
