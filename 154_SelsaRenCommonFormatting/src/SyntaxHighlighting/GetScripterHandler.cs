/*
 * Returns a Scripting object for a server and database name, and is marked not CLS-compliant.
 */
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  [CLSCompliant(false)]
  public delegate SelsaRen.Common.Scripting.Scripting GetScripterHandler(string server, string database);
}
