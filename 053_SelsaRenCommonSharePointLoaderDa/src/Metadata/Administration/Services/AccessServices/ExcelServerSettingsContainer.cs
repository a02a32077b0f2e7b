/*
 * Wraps a settings object and copies its public integer properties QueryTimeout and
 * RecoveryPointObjective by reflection. Each read has its own try block, so one failing read does
 * not affect the other. RequireEncryptedUserConnection is not read here and is assigned through
 * its internal setter.
 */
using SelsaRen.Common.SharePointLoader.Code.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.AccessServices
{
    public class ExcelServerSettingsContainer : BaseMetadata
    {
        public ExcelServerSettingsContainer(object spObject)
            : base(spObject)
        {
            try
            {
                var prop = spObject.GetType().GetProperty("QueryTimeout", BindingFlags.Instance | BindingFlags.Public);
                this.QueryTimeout = (int)prop.GetValue(spObject, null);
            }
            catch
            {
                // Fallback for a missing property, a non-int value or a throwing getter: the
                // timeout becomes 60 instead of staying 0.
                this.QueryTimeout = 60;
            }

            try
            {
                var prop = spObject.GetType().GetProperty("RecoveryPointObjective", BindingFlags.Instance | BindingFlags.Public);
                this.RecoveryPointObjective = (int)prop.GetValue(spObject, null);
            }
            catch
            {
                // Same fallback of 60, applied whether or not the QueryTimeout read above
                // succeeded.
                this.RecoveryPointObjective = 60;
            }
        }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal int QueryTimeout { get; set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal int RecoveryPointObjective { get; set; }

        public EncryptedConnectionMode RequireEncryptedUserConnection { get; internal set; }
    }
}
