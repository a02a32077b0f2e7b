using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Represents label hint.
	/// </summary>
	internal class LabelHint : NamedHint
	{
		/// <summary>
		/// Creates a label hint.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="hintDataSource">The hint data source.</param>
		public LabelHint(string name, HintDataSource hintDataSource)
			: base(name, HintType.Label, hintDataSource)
		{			
		}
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

		/// <summary>
		/// A label is a single bare name, no qualification.
		/// </summary>
		internal override ObjectName GetFullName(out ObjectNamePart[] parts)
		{
			ObjectName objName = new ObjectName();
			objName.Name = DisplayName;
			parts = new[] { ObjectNamePart.Name };

			return objName;
		}

		internal override void LoadSubItems()
		{
			//Does nothing			
		}
	}
}
