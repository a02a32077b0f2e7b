using System;
using System.Xml.Serialization;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.ViewModel;
using System.Reflection;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
  /// <summary>
  /// Query execution options
  /// </summary>
  [XmlRoot(ElementName = "QueryExecutionOptions", IsNullable = false)]
  [Serializable]
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public class QueryExecutionOptions : ViewModelBase
  {
    /// <summary>
    /// Holds value if query tracing is on
    /// </summary>
    private bool m_queryTraceOn;

    /// <summary>
    /// Holds value if word wrap is enabled
    /// </summary>
    private bool m_wordWrap = true;

    /// <summary>
    /// Occurs when word wrap has changed
    /// </summary>
    public event EventHandler WordWrapChanged;

    /// <summary>
    /// Gets if the options fire their property changed events or not
    /// </summary>
    [XmlIgnore]
    public bool RaiseOptionsChanged { get; private set; } = true;

    /// <summary>
    /// Gets or sets value if query tracing is on
    /// </summary>
    public bool QueryTraceOn
    {
      get => m_queryTraceOn;

      set
      {
        m_queryTraceOn = value;
        // The name string must match the property. It is raised through ViewModelBase on every
        // assignment, even with an unchanged value.
        OnPropertyChanged("QueryTraceOn");
      }
    }

    /// <summary>
    /// Gets or sets value if word wrap is on
    /// </summary>
    public bool WordWrap
    {
      get => m_wordWrap;

      set
      {
        m_wordWrap = value;
        // Word wrap raises its own event rather than a property change notification.
        OnWordWrapChanged();
      }
    }

    /// <summary>
    /// Gets or sets value if system procedures should be displayed
    /// </summary>
    public bool ShowSystemProcedures { get; set; }

    /// <summary>
    ///  Gets or sets value if execution results should be shown
    /// </summary>
    public bool ShowExecutionResults { get; set; }

    /// <summary>
    /// Disables OptionsChange event firing
    /// </summary>
    public void DisableOptionsChanged()
    {
      // Only sets the flag. The setters in this class raise their events without checking it, and
      // re-enabling raises nothing for changes made in between.
      RaiseOptionsChanged = false;
    }

    /// <summary>
    /// Enables OptionsChange event firing
    /// </summary>
    public void EnableOptionsChanged()
    {
      RaiseOptionsChanged = true;
    }

    /// <summary>
    /// Raises WordWrapChanged event
    /// </summary>
    protected virtual void OnWordWrapChanged() => WordWrapChanged?.Invoke(this, EventArgs.Empty);
  }
}
