using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    // The Scripting type is not CLS-compliant.
    // This type must be marked with CLSCompliantAttribute because it is visible from outside this assembly.
    [System.CLSCompliant(false)]
    public delegate Scripting.Scripting GetScripterHandler(string server, string database);
}
