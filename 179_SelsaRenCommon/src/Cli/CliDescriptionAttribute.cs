/*
 * Attaches a description to a field or property. Each read of Description fetches the text from a
 * named static property of a given type, through reflection.
 */
using System;
using System.Reflection;

namespace SelsaRen.Common.Cli
{
	///<summary>
	/// Description attribute for classes, fields and properties
	///</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class CliDescriptionAttribute : Attribute
	{
		private readonly string r_name;
		private readonly Type r_type;
		public CliDescriptionAttribute(string name, Type type)
		{
			r_name = name;
			r_type = type;
		}

		public string Description
		{
			// DeclaredOnly means the property must be declared on r_type itself; an inherited
			// static property is not found.
			get { return (string)r_type.InvokeMember(r_name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.DeclaredOnly, null, null, null); }
		}
	}
}
