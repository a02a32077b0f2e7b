/*
 * Describes a stored procedure as a body object with object type "P", not recompiled or encrypted
 * by default. Setting IsForReplication to true switches the type to "RF", and clearing it later
 * does not restore "P".
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	internal class Procedure :
		BodyObject
	{
		private bool is_for_replication;

		public Procedure(DataObjectsStore dataObjectsStore)
			: base(dataObjectsStore, SqlTypes.Procedure)
		{
			is_for_replication = false;
			object_type = "P";
			IsRecompiled = false;
			IsEncrypted = false;
		}

		internal bool IsForReplication
		{
			get { return is_for_replication; }
			set
			{
				is_for_replication = value;
				if (is_for_replication)
				{
					object_type = "RF";
				}
			}
		}
	}
}
