/*
 * Lists the two script languages, SQL and VBScript, as enum values.
 */
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Controls
{
    public enum ScriptLanguage
    {
        SQL,
        VBScript
    }
}
