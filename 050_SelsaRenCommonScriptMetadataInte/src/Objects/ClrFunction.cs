/*
 * A CLR function whose object type code is supplied by the caller. It captures the store's
 * quoted-identifier and ANSI-null settings at construction.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class ClrFunction : ClrBody
	{
		public ClrFunction(DataObjectsStore dataObjectsStore, string objectType) : base(dataObjectsStore, SqlTypes.Function)
		{
			object_type = objectType;
			IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
			IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
		}
	}
}
