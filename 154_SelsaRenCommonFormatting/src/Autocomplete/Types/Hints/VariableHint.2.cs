using System;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Variable declared in the current script, with the declared type as its description.
	/// </summary>
	internal class VariableHint : NamedHint
	{
		private readonly string m_description = string.Empty;

		public VariableHint(string name, string description, HintDataSource hintDataSource)
			: base(name, HintType.Variable, hintDataSource)
		{
			m_description = description;

			// Marks the entry as coming from the script text and not from database metadata.
			HintStyle = HintStyle.HintFromScript;
		}

		public VariableHint(string name, string description, HintType type, HintDataSource hintDataSource)
			: base(name, type, hintDataSource)
		{
			m_description = description;

			HintStyle = HintStyle.HintFromScript;
		}

		internal override ObjectName GetFullName(out ObjectNamePart[] parts)
		{
			var objName = new ObjectName();
			objName.Name = DisplayName;
			parts = new[] { ObjectNamePart.Name };
			return objName;
		}

		public override string Description
		{
			get { return m_description; }
		}

		public override bool HasChilds
		{
			get { return false; }
		}

		internal override bool IsAllowedQuoteName
		{
			get { return false; }
		}

		internal override void LoadSubItems()
		{ }

		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// A prefix starting with "@@" is meant for system variables, so local variables are
			// hidden then.
			return string.IsNullOrEmpty(partialName) || (!partialName.StartsWith("@@", StringComparison.Ordinal) && CheckOnPartialName(name, partialName, true, isQuotedName));
		}
	}
}
