using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Class represent check for existence of Object in database which
	/// can generate error if object exists.
	/// </summary>
	internal class ObjectExistCheck : ObjectNotExistCheck
	{
		/// <summary>
		/// Creates new instance of <see cref="ObjectExistCheck"/>.
		/// </summary>
		/// <param name="error">Error to be generated</param>
		/// <param name="baseLocation">Base location on which error position will be calculated.</param>
		/// <param name="name">Name of Object to be checked.</param>
		/// <param name="types">Types of Object to be checked.</param>
		internal ObjectExistCheck(SyntaxError error, Location baseLocation, ObjectName name, SqlTypes types)
			: base(error, baseLocation, name, types) { }

		/// <summary>
		/// Checks whether error should be generated or not.
		/// </summary>
		/// <param name="metadataHelper"><see cref="MetadataHelper"/> which should be used to get metadata.</param>
		/// <returns>True if error should be generated.</returns>
		internal override bool NeedAddErrors(MetadataHelper metadataHelper)
		{
			// Inverse of the base check: the error is raised when the object is found, for
			// statements that must not name an existing object.
			return !base.NeedAddErrors(metadataHelper);
		}
	}
}
