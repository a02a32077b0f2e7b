/*
 * A CLR routine of the procedure class with the fixed object type code PC.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	class ClrProcedure : ClrBody
	{
		public ClrProcedure(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Procedure)
		{
			object_type = "PC";
		}
	}
}
