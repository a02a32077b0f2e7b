/*
 * Lists the showplan XML versions the code can tell apart and supplies one lazily created
 * configuration object. That object looks up tooltip settings in an XML resource file and reloads
 * the file on every query.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using SelsaRen.ExecutionPlanModel.Configuration;
using SelsaRen.ExecutionPlanModel.Model;

namespace SelsaRen.ExecutionPlanModel.Model
{
    /// <summary>
    /// Each member's value is the character code of its quoted character, so a char cast to this
    /// enum matches a named member only when it equals one of these characters.
    /// </summary>
    public enum ShowPlanXMLType
    {
        SQL_SERVER_2005 = '9',
        SQL_SERVER_2008 = 'A',
        SQL_SERVER_2012 = 'B',
        SQL_SERVER_2014 = 'E',
        SQL_SERVER_2016 = 'F',
		SQL_SERVER_2017 = 'H'
    }
}
namespace SelsaRen.ExecutionPlanModel.Configuration
{
    public class Configuration
    {

        public readonly string TOOLTIP_INFO_XML = @"Resources\ToolTipInfo.XML";
        public readonly string TOOLTIP_CATCH_ALL_NAME = "Language_construct_catch_all.png";

        /// <summary>
        /// Until assigned, this holds 0, which matches none of the named members.
        /// </summary>
        public  ShowPlanXMLType SQL_SERVER_VERSION;

        private static Configuration m_instance = null;
        public static Configuration INSTANCE
        {
            get { 
                // Created on first access with no locking.
                if (m_instance == null)
                    m_instance = new Configuration();
                return m_instance; 
            }
        }

        internal bool IsToolTipEnabled(String type, String className, String propName)
        {
            // Reads the file again on every call. A class with no entry has all its tooltips
            // enabled, while a listed class enables only the elements of the given type whose
            // header attribute equals propName.
            XElement el = XDocument.Load(TOOLTIP_INFO_XML).Descendants("tooltipClass").FirstOrDefault(x => x.Attribute("name").Value.Equals(className));
            if (el ==  null) {
                return true;
            }
            return el.Descendants(type).Any(x => x.Attribute("header").Value.Equals(propName));
        }

        internal String GetTooltipDescription(String className)
        {
            var el = XDocument.Load(TOOLTIP_INFO_XML).Descendants("tooltipClass").FirstOrDefault(x => x.Attribute("name").Value.Equals(className));
            // Classes with no entry have an empty description rather than null.
            if (el == null) return String.Empty;
            return el.Attribute("descr").Value;
        }
    }
}
