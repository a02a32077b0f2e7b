/*
 * Supplies object hints taken from a script's own scripting rather than from a live database, and
 * keeps that scripting's description in step with the connected database. m_lockScriptingMutex is
 * held in GetHints, ChangeDbDescription and ChangeScripting, so a reader sees the list either
 * before or after a change. ChangeDbDescription copies the name, server and version fields onto
 * the current scripting and retargets its hints. ChangeScripting copies the last stored
 * description onto the incoming scripting before handing it to the base class, so a description
 * set earlier also applies to scripting that arrives later.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.DataSources
{
    internal class ScriptScriptingHintDataSource : ScriptingHintDataSource, IMetadataHintDataSource
    {
        #region Fields

        private readonly Mutex m_lockScriptingMutex = new Mutex();

        DbDescription m_dbDescription;

		#endregion

        /// <summary>
        /// Returns a copy taken under the mutex, so the caller can enumerate it while the list is
        /// being replaced.
        /// </summary>
        public override IEnumerable<IHint> GetHints()
        {
            try
            {
                m_lockScriptingMutex.WaitOne();
                return new List<IHint>(Hints);
            }
            finally
            {
                m_lockScriptingMutex.ReleaseMutex();
            }
        }

        internal ScriptScriptingHintDataSource(Autocomplete autoComplete)
            : base(autoComplete)
        {
        }

        public override WaitHandle ChangeDbDescription(DbDescription newDbDescription)
        {
            // A null description is ignored, and the previously stored one is kept.
            if (null != newDbDescription)
            {
                m_dbDescription = newDbDescription;
                try
                {
                    m_lockScriptingMutex.WaitOne();
                    if (null != Scripting)
                    {
                        Scripting.Description.Name = newDbDescription.Name;
                        Scripting.Description.ServerName = newDbDescription.ServerName;
                        Scripting.Description.ServerCaseSensitivity = newDbDescription.ServerCaseSensitivity;
                        // Version is filled from ServerVersion as well, so both fields end up with
                        // the same value.
                        Scripting.Description.Version = newDbDescription.ServerVersion;
                        Scripting.Description.ServerVersion = newDbDescription.ServerVersion;
						// Every hint is cast to ObjectHint and pointed at the new description.
						foreach (IHint hint in Hints)
                        {
                            ((Types.Hints.ObjectHint)hint).DbDescription = newDbDescription;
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

        public override void ChangeScripting(IScripting inScripting)
        {
            try
            {
                m_lockScriptingMutex.WaitOne();
                // The copy happens only once ChangeDbDescription has stored a description; before
                // that the incoming scripting keeps its own.
                if (null != inScripting && null != m_dbDescription) 
                {
                    inScripting.Description.Name = m_dbDescription.Name;
					inScripting.Description.ServerName = m_dbDescription.ServerName;
                    inScripting.Description.ServerCaseSensitivity = m_dbDescription.ServerCaseSensitivity;
                    inScripting.Description.Version = m_dbDescription.ServerVersion;
                    inScripting.Description.ServerVersion = m_dbDescription.ServerVersion;
                }
                base.ChangeScripting(inScripting);
                // Set while the mutex is still held, after the base class has processed the new
                // scripting.
                ScriptingLoadingComplete = true;
            }
            finally
            {
                m_lockScriptingMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Keys every table, view, synonym, function, procedure, trigger, DDL trigger and data type
        /// by HintKey; Dictionary.Add throws ArgumentException if two objects produce equal keys.
        /// </summary>
        protected override Dictionary<HintKey, SqlObject> FillDataCollection(IScripting newScripting)
        {
            Dictionary<HintKey, SqlObject> addedOjects = new Dictionary<HintKey, SqlObject>();

            foreach (SqlObject tableItemSql in newScripting.Tables)
            {
                addedOjects.Add(new HintKey(tableItemSql), tableItemSql);
            }

            foreach (SqlObject viewItemSql in newScripting.Views)
            {
                addedOjects.Add(new HintKey(viewItemSql), viewItemSql);
            }

            foreach (SqlObject synonymItemSql in newScripting.Synonyms)
            {
                addedOjects.Add(new HintKey(synonymItemSql), synonymItemSql);
            }

            foreach (SqlObject functionItemSql in newScripting.Functions)
            {
                addedOjects.Add(new HintKey(functionItemSql), functionItemSql);
            }

            foreach (SqlObject procedureItemSql in newScripting.Procedures)
            {
                addedOjects.Add(new HintKey(procedureItemSql), procedureItemSql);
            }

            foreach (SqlObject triggerItemSql in newScripting.Triggers)
            {
                addedOjects.Add(new HintKey(triggerItemSql), triggerItemSql);
            }

            foreach (SqlObject triggerItemSql in newScripting.DDLTriggers)
            {
                addedOjects.Add(new HintKey(triggerItemSql), triggerItemSql);
            }

            foreach (SqlObject dataTypeItemSql in newScripting.DataTypes)
            {
                addedOjects.Add(new HintKey(dataTypeItemSql), dataTypeItemSql);
            }

            return addedOjects;
        }

        #region IDisposable Members

        /// <summary>
        /// Declared with new, so it hides the base Dispose and is not reached through a base-typed
        /// reference; it closes the mutex and drops the hints, the description and the scripting.
        /// </summary>
        public new void Dispose()
        {
            if (m_lockScriptingMutex != null)
                m_lockScriptingMutex.Close();

			Hints = null;
		 	m_dbDescription = null;
			Scripting = null;
            GC.SuppressFinalize(this);
        }

        #endregion

        #region IMetadataHintDataSource Members

        /// <summary>
        /// Builds a new MetadataHelper on each read; it returns null when there is no scripting,
        /// and the cast gives null for a scripting that is not a Scripting instance.
        /// </summary>
        public override Refactoring.Helpers.MetadataHelper Metadata
        {
            get
            {
                if (null != Scripting)
                {
                    return new MetadataHelper(Scripting as Scripting);
                }
                return null;
            }
        }
        #endregion
    }
}
