/*
 * Signals a path whose extension could not be handled. Message shows only that path.
 */
using System;

namespace SSRSLoader.Exceptions
{
[Serializable]
public class UnexpectedCatalogItemExtensionException : SSRSLoaderException
{
public UnexpectedCatalogItemExtensionException(string path)
{
Path = path;
}

public override string Message => 
$"Path={Path}";

public string Path { get; private set; }
}
}
