/*
 * Inverts ObjectNotExistCheck, so the error applies when the named object is found rather than
 * missing.
 */
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	///     Class checks correct object
	/// </summary>
	internal class ObjectExistCheck : ObjectNotExistCheck
	{
		internal ObjectExistCheck(SyntaxError error, Location baseLocation, ObjectName name, SqlTypes types) : base(error, baseLocation, name, types)
		{
			// no code
		}

		internal override bool NeedAddErrors(MetadataHelper metadataHelper)
		{
			// The base call still runs in full, so on a miss it can set NotLoadedDatabase even
			// though no error is added here.
			return base.NeedAddErrors(metadataHelper) == false;
		}
	}
}
