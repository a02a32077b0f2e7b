/*
 * Metadata object for a standalone default, a body object whose object type is D.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class Default : BodyObject
    {
        public Default(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Default)
        {
            object_type = "D";
        }
    }
}
