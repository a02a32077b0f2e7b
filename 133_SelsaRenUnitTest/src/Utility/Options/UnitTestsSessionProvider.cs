/*
 * Holds the current test session, a threshold and a list of entries, and stores it as an XML file
 * in the folder the options provider reports. ResetSession starts a blank session. Load replaces
 * the session from disk, and Save writes it with the same temporary-file-then-move steps that
 * UnitTestsOptions uses.
 */
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Interfaces.Settings;
using System;
using System.IO;
using System.Xml;

namespace SelsaRen.UnitTest.Utility.Options
{
    public class UnitTestsSessionProvider : IUnitTestsSessionProvider
    {
        #region static data members

        private const string OPTIONS_FILE_NAME = "UTESession.xml";

        #endregion

        #region instance data members

        private TestsSession m_session;

        #endregion

        #region external data members

        /// <summary>
        /// Forwarded to the session object, so after Load or ResetSession it reads the new
        /// session's value.
        /// </summary>
        public int Threshold
        {
            get
            {
                return m_session.Threshold;
            }
            set
            {
                m_session.Threshold = value;
            }
        }

        /// <summary>
        /// Null becomes an empty array in both directions; the getter also stores that array in the
        /// session, so reading a loaded session that has no entries changes that session.
        /// </summary>
        public TestsSessionEntry[] Entries
        {
            get
            {
                return m_session.Entries ?? (m_session.Entries = new TestsSessionEntry[0]);
            }
            set
            {
                if(value == null)
                {
                    value = new TestsSessionEntry[0];
                }
                m_session.Entries = value;
            }
        }

        #endregion

        #region constructors and destructors

        public UnitTestsSessionProvider()
        {
            ResetSession();
        }

        #endregion

        #region external functions

        /// <summary>
        /// Replaces the session with a new default one; Threshold and Entries then read from it.
        /// </summary>
        public void ResetSession()
        {
            m_session = new TestsSession();
        }

        /// <summary>
        /// A missing file returns false without logging and keeps the current session; a
        /// deserialization error is logged and also keeps it.
        /// </summary>
        public bool Load(IOptionsProvider optionsProvider)
        {
            var optionsPath = EvalOptionsPath(optionsProvider);

            if (!File.Exists(optionsPath))
            {
                return false;
            }

            try
            {
                string optionsXml = File.ReadAllText(optionsPath);
                m_session = DataSerializer.Deserialize<TestsSession>(optionsXml);
                return true;
            }
            catch(Exception ex)
            {
                LogHelper.LogException("Session deserialization failed", ex);
                return false;
            }
        }

        /// <summary>
        /// The session is serialized and parsed into an XmlDocument before the old file is deleted,
        /// so bad output leaves the old file in place. The temporary file is then moved to the
        /// target, and a missing folder is created first. Errors are logged and give false.
        /// </summary>
        public bool Save(IOptionsProvider optionsProvider)
        {
            try
            {
                var serializedOptions = DataSerializer.Serialize(m_session);

                var xDoc = new XmlDocument();
                xDoc.LoadXml(serializedOptions);
                var tempFileName = Path.GetTempFileName();
                xDoc.Save(tempFileName);

                string optionsPath = EvalOptionsPath(optionsProvider);
                string optionsDir = Path.GetDirectoryName(optionsPath);

                if (Directory.Exists(optionsDir))
                {
                    if (File.Exists(optionsPath))
                    {
                        File.Delete(optionsPath);
                    }
                }
                else
                {
                    Directory.CreateDirectory(optionsDir);
                }
                File.Move(tempFileName, optionsPath);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Session serialization failed", ex);
                return false;
            }
        }

        /// <summary>
        /// Entries never returns null, so this is true exactly when the array has at least one
        /// element.
        /// </summary>
        public bool HasEntries()
        {
            return Entries != null && Entries.Length > 0;
        }

        #endregion

        #region internal (helper) region

        /// <summary>
        /// The file goes in whatever folder the given provider returns, so the provider must not be
        /// null.
        /// </summary>
        internal static string EvalOptionsPath(IOptionsProvider optionsProvider)
        {
            return Path.Combine(optionsProvider.GetOptionsDir(), OPTIONS_FILE_NAME);
        }

        #endregion
    }
}
