using SelsaRen.Common.ScriptMetadata.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
	/// <summary>
	/// describes Procedure class
	/// </summary>
	internal class Procedure : BodyObject 
	{
		/// <summary>
		/// is procedure for replication
		/// </summary>
		bool is_for_replication = false;

		/// <summary>
		/// object constructor
		/// </summary>
		/// <param name="dataObjectsStore">data objects store</param>
		public Procedure(DataObjectsStore dataObjectsStore) : base(dataObjectsStore, SqlTypes.Procedure) 
		{
			// "P" is the default object type; setting IsForReplication switches it to "RF".
			object_type = "P";
			IsRecompiled = false;
			IsEncrypted = false;
		}

		/// <summary>
		/// is procedure for replication
		/// </summary>
		internal bool IsForReplication
		{
			get
			{
				return is_for_replication;
			}
			set
			{
				is_for_replication = value;
				// The switch only goes one way: setting false later leaves "RF" in place.
				if (is_for_replication)
					object_type = "RF";
			}
		}
	}
}
