/*
 * Describes the input of a build: one script, or two to compare, each given as text or as a file.
 * File-backed scripts are read again on every access to FirstScript or SecondScript, so later file
 * changes are seen, and a deleted file throws FileNotFoundException only at read time.
 * ConvertToAlter depends on which constructor was used.
 */
using SelsaRen.Common.SyncScriptBuilder.Properties;
using System;
using System.IO;

namespace SelsaRen.Common.SyncScriptBuilder.Source
{
    public class ScriptSource
    {
        private readonly String m_firstScript;
        private readonly String m_secondScript;

        private readonly FileInfo m_firstScriptFileInfo;
        private readonly FileInfo m_secondScriptFileInfo;
        
        /// <summary>
        /// The two-script constructors always set it to true; the one-script constructors take it
        /// from the caller, defaulting to false.
        /// </summary>
        public Boolean ConvertToAlter { get; private set; }

        public String FirstScript
        {
            get
            {
                if (m_firstScriptFileInfo == null)
                    return m_firstScript;

                if (!m_firstScriptFileInfo.Exists)
                    throw new FileNotFoundException(Resources.OriginalScriptFileNotFound, m_firstScriptFileInfo.FullName);

                return ReadContent(m_firstScriptFileInfo);
            }
        }

        /// <summary>
        /// For a one-script source both the file info and the text are unset here, so this returns
        /// null.
        /// </summary>
        public String SecondScript
        {
            get
            {
                if (m_secondScriptFileInfo == null)
                    return m_secondScript;

                if (!m_secondScriptFileInfo.Exists)
                    throw new FileNotFoundException(Resources.OriginalScriptFileNotFound, m_secondScriptFileInfo.FullName);

                return ReadContent(m_secondScriptFileInfo);
            }
        }

        /// <summary>
        /// Only the text is stored; no parsing or validation happens here.
        /// </summary>
        public ScriptSource(String sql, Boolean convertToAlter = false)
        {
            if (sql == null)
                throw new ArgumentNullException("sql");

            ConvertToAlter = convertToAlter;
            m_firstScript = sql;
        }

        public ScriptSource(String firstSql, String secondSql)
        {
            if (firstSql == null)
                throw new ArgumentNullException("firstSql");
            if (secondSql == null)
                throw new ArgumentNullException("secondSql");

            m_firstScript = firstSql;
            m_secondScript = secondSql;
            ConvertToAlter = true;
            
        }

        /// <summary>
        /// The file is neither checked nor read here; its existence is checked only when the script
        /// is read.
        /// </summary>
        public ScriptSource(FileInfo sqlInfo, Boolean convertToAlter = false)
        {
            if (sqlInfo == null)
                throw new ArgumentNullException("sqlInfo");

            m_firstScriptFileInfo = sqlInfo;
            ConvertToAlter = convertToAlter;
        }

        public ScriptSource(FileInfo firstSqlInfo, FileInfo secondSqlInfo)
        {
            if (firstSqlInfo == null)
                throw new ArgumentNullException("firstSqlInfo");
            if (secondSqlInfo == null)
                throw new ArgumentNullException("secondSqlInfo");

            m_firstScriptFileInfo = firstSqlInfo;
            m_secondScriptFileInfo = secondSqlInfo;
            ConvertToAlter = true;
        }

        /// <summary>
        /// Only the first file is named; a text source gives a fixed resource string without the
        /// content.
        /// </summary>
        public override String ToString()
        {
            if (m_firstScriptFileInfo != null)
                return String.Format("{0} : {1}", Resources.File_source, m_firstScriptFileInfo.FullName);

            return Resources.String_source;
        }

        /// <summary>
        /// StreamReader detects a byte order mark and otherwise falls back to UTF-8; the stream and
        /// the reader are disposed even if reading throws.
        /// </summary>
        private static String ReadContent(FileInfo firstScriptFileInfo)
        {
            using (var fileStream = firstScriptFileInfo.OpenRead())
            {
                using (var reader = new StreamReader(fileStream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
