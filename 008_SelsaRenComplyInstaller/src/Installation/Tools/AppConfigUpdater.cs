using System;
using System.Xml;
using System.IO;

namespace SelsaRen.Comply.Installer.Installation.Tools
{
    ///<summary>
    /// A tool to update app.config/web.config file
    ///</summary>
    public class AppConfigUpdater : IDisposable
    {
        private bool m_disposed;
        private string m_appConfigPath;
        private XmlDocument m_xml;

        ///<summary>
        /// Class constructor
        ///</summary>
        ///<param name="appConfigPath"></param>
        public AppConfigUpdater(string appConfigPath)
        {
            m_appConfigPath = appConfigPath;
        }

        ///<summary>
        /// Method that performs the cleanup
        ///</summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Save()
        {
            if (File.Exists(m_appConfigPath))
            {
                File.Delete(m_appConfigPath);
            }
            m_xml.Save(m_appConfigPath);
        }

        public void UpdateKey(string key, string value)
        {
            // The file is loaded on the first update only, so Save needs at least one UpdateKey
            // call before it.
            if (m_xml == null)
            {
                m_xml = new XmlDocument();
                // External DTDs and entities referenced by the file are not fetched while loading.
                m_xml.XmlResolver = null;
                m_xml.Load(m_appConfigPath);
            }

            var xmlNodeList = m_xml.DocumentElement.SelectNodes(String.Format("/configuration/appSettings/add[@key='{0}']", key));
            // Only the first matching add element changes; a missing key is ignored without error.
            if (xmlNodeList.Count > 0)
            {
                var node = xmlNodeList.Item(0);
                node.Attributes["value"].Value = value;
            }
        }

        ///<summary>
        /// Cleanup is implemented in separate method to have option to 
        /// have managed and unmanaged resources separation implemented
        ///</summary>
        ///<param name="managed"></param>
        protected virtual void Dispose(bool managed)
        {
            // managed == true == disposing of managed resources 
            if (managed)
            {
                // Disposing writes the file only if something was loaded, and at most once.
                if (m_xml != null && !m_disposed)
                {
                    Save();
                    m_xml = null;
                }
            }

            //dispose flag
            m_disposed = true;
        }

    }
}
