/*
 * Describes a rule as a body object whose object type is "R".
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class Rule :
		BodyObject
	{
		public Rule(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Rule)
		{
			object_type = "R";
		}
	}
}
