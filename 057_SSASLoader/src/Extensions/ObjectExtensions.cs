/*
 * Uses reflection to read a named public property from the object's runtime type, returning null
 * when no such property exists.
 */
using System.Reflection;

namespace SSASLoader.Extensions
{
	public static class ObjectExtensions
	{
		public static object GetPrivateMember(this object obj, string memberName)
		{
			var prop = obj.GetType().GetProperty(memberName);
			return prop != null ? prop.GetValue(obj) : null;
		}
	}
}
