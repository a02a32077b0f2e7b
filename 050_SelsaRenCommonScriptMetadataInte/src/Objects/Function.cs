/*
 * Represents a function body object whose type code comes from the caller and whose
 * quoted-identifier and ANSI-null settings are copied from the store when it is built.
 */
namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	using SelsaRen.Common.ScriptMetadata.Internal.Enums;


	internal class Function : BodyObject
	{
		public Function(DataObjectsStore dataObjectsStore, string objectType) : base(dataObjectsStore, SqlTypes.Function)
		{
			this.object_type = objectType;
			this.IsQuotedIdentifiers = dataObjectsStore.IsQuotedIdentifiersOn;
			this.IsAnsiNulls = dataObjectsStore.IsAnsiNullsOn;
		}
	}
}
