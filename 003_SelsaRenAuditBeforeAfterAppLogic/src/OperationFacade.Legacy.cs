using System;
using System.Collections.Generic;
using SelsaRen.Audit.BeforeAfter.AppLogic.LegacyConversion;

namespace SelsaRen.Audit.BeforeAfter.AppLogic
{
    /// <summary>
    /// Entry points for the store database and for the audit triggers of the earlier product. Each
    /// legacy call opens its own LegacyAuditDataManager on the given database and disposes it before
    /// returning.
    /// </summary>
    public partial class OperationFacade
    {
        /// <summary>
        /// Creates the store database, or upgrades it when it exists.
        /// </summary>
        public static bool CheckAuditDBAndInstall(string connectionString)
        {
            return BeforeAfterInstaller.CreateOrUpgradeDatabase(connectionString);
        }

        public static bool LegacyAuditInstalled(string connectionString, string database)
        {
            using (var manager = new LegacyAuditDataManager(connectionString, database))
            {
                return manager.DatabaseContainsLegacyAuditStructure();
            }
        }

        /// <summary>
        /// Whether the database holds the earlier product's triggers and audited changes, with the
        /// dates of the first and last change and the number of transactions.
        /// </summary>
        public static void LegacyAuditStatus(string connectionString, string database, out bool legacyDbPresent, out bool dataPresent,
            out DateTimeOffset firstDate, out DateTimeOffset lastDate, out int? itemCount)
        {
            firstDate = DateTimeOffset.MinValue;
            lastDate = DateTimeOffset.MinValue;
            itemCount = null;
            dataPresent = false;
            using (var manager = new LegacyAuditDataManager(connectionString, database))
            {
                legacyDbPresent = manager.DatabaseContainsLegacyAuditStructure();
                if (legacyDbPresent)
                {
                    DateTime? earliest, latest;
                    dataPresent = manager.DatabaseContainsLegacyAuditData(out earliest, out latest, out itemCount);
                    if (earliest.HasValue)
                    {
                        firstDate = earliest.Value;
                    }
                    if (latest.HasValue)
                    {
                        lastDate = latest.Value;
                    }
                }
            }
        }

        public static List<LegacyChangeTransaction> ReadLegacyChangeBatch(long? fromTransactionId, string connectionString, string database)
        {
            using (var manager = new LegacyAuditDataManager(connectionString, database))
            {
                return manager.ReadLegacyTransactionBatch(fromTransactionId);
            }
        }

        public static void CleanLegacyTransactionBatch(long maxTransactionId, string connectionString, string database)
        {
            using (var manager = new LegacyAuditDataManager(connectionString, database))
            {
                manager.CleanLegacyTransactionBatch(maxTransactionId);
            }
        }

        public static void RemoveLegacyAuditArchitecture(string connectionString, string database)
        {
            using (var manager = new LegacyAuditDataManager(connectionString, database))
            {
                manager.RemoveLegacyAuditArchitecture();
            }
        }
    }
}
