/*
 * Keeps application-wide settings in one lazily created instance, loaded from an XML file under
 * the local application data folder. The first read of Instance calls Load, which falls back to
 * defaults when the file is missing or cannot be read. Save writes the shared instance back to
 * disk, creating the folder if needed, and then raises Changed. Changes made to the color scaling
 * options are passed on through the same Changed event by a handler that the property setter
 * attaches.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;

namespace SelsaRen.ExecutionPlanModel.Model
{
    /// <summary>
    /// Class that holds options for the application
    /// </summary>
    [XmlRoot(ElementName = "SelsaRenPlan", IsNullable = false)]
    [Serializable()]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ApplicationOptions
    {
        /// <summary>
        /// Options file name
        /// </summary>
        private const string OPTIONS_FILE_NAME = "Options.xml";

        /// <summary>
        /// Guards the first creation of the shared instance in Instance.
        /// </summary>
        private static object s_lockObj = new object();

        /// <summary>
        /// An empty value means the default options file name is used.
        /// </summary>
        private static string s_fileName = string.Empty;

        /// <summary>
        /// The one shared instance, set by the first read of Instance.
        /// </summary>
        private static ApplicationOptions s_options;

        private ColorScalingOptions m_colorScalingOptions;
        private QueryExecutionOptions m_QueryExecutionOptions;

        /// <summary>
        /// Raised after a successful Save and each time the attached color scaling options report a
        /// change.
        /// </summary>
        public event EventHandler Changed;

        private void OnOptionsChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Folder that will contain last opened file in this application
        /// </summary>
        public string LastFilePath { set; get;} = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen", "SelsaRenPlan");

        /// <summary>
        /// Stores window in which application is opened.
        /// </summary>
        [XmlIgnore()]
        public IntPtr WindowHandle { get; set; } = IntPtr.Zero;

        /// <summary>
        /// A standard .NET custom numeric format that adds group separators, keeps at least one
        /// integer digit and shows up to two decimals, so 1234.5 formats as "1,234.5" and 0.004 as
        /// "0".
        /// </summary>
        public string NumericFormat { get; set; } = "##,0.##";

        /// <summary>
        /// Ctor
        /// </summary>
        private ApplicationOptions()
        {
            // Assigned through the property, not the field, so the change handler gets attached to
            // the new object.
            ColorScalingOptions = new ColorScalingOptions();
            m_QueryExecutionOptions = new QueryExecutionOptions();
        }

        /// <summary>
        /// Instance of options
        /// </summary>
        public static ApplicationOptions Instance
        {
            get
            {
                // The check here happens outside the lock, and Load checks s_options again and
                // returns it if it is already set.
                if (s_options == null)
                {
                    lock (s_lockObj)
                    {
                        s_options = Load();
                    }
                }
                return s_options;
            }
        }

        [XmlIgnore()]
        public static string OptionsFileName
        {
            get
            {
                // Falls back to the constant name when none has been assigned.
                if (s_fileName.Length == 0)
                {
                    return OPTIONS_FILE_NAME;
                }
                return s_fileName;
            }
            set { s_fileName = value; }
        }

        /// <summary>
        /// The path ends with a separator, which is why Load can join it to the file name by simple
        /// concatenation.
        /// </summary>
        [XmlIgnore()]
        public static string OptionsFilePath { get => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"SelsaRen\SelsaRenPlan\"); }

        /// <summary>
        /// Options for color scaling in diagram
        /// </summary>
        [XmlElement(ElementName = "ColorScalingOptions", IsNullable = false)]
        public ColorScalingOptions ColorScalingOptions
        {
            get
            {
                return m_colorScalingOptions;
            }
            set
            {
                // Detaches from the old object before the swap so it stops raising Changed, then
                // attaches to the new one. An object set later, for example by the deserializer,
                // still passes its changes on.
                if (m_colorScalingOptions != null)
                {
                    m_colorScalingOptions.ColorScalingOptionsChanged -= OnOptionsChanged;
                }
                m_colorScalingOptions = value;
                if (m_colorScalingOptions != null)
                {
                    m_colorScalingOptions.ColorScalingOptionsChanged += OnOptionsChanged;
                }
            }
        }

        /// <summary>
        /// Matches the EventHandler signature that ColorScalingOptions raises and forwards to the
        /// parameterless raiser.
        /// </summary>
        private void OnOptionsChanged(object sender, EventArgs e)
        {
            OnOptionsChanged();
        }

        /// <summary>
        /// Query execution options
        /// </summary>
        [XmlElement(ElementName = "QueryExecutionOptions", IsNullable = false)]
        public QueryExecutionOptions QueryExecutionOptions
        {
            get
            {
                return m_QueryExecutionOptions;
            }
            set
            {
                // Unlike ColorScalingOptions, no handler is attached here, so changes to these
                // options do not raise Changed.
                this.m_QueryExecutionOptions = value;
            }
        }

        public double StartPositionX { get; set; }
        public double StartPositionY { get; set; }

        public double? Width { get; set; }
        public double? Height { get; set; }

        public int ScreenId { get; set; }

        public WindowState WindowState { get; set; }

        /// <summary>
        /// Save options to file
        /// </summary>
        /// <returns>Error message if any error ocured, otherwise empty string</returns>
        public string Save()
        {
            string result = string.Empty;
            try
            {
                // Serializes the shared instance s_options, not necessarily the object Save is
                // called on.
                string strOptions = OptionsSerializer.Serialize<ApplicationOptions>(s_options);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strOptions);
                var path = Path.Combine(OptionsFilePath, OptionsFileName);
                if (!Directory.Exists(OptionsFilePath))
                {
                    Directory.CreateDirectory(OptionsFilePath);
                }
                doc.Save(path);
                // Changed is raised only after the file has been written.
                OnOptionsChanged();
            }
            catch (Exception ex)
            {
                // Failures are logged and their message is returned instead of thrown, so an empty
                // result means the save succeeded.
                Logger.Error("Error saving options file", ex);
                result = ex.Message;
            }

            return result;
        }


        /// <summary>
        /// Load options
        /// </summary>
        private static ApplicationOptions Load()
        {
            if (s_options != null)
            {
                return s_options;
            }
            // If the file is missing, defaults are returned without any attempt to read it.
            if (File.Exists(OptionsFilePath + OptionsFileName))
            {
                try
                {
                    // Deserialize returns null when parsing fails, so the ?? yields default
                    // options in that case too.
                    return OptionsSerializer.Deserialize<ApplicationOptions>(File.ReadAllText(OptionsFilePath + OptionsFileName)) ?? new ApplicationOptions();
                }
                catch(Exception ex)
                {
                    Logger.Error("Error while trying to open options file", ex.Message);
                }
            }

            return new ApplicationOptions();
        }
    }
}
