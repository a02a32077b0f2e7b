/*
 * Common base for this library's exceptions, built on ApplicationException with the three usual
 * constructors.
 */
using System;

namespace SSRSLoader.Exceptions
{
[Serializable]
public class SSRSLoaderException : ApplicationException
{
public SSRSLoaderException()
{
}

public SSRSLoaderException(string message) : base(message)
{
}

public SSRSLoaderException(string message, Exception inner) : base(message, inner)
{
}
}
}
