/*
 * Node record for the reports tree. It holds a group heading, a message row of a chosen type or a
 * wrapped report definition, each with a child list for nesting.
 */
using System.Collections.Generic;
using SelsaRen.Audit.Shared.Types.Entities;

namespace SelsaRen.Audit.UI.Shared.Reports.ViewModel
{
  public class ReportWrapper
  {
    private string m_text;

    public ReportWrapper(ReportDefinitionEntity report):this()
    {
      Report = report;
      Type = ReportItemType.Report;
      Text = Report.DefinitionName;
    }
    
    public ReportWrapper(string groupText):this()
    {
      Type = ReportItemType.Group;
      Text = groupText;
    }

    public ReportWrapper(string message, ReportItemType type):this()
    {
      Type = type;
      Text = message;
    }

    /// <summary>
    /// Every public constructor chains here, so Children is never null and every new item starts
    /// unsaved.
    /// </summary>
    private ReportWrapper()
    {
      Children = new List<ReportWrapper>();
      IsSaved = false;
    }

    public List<ReportWrapper> Children { get; private set; }

    public bool IsEdited { get; set; }

    public bool IsSaved { get; set; }

    public ReportDefinitionEntity Report { get; private set; }

    public string TemplatedText { get; set; }

    public string Text
    {
      get
      {
        // A wrapped report always shows its current DefinitionName, so setting Text has no visible
        // effect once Report is set.
        if (Report != null)
        {
          return Report.DefinitionName;
        }
        return m_text;
      }
      set { m_text = value; }
    }

    public ReportItemType Type { get; set; }

    public enum ReportItemType
    {
      Group,
      ReportTemplate,
      Report,
      ReportDefault
    }
  }
}
