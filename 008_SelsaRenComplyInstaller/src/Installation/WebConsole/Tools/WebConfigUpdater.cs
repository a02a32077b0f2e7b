using System;
using System.IO;
using System.Xml;

namespace SelsaRen.Comply.Installer.Installation.WebConsole.Tools
{
    /// <summary>
    /// Manages the updation of keys in Web.config
    /// </summary>
    public class WebConfigUpdater : IDisposable
    {
        private bool m_disposed;
        string m_webConfigPath;
        XmlDocument m_xml;

        /// <summary>
        /// Constructor of the WebConfigUpdater
        /// </summary>
        /// <param name="webConfigPath">Path of the Web.config</param>
        public WebConfigUpdater(string webConfigPath)
        {
            this.m_webConfigPath = webConfigPath;
        }

        /// <summary>
        /// Dispose the object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Save the Web.config file
        /// </summary>
        public void Save()
        {
            if (m_xml == null)
            {
                return;
            }
            string tempPath = m_webConfigPath + ".tmp";
            m_xml.Save(tempPath);
            if (File.Exists(m_webConfigPath))
            {
                File.Replace(tempPath, m_webConfigPath, null);
            }
            else
            {
                File.Move(tempPath, m_webConfigPath);
            }
        }

        /// <summary>
        /// Updates the key with given value in Web.config
        /// </summary>
        /// <param name="key">Key to be updated</param>
        /// <param name="value">new value for the kay</param>
        public void UpdateKey(string key, string value)
        {
            if (m_xml == null)
            {
                // The file is loaded once, on the first update; later calls change the same
                // in-memory document.
                m_xml = new XmlDocument();
                // Without a resolver, DTDs and external entities are not fetched during load.
                m_xml.XmlResolver = null;
                m_xml.Load(m_webConfigPath);
            }
            XmlNodeList xnList = m_xml.DocumentElement.SelectNodes(string.Format("/configuration/appSettings/add[@key='{0}']", key));
            // Keys missing from appSettings are ignored, not added; only the first match changes.
            if (xnList.Count > 0)
            {
                XmlNode xn = xnList.Item(0);
                xn.Attributes["value"].Value = value;
            }
        }

        /// <summary>
        /// Dispose object.
        /// </summary>
        /// <param name="managed">True if managed, False otherwise</param>
        protected virtual void Dispose(bool managed)
        {
            if (managed)
            {
                if (m_xml != null && !m_disposed)
                {
                    // Disposing writes the loaded document back, so updates are kept without an
                    // explicit Save; if UpdateKey was never called, nothing is written.
                    this.Save();
                    m_xml = null;
                }
            }

            m_disposed = true;
        }
    }
}
