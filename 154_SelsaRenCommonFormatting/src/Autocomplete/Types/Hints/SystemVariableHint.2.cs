using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Built-in @@ variable entry.
	/// </summary>
	internal class SystemVariableHint : NamedHint
	{
		public SystemVariableHint(string name, HintDataSource hintDataSource)
			: base(name, HintType.Variable, hintDataSource)
		{ }

		public override string Description
		{
			get { return string.Empty; }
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

		/// <summary>
		/// The name is never qualified, because variables have no server, database or schema part.
		/// </summary>
		internal override ObjectName GetFullName(out ObjectNamePart[] parts)
		{
			var objName = new ObjectName();
			objName.Name = DisplayName;
			parts = new[] { ObjectNamePart.Name };
			return objName;
		}

		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// An empty prefix matches everything. Otherwise the match is case-insensitive on the
			// name.
			return string.IsNullOrEmpty(partialName) || CheckOnPartialName(name, partialName, true, isQuotedName);
		}
	}
}
