using System;

namespace SelsaRen.Comply.Shared.Security
{
	/// <summary>
	/// This is a class used for holding a pair of strings, e.g. fieldName and Value
	/// </summary>
	[Serializable]
	[System.Reflection.Obfuscation(ApplyToMembers = true, Exclude = true)]
	public class ComplyValue
	{
		public ComplyValue()
		{
			// Required for deserialization
		}

		public string FieldName { get; set; }
		public object Value { get; set; }

		public ComplyValue(string fieldName, object value)
		{
			FieldName = fieldName;
			Value = value;
		}
	}
}
