using System;

namespace SelsaRen.Common.Refactoring.Types
{
  /// <summary>
  /// A flags enum, hiding or disabling UI elements in refactoring forms.
  /// Wizard and dialog refactors adhere to the same configuration.
  /// </summary>
  [Flags]
  public enum RefactorOutputOptions
  {
    /// <summary>
    /// A refactor has to show up everything it can.
    /// </summary>
    None              = 0x00,
    /// <summary>
    /// REFACTOR-SPECIFIC: Show a summary/statistics table in the output script;
    /// if not, the process is silent.
    /// </summary>
    IncludeSummaryInScript = 0x01,
    /// <summary>
    /// Show TODO items as text in the script; if not, just a statement in the form.
    /// </summary>
    ToDoInText        = 0x02,
    /// <summary>
    /// A combination of IncludeSummaryInScript and ToDoInText.
    /// </summary>
    All               = 0x03, // Never equal to [None | ...] in code, always use [All & ...]
    /// <summary>
    /// Collect the summaries of the run (read back through the engine's Summaries).
    /// </summary>
    Summaries         = 0x04,
    /// <summary>
    /// Report no warnings.
    /// </summary>
    NoWarnings        = 0x08
  }
}
