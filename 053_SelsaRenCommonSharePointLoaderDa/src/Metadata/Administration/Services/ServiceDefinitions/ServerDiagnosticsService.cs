/*
 * Adds to ServiceMetadata a list of diagnostics areas and a uint-keyed string table, with no
 * loading logic of its own.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.DiagnosticsService;
using Microsoft.SharePoint.Idic;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions
{
    public class ServerDiagnosticsService : ServiceMetadata
    {
        #region Constructors

        public ServerDiagnosticsService(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties

        public List<DiagnosticsArea> Areas { get; internal set; }

        /// <summary>
        /// Holds one string per uint key; adding a duplicate key to a Dictionary throws.
        /// </summary>
        public Dictionary<uint, string> CEIPQoSExtractCriterias { get; internal set; }

        #endregion
    }
}
