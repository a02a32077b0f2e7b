/*
 * Internal constructor: only this assembly raises it, others can only catch it.
 */
using System;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class MetadataLoadException : Exception
	{
		internal MetadataLoadException(string message) : 
			base(message)
		{
		}
	}
}
