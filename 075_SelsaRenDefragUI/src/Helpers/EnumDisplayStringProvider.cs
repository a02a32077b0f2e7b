using System;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;

namespace SelsaRen.Defrag.UI.Helpers
{
	/// <summary>
	/// The text an enum value shows: its Description attribute, else its name with its words split ("RebuildOnline" is
	/// "Rebuild online").
	/// </summary>
	public class EnumDisplayStringProvider
	{
		public string GetDisplayString(Enum value)
		{
			if (value == null)
				return string.Empty;
			FieldInfo field = value.GetType().GetField(value.ToString());
			var description = field?.GetCustomAttribute<DescriptionAttribute>();
			if (description != null)
				return description.Description;
			string words = Regex.Replace(value.ToString(), "(?<=[a-z0-9])([A-Z])", " $1");
			return words.Length > 1 ? words.Substring(0, 1) + words.Substring(1).ToLowerInvariant() : words;
		}
	}
}
