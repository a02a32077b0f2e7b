/*
 * Extends WindowsService with named numeric settings and the SQL database roles for its identity,
 * and adds no loading logic.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ProjectService;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class ProjectQueueService : WindowsService
    {
        #region Constructors

        public ProjectQueueService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// A list of pairs rather than a dictionary, so duplicate names are allowed and insertion
        /// order is kept.
        /// </summary>
        public List<KeyValuePair<string, int>> Settings { get; internal set; }

        public List<SqlDatabaseRole> SqlRolesTheIdentityMustBeIn { get; internal set; }

        #endregion
    }
}
