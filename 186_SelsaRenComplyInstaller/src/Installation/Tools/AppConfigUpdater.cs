/*
 * Lets callers change appSettings values in an XML config file and write the result back to the
 * same path. The document is loaded only by the first UpdateKey call, so Save needs UpdateKey to
 * have run first. Dispose saves once, and only when a document was loaded.
 */
using System;
using System.IO;
using System.Xml;

namespace SelsaRen.Comply.Installer.Installation.Tools
{
    public class AppConfigUpdater : IDisposable
    {
        private bool m_disposed;
        private string m_appConfigPath;
        private XmlDocument m_xml;

        /// <summary>
        /// Only stores the path; the file is not read until UpdateKey runs.
        /// </summary>
        public AppConfigUpdater(string appConfigPath)
        {
            m_appConfigPath = appConfigPath;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Save()
        {
            // The existing file is deleted before the loaded document is written back in its
            // place.
            if (File.Exists(m_appConfigPath))
                File.Delete(m_appConfigPath);
            
            m_xml.Save(m_appConfigPath);
        }

        public void UpdateKey(string key, string value)
        {
            if (m_xml == null)
            {
                m_xml = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                m_xml.XmlResolver = null;
                m_xml.Load(m_appConfigPath);
            }

            XmlNodeList connectionStringNodes = m_xml.DocumentElement.SelectNodes(string.Format("/configuration/appSettings/add[@key='{0}']", key));
            // A key with no matching add element leaves the document unchanged; when several
            // match, only the first gets the new value.
            if (connectionStringNodes.Count > 0)
            {
                XmlNode connectionStringNode = connectionStringNodes.Item(0);
                connectionStringNode.Attributes["value"].Value = value;
            }
        }


        protected virtual void Dispose(bool managed)
        {
            if (managed)
            {
                // The document is saved only if a key update loaded it and Dispose has not already
                // run, so a second Dispose writes nothing.
                if (m_xml != null && !m_disposed)
                {
                    Save();
                    m_xml = null;
                }
            }

            m_disposed = true;
        }
    }
}
