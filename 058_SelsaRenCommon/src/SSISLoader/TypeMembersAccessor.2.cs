using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Common.SsisLoader
{
	internal static class TypeMembersAccessor
	{
		/// <summary>
		/// Extracts and returns the type's properties, including the public properties of a type's interfaces.
		/// </summary>
		public static ICollection<PropertyInfo> GetTypeProperties(Type type)
		{
			// Sorted by name so callers always see properties in a fixed order. A type property
			// wins over an interface property with the same name, and only the first interface
			// declaring a name is kept.
			SortedDictionary<string, PropertyInfo> propertyList = new SortedDictionary<string, PropertyInfo>();

			//Get type properties first since they override interface properties with the same name:
			foreach (PropertyInfo pi in type.GetProperties())
			{
				propertyList.Add(pi.Name, pi);
			}
			
			//Add interface only properties. The interface properties will be overriden by the type's if they have the same name:
			foreach (Type i in type.GetInterfaces())
			{
				foreach (PropertyInfo pi in i.GetProperties())
				{
					if (propertyList.ContainsKey(pi.Name) == false)
					{
						propertyList.Add(pi.Name, pi);
					}
				}
			}

			return propertyList.Values;
		}

		/// <summary>
		/// Public fields only, sorted by name.
		/// </summary>
		public static ICollection<FieldInfo> GetTypeFields(Type type)
		{
			SortedDictionary<string, FieldInfo> fieldList = new SortedDictionary<string, FieldInfo>();

			foreach (FieldInfo fi in type.GetFields())
			{
				fieldList.Add(fi.Name, fi);
			}

			return fieldList.Values;
		}
	}
}
