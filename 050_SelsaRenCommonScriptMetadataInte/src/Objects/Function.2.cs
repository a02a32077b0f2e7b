/*
 * Defines functions as body objects. Each one records the given object type string and copies the
 * store's quoted-identifier and ANSI-nulls settings when it is constructed.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class Function : BodyObject
	{
		public Function(DataObjectsStore dataObjectsStore, string objectType)
			: base(dataObjectsStore, SqlTypes.Function)
		{
			object_type = objectType;
			IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
			IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
		}
    }
}
