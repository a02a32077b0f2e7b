using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DevExpress.LookAndFeel;
using System.Reflection;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
  /// <summary>
  /// Color scaling options
  /// </summary>
  [XmlRoot(ElementName = "ColorScalingOptions", IsNullable = false)]
  [Serializable]
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public class ColorScalingOptions
  {
    /// <summary>
    /// When set, only ColorScalingOptionsChanged is suppressed. ThemeChanged and IconsRefreshed
    /// still fire.
    /// </summary>
    private bool _colorScalingOptionsChangedDisabled;

    /// <summary>
    /// Holds available themes
    /// </summary>
    [XmlIgnore]
    public static List<string> AvailableThemes { get; } = new List<string> {"White", "Dark", "Colorful"};
    /// <summary>
    /// Gets available themes in a format friendly to the DevExpress theming engine
    /// </summary>
    [XmlIgnore]
    public static List<string> AvailableDevExpressThemes { get; } = new List<string> { "Visual Studio 2013 Light", "Visual Studio 2013 Dark", "Visual Studio 2013 Blue" };

    /// <summary>
    /// Default high cost max value
    /// </summary>
    private int m_highCostMaxValue = 100;

    /// <summary>
    /// Holds high cost min value
    /// </summary>
    private int m_highCostMinValue = 51;

    /// <summary>
    /// Default low cost max value
    /// </summary>
    private int m_lowCostMaxValue = 25;

    /// <summary>
    /// Holds low cost min value
    /// </summary>
    private int m_lowCostMinValue;

    /// <summary>
    /// Holds medium cost max value
    /// </summary>
    private int m_mediumCostMaxValue = 50;

    /// <summary>
    /// Holds medium cost min value
    /// </summary>
    private int m_mediumCostMinValue = 26;

    /// <summary>
    /// High cost enabled
    /// </summary>
    private bool m_highCostEnabled = true;

    /// <summary>
    /// Holds value if medium cost is enabled
    /// </summary>
    private bool m_mediumCostEnabled = true;

    /// <summary>
    /// Set initial theme
    /// </summary>
    private string _theme = AvailableThemes.First();

    /// <summary>
    /// Fires when color scales change
    /// </summary>
    public event EventHandler ColorScalingOptionsChanged;

    /// <summary>
    /// Fires when theme change
    /// </summary>
    public event EventHandler ThemeChanged;

    /// <summary>
    /// Fires when icons are refreshed
    /// </summary>
    public event EventHandler IconsRefreshed;

    /// <summary>
    /// Gets if the current theme is dark or not
    /// </summary>
    [XmlIgnore]
    public bool IsDarkTheme => string.Equals(Theme, AvailableThemes[1]);

    /// <summary>
    /// Gets currently selected theme in a format friendly to the DevExpress theming engine
    /// </summary>
    [XmlIgnore]
    public string SelectedDevExpressTheme => AvailableDevExpressThemes[AvailableThemes.IndexOf(Theme)];

    /// <summary>
    /// Gets or sets value if medium cost is enabled
    /// </summary>
    public bool MediumCostEnabled
    {
      get => m_mediumCostEnabled;

      set
      {
        m_mediumCostEnabled = value;
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Gets or sets value if high cost is enabled
    /// </summary>
    public bool HighCostEnabled
    {
      get => m_highCostEnabled;

      set
      {
        m_highCostEnabled = value;
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Gets or sets high cost max value
    /// </summary>
    public int HighCostMaxValue
    {
      get => m_highCostMaxValue;

      set
      {
        // These setters do no range check: they do not keep min below max or the bands contiguous.
        // The defaults give low 0 to 25, medium 26 to 50 and high 51 to 100.
        m_highCostMaxValue = value;
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Gets or sets high cost min value
    /// </summary>
    public int HighCostMinValue
    {
      get => m_highCostMinValue;

      set
      {
        m_highCostMinValue = value;
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Gets or sets low cost max value
    /// </summary>
    public int LowCostMaxValue
    {
      get => m_lowCostMaxValue;

      set
      {
        m_lowCostMaxValue = value;
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Gets or set low cost min value
    /// </summary>
    public int LowCostMinValue
    {
      get => m_lowCostMinValue;

      set
      {
        m_lowCostMinValue = value;
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Gets or sets medium cost max value
    /// </summary>
    public int MediumCostMaxValue
    {
      get => m_mediumCostMaxValue;

      set
      {
        m_mediumCostMaxValue = value;
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Gets or sets medium cost min value
    /// </summary>
    public int MediumCostMinValue
    {
      get => m_mediumCostMinValue;

      set
      {
        m_mediumCostMinValue = value;
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Gets or sets theme
    /// </summary>
    public string Theme
    {
      get => _theme;

      set
      {
        var old = _theme;
        // Stored before the skin is changed, because ChangeDevExpressTheme reads
        // SelectedDevExpressTheme, which is derived from Theme.
        _theme = value;

        // if the new theme is not equal to the old theme or (the new theme is equal to the old one
        // but the current theme is not initialized as the default theme) -> since even if the new 
        // theme is equal to the old one, if it's not initialized, it will have the value of the 
        // first theme by default, but in fact, no theme was initialized yet and we have to do it
        if (!string.Equals(old, value, StringComparison.OrdinalIgnoreCase) || !m_initialized)
        {
          //change DevExpress theme
          ChangeDevExpressTheme();
          // The skin is applied before IconsRefreshed and ThemeChanged, so handlers see the new
          // skin. The comparison ignores case, so changing only the case stores the new value
          // without reapplying the skin.
          OnIconsRefreshed();
          OnThemeChanged();
          m_initialized = true;
        }

        // Raised on every assignment, even when the theme is unchanged, as the other setters also
        // do. ApplicationOptions relays it as Changed while subscribed.
        OnColorScalingOptionsChanged();
      }
    }

    /// <summary>
    /// Tracks if theme was already set
    /// </summary>
    private bool m_initialized = false;

    /// <summary>
    /// Suppresses ColorScalingOptionsChanged until EnabeScalingOptionsChanged is called. Calls do
    /// not nest: one enable undoes any number of disables. No event is raised afterwards for
    /// changes made in between.
    /// </summary>
    public void DiableScalingOptionsChanged()
    {
      _colorScalingOptionsChangedDisabled = true;
    }

    public void EnabeScalingOptionsChanged()
    {
      _colorScalingOptionsChangedDisabled = false;
    }

    /// <summary>
    /// Raises ColorScalingOptionsChanged event
    /// </summary>
    private void OnColorScalingOptionsChanged()
    {
      if (ColorScalingOptionsChanged != null && !_colorScalingOptionsChangedDisabled)
      {
        ColorScalingOptionsChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Raises ThemeChanged event
    /// </summary>
    protected virtual void OnThemeChanged() => ThemeChanged?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Changes DevExpress theme to match the user selected theme
    /// </summary>
    private void ChangeDevExpressTheme()
    {
      // Changes the process-wide default look and feel, so every control following
      // UserLookAndFeel.Default is reskinned.
      UserLookAndFeel theme = UserLookAndFeel.Default;
      theme.UseWindowsXPTheme = false;
      theme.Style = LookAndFeelStyle.Skin;
      // The skin is found by Theme's position in AvailableThemes, so the two lists must stay in
      // the same order, and IsDarkTheme relies on index 1. Theme must match a listed name exactly,
      // including case. Otherwise IndexOf gives -1 and the lookup throws.
      theme.SkinName = SelectedDevExpressTheme;
    }

    /// <summary>
    /// Raises IconsRefreshed event
    /// </summary>
    protected virtual void OnIconsRefreshed() => this.IconsRefreshed?.Invoke(this, EventArgs.Empty);
  }
}
