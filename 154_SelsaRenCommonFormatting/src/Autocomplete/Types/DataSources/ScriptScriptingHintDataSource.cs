/*
 * Supplies autocomplete hints for database objects read from a scripting, and guards the hint list
 * and the scripting with one mutex. ChangeDbDescription stores the database identity and copies it
 * onto the live scripting and onto every hint. ChangeScripting copies the stored identity onto an
 * incoming scripting before the base class receives it, so the identity holds whichever of the two
 * calls comes first. GetHints returns a snapshot taken under the same lock, and FillDataCollection
 * builds the keyed object map from the scripting's object collections.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.Scripting;
using System.Linq;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ScriptScriptingHintDataSource : ScriptingHintDataSource, IDisposable
    {
        private DbDescription m_dbDescription;
        /// <summary>
        /// One mutex serializes description changes, scripting swaps and hint reads, and each use
        /// releases it in a finally block.
        /// </summary>
        private readonly Mutex m_lockScriptingMutex = new Mutex();

        internal ScriptScriptingHintDataSource(Autocomplete autoComplete) : base(autoComplete)
        {}

        #region IDisposable members

        /// <summary>
        /// Defines the dispose pattern implementation
        /// </summary>
        public void Dispose()
        {
            // After Close, any later WaitOne on this mutex throws ObjectDisposedException, so the
            // instance must not be used once disposed.
            m_lockScriptingMutex?.Close();

            Hints = null;
            m_dbDescription = null;
            Scripting = null;

            // Suppress finalization
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the metadata helper
        /// </summary>
        public override MetadataHelper Metadata
        {
            get
            {
                if (Scripting != null)
                {
                    // A new helper is built on each read; the as-cast yields null when Scripting
                    // is an IScripting other than the concrete Scripting class, and the helper
                    // then receives that null.
                    return new MetadataHelper(Scripting as Scripting.Scripting);
                }

                return null;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Applies the specified database description to the current scripting and hints
        /// </summary>
        /// <param name="newDbDescription">Database description</param>
        /// <returns>Null value is always returned</returns>
        public override WaitHandle ChangeDbDescription(DbDescription newDbDescription)
        {
            if (newDbDescription != null)
            {
                // The description is stored before any scripting check, so ChangeScripting can
                // apply it to a scripting that arrives later.
                m_dbDescription = newDbDescription;

                try
                {
                    m_lockScriptingMutex.WaitOne();

                    if (Scripting != null)
                    {
                        Scripting.Description.Name = newDbDescription.Name;
                        Scripting.Description.ServerName = newDbDescription.ServerName;
                        Scripting.Description.ServerCaseSensitivity = newDbDescription.ServerCaseSensitivity;
                        // Both Version and ServerVersion of the scripting take the server version
                        // of the new description.
                        Scripting.Description.Version = newDbDescription.ServerVersion;
                        Scripting.Description.ServerVersion = newDbDescription.ServerVersion;

                        // Every hint must be an ObjectHint, because each one is cast directly and
                        // another type throws InvalidCastException.
                        foreach (IHint hint in Hints)
                        {
                            ((ObjectHint)hint).DbDescription = newDbDescription;
                        }
                    }
                }
                finally
                {
                    m_lockScriptingMutex.ReleaseMutex();
                }
            }

            return null;
        }

        /// <summary>
        /// Get actual hint collection. In virtual, because, for script scripting, this method
        /// is overrided with the locking, that allows reading the collection without any locking issues
        /// </summary>
        /// <returns>Hint collection</returns>
        public override IEnumerable<IHint> GetHints()
        {
            try
            {
                m_lockScriptingMutex.WaitOne();

                // The list is copied while the mutex is held, so callers get a snapshot they can
                // enumerate while ChangeScripting or ChangeDbDescription runs on another thread.
                return new List<IHint>(Hints);
            }
            finally
            {
                m_lockScriptingMutex.ReleaseMutex();
            }
        }
        
        /// <summary>
        /// Change current scripting
        /// </summary>
        /// <param name="inScripting">Scripting to change</param>
        public override void ChangeScripting(IScripting inScripting)
        {
            try
            {
                m_lockScriptingMutex.WaitOne();

                // When no description has been stored yet, the incoming scripting keeps its own
                // identity.
                if (inScripting != null && m_dbDescription != null)
                {
                    inScripting.Description.Name = m_dbDescription.Name;
                    inScripting.Description.ServerName = m_dbDescription.ServerName;
                    inScripting.Description.ServerCaseSensitivity = m_dbDescription.ServerCaseSensitivity;
                    inScripting.Description.Version = m_dbDescription.ServerVersion;
                    inScripting.Description.ServerVersion = m_dbDescription.ServerVersion;
                }

                // The base call runs inside the lock, so GetHints callers wait until the swap has
                // finished.
                base.ChangeScripting(inScripting);

                // Loading is marked complete even when inScripting is null.
                ScriptingLoadingComplete = true;
            }
            finally
            {
                m_lockScriptingMutex.ReleaseMutex();
            }
        }

        #endregion

        /// <summary>
        /// Fills out the list of hints.
        /// </summary>
        /// <param name="newScripting">Scripting where from data is filled.</param>
        protected override Dictionary<HintKey, Scripting.SqlObject> FillDataCollection(Scripting.IScripting newScripting)
        {
            // Dictionary.Add throws ArgumentException if two objects produce equal HintKey values,
            // so keys must be unique across all eight collections, not only within one.
            Dictionary<HintKey, Scripting.SqlObject> dictionaryCollection = new Dictionary<HintKey, Scripting.SqlObject>();

            // Each collection is cast to the non-generic IEnumerable and each element to
            // SqlObject, so every element must be a SqlObject.
            foreach (SqlObject sqlTable in (IEnumerable)newScripting.Tables)
            {
                dictionaryCollection.Add(new HintKey(sqlTable), sqlTable);
            }

            foreach (SqlObject sqlView in (IEnumerable)newScripting.Views)
            {
                dictionaryCollection.Add(new HintKey(sqlView), sqlView);
            }

            foreach (SqlObject sqlSynonym in (IEnumerable)newScripting.Synonyms)
            {
                dictionaryCollection.Add(new HintKey(sqlSynonym), sqlSynonym);
            }

            foreach (SqlObject function in (IEnumerable)newScripting.Functions)
            {
                dictionaryCollection.Add(new HintKey(function), function);
            }

            foreach (SqlObject proc in (IEnumerable)newScripting.Procedures)
            {
                dictionaryCollection.Add(new HintKey(proc), proc);
            }

            foreach (SqlObject trigger in (IEnumerable)newScripting.Triggers)
            {
                dictionaryCollection.Add(new HintKey(trigger), trigger);
            }

            foreach (SqlObject trigger in (IEnumerable)newScripting.DDLTriggers)
            {
                dictionaryCollection.Add(new HintKey(trigger), trigger);
            }

            foreach (SqlObject dataType in (IEnumerable)newScripting.DataTypes)
            {
                dictionaryCollection.Add(new HintKey(dataType), dataType);
            }

            return dictionaryCollection;
        }
    }
}
