/*
 * Records the type of a SOAP catalog item that could not be handled.
 */
using System;

namespace SSRSLoader.Exceptions
{
[Serializable]
public class UnexpectedCatalogItemTypeException : SSRSLoaderException
{
/// <summary>
/// The 2010 item supplies a type-name string directly.
/// </summary>
public UnexpectedCatalogItemTypeException(SoapSvc2010.CatalogItem kernel)
{
CatalogItemTypeName = kernel.TypeName;
}

/// <summary>
/// The 2006 and 2005 items carry an enum, so its name is stored through ToString.
/// </summary>
public UnexpectedCatalogItemTypeException(SoapSvc2006.CatalogItem kernel)
{
CatalogItemTypeName = kernel.Type.ToString();
}

public UnexpectedCatalogItemTypeException(SoapSvc2005.CatalogItem kernel)
{
CatalogItemTypeName = kernel.Type.ToString();
}

public string CatalogItemTypeName { get; private set; }

public override string Message =>
		$"CatalogItemTypeName={CatalogItemTypeName}";
}
}
