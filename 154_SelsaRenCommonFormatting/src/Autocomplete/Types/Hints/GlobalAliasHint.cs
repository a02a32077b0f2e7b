using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Represents alias hint for database objects.
	/// </summary>
	internal class GlobalAliasHint : ObjectHint
	{
		/// <summary>
		/// Creates a new global alias hint.
		/// </summary>
		/// <param name="alias">The alias.</param>
		/// <param name="object">The special object.</param>
		/// <param name="dbDescription">The database description.</param>
		/// <param name="hintDataSource">The hint data source.</param>
		/// <param name="parent">The parent hint.</param>
		public GlobalAliasHint(string alias, SqlObject @object, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent = null)
			: base(HintType.GlobalAlias, @object, dbDescription, hintDataSource, parent)
		{
			Alias = alias;
		}
		public string Alias { get; }
		public override string DisplayName
		{
			get { return Alias; }
		}
		internal override bool IsAllowedQuoteName
		{
			get { return true; }
		}
		/// <summary>
		/// An alias is matched only when nothing qualifies it.
		/// </summary>
		internal override bool CheckOnObjectName(ObjectName inName)
		{
			return inName.IsEmpty;
		}
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// Matching follows the database's case sensitivity, unlike most hints, which always
			// ignore case.
			return CheckOnPartialName(Alias, partialName, CommonHelper.IsCaseInsensitiveDb(DbDescription), isQuotedName);
		}
	}
}
