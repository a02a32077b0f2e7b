/*
 * Adds three data properties to WindowsService and no loading logic: per-user session counts,
 * named numeric settings, and the SQL database roles that the identity must be in.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ProjectService;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class ProjectCalcService : WindowsService
    {
        #region Constructors

        public ProjectCalcService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties
        /// <summary>
        /// Because this is a Dictionary, each Guid key has exactly one count.
        /// </summary>
        public Dictionary<Guid, int> CurrentSessionsPerUser { get; internal set; }

        /// <summary>
        /// Pairs kept in a list preserve their order and allow a setting name to repeat, which a
        /// dictionary would not.
        /// </summary>
        public List<KeyValuePair<string, int>> Settings { get; internal set; }

        public List<SqlDatabaseRole> SqlRolesTheIdentityMustBeIn { get; internal set; }

        #endregion

    }
}
