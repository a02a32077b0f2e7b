using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Data.SqlClient;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Controls creation of XML Snaps of SQL Server non-cell data
    /// </summary>
    public class SnapOptions
    {
        /// <summary>
        /// Every object type starts not ignored, so a new enum value is included by default.
        /// </summary>
        public SnapOptions()
        {
            IgnoreObjectType = new Dictionary<SnapObjectType, bool>();
            foreach (SnapObjectType value in Enum.GetValues(typeof(SnapObjectType)))
            {
                IgnoreObjectType.Add(value, false);
            }

        }
        public List<string> IgnoredDatabases { get; } = new List<string>();
        /// <summary>
        /// Controls forcing load of all objects
        /// </summary>
        public bool ForceLoad { get; set; }
        /// <summary>
        /// Controls which object types will be skipped from Snapping
        /// </summary>
        public Dictionary<SnapObjectType, bool> IgnoreObjectType { get; set; }
        /// <summary>
        /// Controls if system objects are skipped
        /// </summary>
        public bool IgnoreSystemObject { get; set; } = true;
        /// <summary>
        /// Controls if scripting is done with snapping
        /// </summary>
        public bool IncludeScript { get; set; }

        /// <summary>
        /// Default minimum loading
        /// </summary>
        public static SnapOptions OptionsTemplateDefault { get; set; }
        /// <summary>
        /// Default full loading
        /// </summary>
        public static SnapOptions OptionsTemplateFull { get; set;}
        /// <summary>
        /// Default lazy loading
        /// </summary>
        public static SnapOptions OptionsTemplateLazyLoad { get; set; }

        /// <summary>
        /// Builds the shared templates; they are mutable static instances, so changing one affects
        /// every caller that uses it.
        /// </summary>
        static SnapOptions()
        {
            SnapOptions.OptionsTemplateFull = new SnapOptions();
            SnapOptions.OptionsTemplateFull.IgnoreSystemObject = false;
            SnapOptions.OptionsTemplateFull.IncludeScript = true;
            SnapOptions.OptionsTemplateFull.ForceLoad = true;


            // The lazy template is what every property getter passes to InternalLoad, and it
            // ignores no object types.
            SnapOptions.OptionsTemplateLazyLoad = new SnapOptions();
            SnapOptions.OptionsTemplateLazyLoad.ForceLoad = false;

            SnapOptions.OptionsTemplateDefault = new SnapOptions();
            SnapOptions.OptionsTemplateDefault.IgnoreSystemObject = true;
            SnapOptions.OptionsTemplateDefault.IncludeScript = false;
            SnapOptions.OptionsTemplateDefault.ForceLoad = false;

            // The default template ignores every object type, so a snap with it writes no object
            // collections unless a caller enables some.
            foreach (SnapObjectType value in Enum.GetValues(typeof(SnapObjectType)))
            {
                SnapOptions.OptionsTemplateDefault.IgnoreObjectType[value] = true;
            }
        }

    }
}
