/*
 * Converts SMO object-permission records into this library's form, optionally keeping only those
 * whose permission set IsOverlappedWith a filter.
 */
using System.Collections.Generic;

namespace SelsaRen.Enforce.SqlServer
{
	public sealed class ObjectPermissionInfo : PermissionInfo
	{
		internal ObjectPermissionInfo(Microsoft.SqlServer.Management.Smo.ObjectPermissionInfo pi) : base(pi)
		{
			PermissionType = ObjectPermissionSet.CreateFromSmo(pi.PermissionType);
		}

		public ObjectPermissionSet PermissionType
		{
			get;
		}

		internal static ObjectPermissionInfo[] CreateFromSmo(Microsoft.SqlServer.Management.Smo.ObjectPermissionInfo[] infos, ObjectPermissionSet filter = null)
		{
			ObjectPermissionInfo[] ret;

			// With no filter or an empty input, every record maps one to one, in order. infos must
			// not be null, since its Length is read first. With a filter, a record is kept only
			// when its converted set IsOverlappedWith the filter, so the result may be shorter
			// than the input.
			if (null == filter || infos.Length == 0)
			{
				ret = new ObjectPermissionInfo[infos.Length];
				for(int i=0; i<infos.Length; i++)
					ret[i] = new ObjectPermissionInfo(infos[i]);
			}
			else
			{
				List<ObjectPermissionInfo> list = new List<ObjectPermissionInfo>();
				foreach (Microsoft.SqlServer.Management.Smo.ObjectPermissionInfo pi in infos)
				{
					ObjectPermissionInfo opi = new ObjectPermissionInfo(pi);
					if(opi.PermissionType.IsOverlappedWith(filter))
						list.Add(opi);
				}

				ret = list.ToArray();
			}

			return ret;
		}
	}
}
