/*
 * Holds the settings that CommandLineHelper reads from and writes to CliCommands.xml through
 * XmlSerializer: the source control system name, the executable to run and one command template
 * per operation. The templates may contain the $files$ or $message$ placeholders that
 * CommandLineHelper.GetCommand fills in. The properties only store and return their fields and do
 * no checks, so any of them can be null, for example when an element is missing from the XML.
 */
using System;

namespace SelsaRen.Common.SourceControl.CLI
{
    /// <summary>
    /// XmlSerializer needs a public parameterless constructor and public read-write properties,
    /// which is why every setting has both a get and a set.
    /// </summary>
    [Serializable]    
    public class CliConfigFile
    {
        #region FIELDS

        /// <summary>
        /// CommandLineHelper compares this value case-insensitively with "git" and "mercurial".
        /// </summary>
        private string m_scSystem;
        private string m_executableFile;
        private string m_addCommand;
        private string m_modifyCommand;
        private string m_removeCommand;
        private string m_commitCommand;
        private string m_pushCommand;
        private string m_pullCommand;
        #endregion

        #region PROPERTIES
        public string ScSystem
        {
            get
            {
                return m_scSystem;
            }
            set
            {
                m_scSystem = value;
            }
        }

        public string ExecutableFile
        {
            get
            {
                return m_executableFile;
            }
            set
            {
                m_executableFile = value;
            }
        }

        public string AddCommand
        {
            get
            {
                return m_addCommand;
            }
            set
            {
                m_addCommand = value;
            }
        }

        public string ModifyCommand
        {
            get
            {
                return m_modifyCommand;
            }
            set
            {
                m_modifyCommand = value;
            }
        }

        public string RemoveCommand
        {
            get
            {
                return m_removeCommand;
            }
            set
            {
                m_removeCommand = value;
            }
        }

        public string CommitCommand
        {
            get
            {
                return m_commitCommand;
            }
            set
            {
                m_commitCommand = value;
            }
        }

        public string PushCommand
        {
            get
            {
                return m_pushCommand;
            }
            set
            {
                m_pushCommand = value;
            }
        }

        public string PullCommand
        {
            get
            {
                return m_pullCommand;
            }
            set
            {
                m_pullCommand = value;
            }
        }
        #endregion
    }
}
