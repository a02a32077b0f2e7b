using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Represents the index hints.
	/// </summary>
	internal class IndexHint : BaseHint
	{
		private readonly DbDescription dbDescription;

		/// <summary>
		/// Creates a new index hint.
		/// </summary>
		/// <param name="dbDescription">The database description.</param>
		/// <param name="index">The index object.</param>
		/// <param name="dataSource">The data source.</param>
		/// <param name="parent">The parent hint.</param>
		public IndexHint(DbDescription dbDescription, SqlIndex index, HintDataSource dataSource, IHint parent = null)
			: base(HintType.Index, dataSource, parent)
		{
			this.dbDescription = dbDescription;
			Index = index;
		}
		public override string Description
		{
			get
			{
				// Shows the owning object's qualified name, or empty for an index without a
				// parent.
				return Index.Parent != null ? Index.Parent.QualifiedName : string.Empty;
			}
		}
		public override string DisplayName
		{
			get { return Index.Name; }
		}
		public override bool HasChilds
		{
			get { return false; }
		}
		/// <summary>
		/// Gets the index object.
		/// </summary>
		public SqlIndex Index { get; }
		internal override bool IsAllowedQuoteName
		{
			get { return true; }
		}

		internal override bool CheckOnObjectName(ObjectName inName)
		{
			// An index whose parent is not a SqlObject never matches a qualified name.
			var parent = Index.Parent as SqlObject;			
            return parent != null && CheckServerName(dbDescription, inName) && CheckDatabaseName(dbDescription, inName) && CheckSchemaName(dbDescription, parent, inName) && CheckName(dbDescription, parent, inName);
		}
		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			return CheckOnPartialName(Index.Name, partialName, true, isQuotedName);
		}
		internal override void LoadSubItems()
		{
			//Does nothing			
		}
	}
}
