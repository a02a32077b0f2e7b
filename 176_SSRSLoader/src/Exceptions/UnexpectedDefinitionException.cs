/*
 * Wraps an XML definition that could not be interpreted.
 */
using System.Xml.Linq;

namespace SSRSLoader.Exceptions
{
public class UnexpectedDefinitionException : SSRSLoaderException
{
public UnexpectedDefinitionException(XElement definition)
{
Definition = definition;
}

public XElement Definition { get; }

/// <summary>
/// Each part checks Definition for null and prints NULL in its place, so reading Message does not
/// fail when there is no element.
/// </summary>
public override string Message =>
		$"DefinitionName={(Definition != null ? Definition.Name : "NULL")}, " +
		$"Namespace={(Definition != null ? Definition.Name.Namespace.NamespaceName : "NULL")}, " +
		$"DefaultNamespace={(Definition != null ? Definition.GetDefaultNamespace() : "NULL")}";
}
}
