/*
 * Holds the settings of a Word conversion service application and its single database. The
 * constructor only passes spObject to the base, and no shown code sets the conversion properties.
 * LoadDatabases resets Databases, looks up the database named Database for the given service id,
 * stores it in both Database and the list when found, and logs rather than rethrows a lookup
 * failure.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Corrector;
using SelsaRen.Common.SharePointLoader.Data.Adapter;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Word;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
    public class WordServiceApplication : IisWebServiceApplication
    {
        public WordServiceApplication(object spObject) : base(spObject)
        {

        }
        public int ConversionsPerInstance { get; internal set; }
        public TimeSpan ConversionTimeout { get; internal set; }
        public bool DisableBinaryFileScan { get; internal set; }
        public bool DisableEmbeddedFonts { get; internal set; }
        public int MaximumConversionAttempts { get; internal set; }
        public TimeSpan MaximumConversionTime { get; internal set; }
        public int MaximumMemoryUsage { get; internal set; }
        public int RecycleProcessThreshold { get; internal set; }
        public TimeSpan TimerJobFrequency { get; internal set; }
        public int TotalActiveProcesses { get; internal set; }
        public bool UseFontEmbeddingSettingsForFixedFormats { get; internal set; }

        public WordServiceFormats WordServiceFormats { get; internal set; }

        public override void LoadDatabases(Guid serviceId)
        {
            Databases = new List<DatabaseMetadata>();

            try
            {
                // Database is assigned even when the lookup returns null, so a missing database
                // clears any earlier value while Databases stays empty.
                Database = ServiceHelper.InitDatabase(serviceId, Id, "Database");

                if (Database != null)
                {
                    Databases.Add(Database);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Failed to load databases for WordServiceApplication");
                Logger.Exception(e);
            }
        }
    }
}
