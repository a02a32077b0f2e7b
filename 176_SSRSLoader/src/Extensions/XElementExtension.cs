/*
 * Finds the namespace that identifies an XML definition and tests it against a known one.
 */
using SelsaRen.Common.Logging;
using SSRSLoader.Exceptions;
using System.Xml.Linq;

namespace SSRSLoader.Extensions
{
static class XElementExtension
{
/// <summary>
/// Uses the default namespace in scope if it is not blank, then falls back to the element's own
/// namespace. If both are blank, it logs and throws UnexpectedDefinitionException.
/// </summary>
public static XNamespace GetPrimaryNamespace(this XElement t)
{
var defaultNs = t.GetDefaultNamespace();

if (defaultNs?.NamespaceName.IsNullOrWhiteSpace() == false)
{
return defaultNs;
}

var ns = t.Name.Namespace;

if (ns?.NamespaceName.IsNullOrWhiteSpace() == false)
{
return ns;
}

var e = new UnexpectedDefinitionException(t);
Logger.Exception(e);
throw e;
}

/// <summary>
/// Any exception from GetPrimaryNamespace reaches the caller rather than producing false.
/// </summary>
public static bool PrimaryNamespaceIs(this XElement t, XNamespace ns)
{
if (t.GetPrimaryNamespace() == ns)
{
return true;
}

return false;
}
}
}
