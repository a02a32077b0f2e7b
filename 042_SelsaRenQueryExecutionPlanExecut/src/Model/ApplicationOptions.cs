using System;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UpdaterService;
using System.Reflection;
using System.Windows;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
  /// <summary>
  /// Application options
  /// </summary>
  [XmlRoot(ElementName = "SelsaRenPlan", IsNullable = false)]
  [Serializable]
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public class ApplicationOptions
  {
    /// <summary>
    /// API config file name
    /// </summary>
    private const string OPTIONS_FILE_NAME = "Options.xml";

    /// <summary>
    /// Holds last file path
    /// </summary>
    [XmlIgnore]
    public static string DefaultLastFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen", "SelsaRenPlan");

    /// <summary>
    /// Instance
    /// </summary>
    private static ApplicationOptions s_options;

    /// <summary>
    /// File name
    /// </summary>
    private static string s_fileName = string.Empty;

    /// <summary>
    /// Sync root
    /// </summary>
    private static object s_lockObj = new object();

    /// <summary>
    /// Holds color scaling options
    /// </summary>
    private ColorScalingOptions m_colorScalingOptions;

    /// <summary>
    /// Holds query execution options
    /// </summary>
    private QueryExecutionOptions m_QueryExecutionOptions;

    /// <summary>
    /// Holds updater options
    /// </summary>
    private UpdaterOptions m_updaterOptions;

    /// <summary>
    /// Last file path
    /// </summary>
    public string LastFilePath { get; set; } = DefaultLastFilePath;

    /// <summary>
    /// Numeric format for displaying statistics
    /// </summary>
    public string NumericFormat { get; set; } = "##,0.##";

    /// <summary>
    /// Window handle of the main window
    /// </summary>
    [XmlIgnore]
    public IntPtr WindowHandle { get; set; } = IntPtr.Zero;

    /// <summary>
    /// Private constructor
    /// </summary>
    private ApplicationOptions()
    {
      // Assigned through the property, not the field, so the setter subscribes to
      // ColorScalingOptionsChanged. An instance assigned later, for example by deserialization, is
      // wired up the same way.
      ColorScalingOptions = new ColorScalingOptions();
      // Only the colour scaling options are wired to Changed. The other option objects are stored
      // directly, and their changes do not raise it from here.
      ExportOptions = new ExportOptions();
      m_QueryExecutionOptions = new QueryExecutionOptions();
      m_updaterOptions = new UpdaterOptions();
    }

    /// <summary>
    /// Occurs when options change
    /// </summary>
    public event EventHandler Changed;

    /// <summary>
    /// Gets application options
    /// </summary>
    public static ApplicationOptions Instance
    {
      get
      {
        if (s_options == null)
        {
          lock (s_lockObj)
          {
            // Load returns s_options when it is already set. A thread that waited on the lock
            // therefore gets the instance the first thread loaded, instead of reading the file
            // again.
            s_options = Load();
          }
        }
        return s_options;
      }
    }

    /// <summary>
    /// Config file name
    /// </summary>
    [XmlIgnore]
    public static string OptionsFileName
    {
      // An empty name falls back to Options.xml. Null must not be assigned, because the getter
      // reads Length.
      get { return s_fileName.Length == 0 ? OPTIONS_FILE_NAME : s_fileName; }

      set { s_fileName = value; }
    }

    /// <summary>
    /// Gets options file path
    /// </summary>
    [XmlIgnore]
    public static string OptionsFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"SelsaRen\SelsaRenPlan\");

    /// <summary>
    /// Gets or sets color scaling options
    /// </summary>
    [XmlElement(ElementName = "ColorScalingOptions", IsNullable = false)]
    public ColorScalingOptions ColorScalingOptions
    {
      get => m_colorScalingOptions;
      set
      {
        // Unsubscribe from the old instance first so it no longer raises Changed. Reassigning the
        // same instance leaves exactly one subscription.
        if (m_colorScalingOptions != null)
        {
          m_colorScalingOptions.ColorScalingOptionsChanged-= OnOptionsChanged;
        }

        m_colorScalingOptions = value;

        if (m_colorScalingOptions != null)
        {
          m_colorScalingOptions.ColorScalingOptionsChanged += OnOptionsChanged;
        }
      }
    }

    /// <summary>
    /// Gets or sets export options
    /// </summary>
    [XmlElement(ElementName = "ExportOptions", IsNullable = false)]
    public ExportOptions ExportOptions { get; set; }

    /// <summary>
    /// Gets or sets main window Height
    /// </summary>
    public double? Height { get; set; }

    /// <summary>
    /// Gets or sets query execution options
    /// </summary>
    [XmlElement(ElementName = "QueryExecutionOptions", IsNullable = false)]
    public QueryExecutionOptions QueryExecutionOptions
    {
      get => m_QueryExecutionOptions;
      set => m_QueryExecutionOptions = value;
    }

    /// <summary>
    /// Id of the screen where the window is.
    /// </summary>
    public int ScreenId { get; set; }

    /// <summary>
    /// Gets or sets X start position
    /// </summary>
    public double StartPositionX { get; set; }

    /// <summary>
    /// Gets or sets Y start position
    /// </summary>
    public double StartPositionY { get; set; }

    /// <summary>
    /// Gets or sets updater options
    /// </summary>
    public UpdaterOptions UpdaterOptions
    {
      set { m_updaterOptions = value; }

      get
      {
        // Created on demand so the getter never returns null, even after null was assigned.
        if (m_updaterOptions == null)
        {
          m_updaterOptions = new UpdaterOptions();
        }
        return m_updaterOptions;
      }
    }

    /// <summary>
    /// Gets or sets main window width
    /// </summary>
    public double? Width { get; set; }

    /// <summary>
    /// Gets or sets window state
    /// </summary>
    public WindowState WindowState { get; set; }

    /// <summary>
    /// Common Save method
    /// </summary>
    /// <param name="fireEvent">Determines if save should fire event</param>
    /// <returns>Error message if any</returns>
    public string Save(bool fireEvent = true)
    {
      //save the singleton instance, so that all settings are in sync.
      var error = OptionsSerializer.Save(s_options, Path.Combine(OptionsFilePath, OptionsFileName));
      // Changed is raised only when the write succeeded, which is signalled by an empty error
      // string.
      if (string.IsNullOrEmpty(error) && fireEvent)
      {
        OnOptionsChanged();
      }
      return error;
    }

    // ------------------ Private methods ---------------
    /// <summary>
    /// Loads application options
    /// </summary>
    /// <returns>Loaded options</returns>
    private static ApplicationOptions Load()
    {
      if (s_options != null)
      {
        return s_options;
      }

      // A missing or unreadable file gives null, so the constructor defaults are used. When the
      // file loads, elements it lacks keep their constructor values.
      var options = OptionsSerializer.Load<ApplicationOptions>(Path.Combine(OptionsFilePath, OptionsFileName));
      return options ?? new ApplicationOptions();
    }

    /// <summary>
    /// Occurs when options changed
    /// </summary>
    private void OnOptionsChanged() => Changed?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Adapts the child's event signature so a colour scaling change raises Changed with this
    /// object, not the child, as sender.
    /// </summary>
    private void OnOptionsChanged(object sender, EventArgs e) => OnOptionsChanged();
  }
}
