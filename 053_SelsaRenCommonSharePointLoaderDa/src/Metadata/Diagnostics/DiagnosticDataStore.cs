/*
 * Models a diagnostic data store as a persisted item that reports whether it is ready. The link to
 * its provider is kept internally as an untyped object, marked Ignore and excluded from coverage.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using Microsoft.SharePoint;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public class DiagnosticDataStore : PersistedBaseItem
    {
        #region Constructors
        public DiagnosticDataStore(Object spObject) : base(spObject) { }
        #endregion


        #region Properties
        public bool IsReady { get; internal set; }

        [ExcludeFromCodeCoverage, Ignore]
        internal object Provider { get; set; }
        #endregion


    }
}
