/*
 * Compares the stored audit configs with a new set and sorts the differences into six lists that
 * ApplyConfigJob acts on. SynchronizeAuditConfig pairs configs by AuditConfig.Matches. It then
 * marks every database with an added or removed config as changed. Finally it moves databases that
 * lost all their configs, or that had none before, into their own lists. The properties return the
 * live lists, and nothing clears them, so each instance serves one call.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Maintenance
{
    public class  ConfigChangeCalc
    {
        private List<string> m_ChangedDatabases;

        private List<AuditConfig> m_NewDatabaseConfigs;

        private List<string> m_NewlyAuditedDatabases;

        private List<string> m_NoLongerAuditedDatabases;

        /// <summary>
        /// Starts as a copy of every original config. Matched entries are taken out, so at the end
        /// it holds the originals with no counterpart in the new set.
        /// </summary>
        private List<AuditConfig> m_RemoveDatabaseConfigs;

        private List<AuditConfig> m_UnchangedDatabaseConfigs;

        public ConfigChangeCalc()
        {
            m_NewDatabaseConfigs = new List<AuditConfig>();
            m_RemoveDatabaseConfigs = new List<AuditConfig>();
            m_UnchangedDatabaseConfigs = new List<AuditConfig>();
            m_ChangedDatabases = new List<string>();
            m_NewlyAuditedDatabases = new List<string>();
            m_NoLongerAuditedDatabases = new List<string>();
        }

        public List<string> ChangedDatabases
        {
            get { return m_ChangedDatabases; }
        }

        public List<AuditConfig> NewDatabaseConfigs
        {
            get { return m_NewDatabaseConfigs; }
        }

        public List<string> NewlyAuditedDatabases
        {
            get { return m_NewlyAuditedDatabases; }
        }

        public List<string> NoLongerAuditedDatabases
        {
            get { return m_NoLongerAuditedDatabases; }
        }

        public List<AuditConfig> RemoveDatabaseConfigs
        {
            get { return m_RemoveDatabaseConfigs; }
        }

        public List<AuditConfig> UnchangedDatabaseConfigs
        {
            get { return m_UnchangedDatabaseConfigs; }
        }

        /// <summary>
        /// Example: originals [A:t1, B:t1], new [A:t1, A:t2, C:t1]. A:t1 matches and becomes
        /// unchanged, while A:t2 and C:t1 are new. The changed list starts as B, A, C. B moves to
        /// NoLongerAudited and C to NewlyAudited, leaving A as changed.
        /// </summary>
        public void SynchronizeAuditConfig(List<AuditConfig> originalConfig, List<AuditConfig> newConfig)
        {
            RemoveDatabaseConfigs.AddRange(originalConfig);

            foreach (AuditConfig ac in newConfig)
            {
                AuditConfig f = FindRemoved(ac);
                if (f != null)
                {
                    // A matched original leaves the candidate list, so it pairs with at most one
                    // new config. A duplicate entry in the new set therefore ends up in
                    // NewDatabaseConfigs.
                    RemoveDatabaseConfigs.Remove(f);
                    // The stored original is kept here, not the matching new entry.
                    UnchangedDatabaseConfigs.Add(f);
                }
                else
                {
                    NewDatabaseConfigs.Add(ac);
                }
            }
            // The changed list must be filled first, because the two detection steps take their
            // databases back out of it.
            InitialiseChangedDatabases();

            DetectNoLongerAuditedDBs();

            DetectNewAuditedDBs();
        }

        private void DetectNewAuditedDBs()
        {
            foreach (string newCandidate in NewDatabaseConfigs.Select(ac => ac.DBName).Distinct().ToList())
            {
                // A database counts as newly audited only when no config for it was removed or
                // kept. DBName is compared with ==, which is case-sensitive.
                if (RemoveDatabaseConfigs.Where(ac => ac.DBName == newCandidate).Count() <= 0 && UnchangedDatabaseConfigs.Where(ac=> ac.DBName == newCandidate).Select(ac => ac.DBName).Count() <= 0)
                {
                    ChangedDatabases.Remove(newCandidate);
                    NewlyAuditedDatabases.Add(newCandidate);
                }
            }
        }

        private void DetectNoLongerAuditedDBs()
        {
            foreach (string newCandidate in RemoveDatabaseConfigs.Select(ac => ac.DBName).Distinct().ToList())
            {
                if (NewDatabaseConfigs.Where(ac => ac.DBName == newCandidate).Count() <= 0 && UnchangedDatabaseConfigs.Where(ac=> ac.DBName == newCandidate).Select(ac => ac.DBName).Count() <= 0)
                {
                    ChangedDatabases.Remove(newCandidate);
                    NoLongerAuditedDatabases.Add(newCandidate);
                }
            }
        }

        private AuditConfig FindRemoved(AuditConfig ac)
        {
            foreach (AuditConfig acRun in RemoveDatabaseConfigs)
            {
                if (acRun.Matches(ac))
                {
                    return acRun;
                }
            }
            return null;
        }

        private void InitialiseChangedDatabases()
        {
            // Names from removed configs come first, then names from new configs, with duplicates
            // dropped. A database whose configs are all unchanged appears in none of the three
            // database lists.
            List<string> dbNamesRemoved = RemoveDatabaseConfigs.Select(ac => ac.DBName).Distinct().ToList();
            IEnumerable<string> dbNamesNew = NewDatabaseConfigs.Select(ac => ac.DBName);
            dbNamesRemoved.AddRange(dbNamesNew.ToList());

            m_ChangedDatabases.AddRange(dbNamesRemoved.Distinct());
        }
    }
}
