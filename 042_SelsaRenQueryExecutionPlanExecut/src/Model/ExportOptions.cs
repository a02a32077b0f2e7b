using System;
using System.Reflection;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
  /// <summary>
  /// Export options: the author and legal text and which parts of the header an export carries.
  /// </summary>
  [Serializable]
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public class ExportOptions
  {
    public string Author { get; set; } = "[Insert author name]";

    public string Legal { get; set; } = "© 2018 [Insert company name]";

    public bool ExportHeader { get; set; }

    public bool ExportAuthor { get; set; }

    public bool ExportDate { get; set; }

    public bool ExportLegal { get; set; }
  }
}
