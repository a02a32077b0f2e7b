/*
 * Holds the selected date and time format strings and the lists offered for selection, persisted
 * as XML in TimeDateFormat.xml under the settings folder. LoadTimeDateFormat returns built-in
 * defaults when the file does not exist and otherwise deserializes it. SaveTimeDateFormatToXml
 * writes the current values back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Complete.Helpers;

namespace SelsaRen.Complete.Types
{
    public class TimeDateFormat
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; this one leaves both formats and
        /// both lists empty and does not load defaults.
        /// </summary>
        public TimeDateFormat()
        {

        }

        private const string TIMEDATEFORAMTFILE = "TimeDateFormat.xml";

        string m_currentDateFormat = string.Empty;
        string m_currentTimeFormat = string.Empty;
        List<string> m_dateFormats = new List<string>();
        List<string> m_timeFormats = new List<string>();

        static string XmlPath
        {
            get { return Path.Combine(FileHelper.SettingsFolder, TIMEDATEFORAMTFILE); }
        }

        [XmlElement("CurrentDateFormat")]
        public string CurrentDateFormat
        {
            get { return m_currentDateFormat; }
            set { m_currentDateFormat = value; }
        }

        [XmlElement("CurrentTimeFormat")]
        public string CurrentTimeFormat
        {
            get { return m_currentTimeFormat; }
            set { m_currentTimeFormat = value; }
        }

        [XmlArray("DateFormatsList")]
        public List<string> DateFormatsList
        {
            get { return m_dateFormats; }
            set { m_dateFormats = value; }
        }

        [XmlArray("TimeFormatsList")]
        public List<string> TimeFormatsList
        {
            get { return m_timeFormats; }
            set { m_timeFormats = value; }
        }


        private void LoadDefaults()
        {
            // These are .NET custom format strings: hh is the 12-hour clock and tt adds the AM or
            // PM designator.
            m_currentDateFormat = "MM/dd/yyyy";
            m_currentTimeFormat = "hh:mm:ss";

            m_dateFormats = new List<string>()
            { 
                "MMM/d/yyyy", "M/d/yyyy", "MM/dd/yyyy", "MM/dd/yy","yy/MM/dd", "ddd MM/dd/yyyy"
            };

            m_timeFormats = new List<string>()
            {
                "h:mm tt", "hh:mm tt",     "hh:mm:ss tt",     "hh:mm", "hh:mm:ss"
            };
        }

        public void SaveTimeDateFormatToXml()
        {
            try
            {
                // Failures are logged and not rethrown, so callers get no sign that the save did
                // not happen.
                XmlHelperComplete.SerializeFile(this, XmlPath);
            }
            catch (Exception exception)
            {
                CompleteLogger.Instance.Exception(exception);
            }
        }

        public static TimeDateFormat LoadTimeDateFormat()
        {
            TimeDateFormat tdf = new TimeDateFormat();

            if (!File.Exists(XmlPath))
            {
                // Defaults are returned but not written to disk; the file appears only once
                // SaveTimeDateFormatToXml is called.
                tdf.LoadDefaults();
                return tdf;
            }
            try
            {
                tdf = XmlHelperComplete.DeserializeFile<TimeDateFormat>(XmlPath);
            }
            catch (Exception exception)
            {
                // When reading an existing file fails, the freshly constructed instance is
                // returned, with empty strings and lists rather than the defaults.
                CompleteLogger.Instance.Exception(exception);
            }

            return tdf;
        }
    }
}
