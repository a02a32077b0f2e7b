using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Completion entry for an XML index, matched through its parent object.
	/// </summary>
	internal class XmlIndexHint : BaseHint
	{
		private readonly DbDescription dbDescription;
		private readonly Sql2005XmlIndex index;

		public XmlIndexHint(DbDescription dbDescription, Sql2005XmlIndex index, HintDataSource dataSource, IHint parent)
			: base(HintType.XmlIndex, dataSource, parent)
		{
			this.dbDescription = dbDescription;
			this.index = index;
		}

		public override string DisplayName
		{
			get { return Index.Name; }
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
			get { return true; }
		}

		public Sql2005XmlIndex Index
		{
			get { return index; }
		}

		internal override void LoadSubItems()
		{
		}

		internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
		{
			// Always case-insensitive matching.
			return CheckOnPartialName(Index.Name, partialName, true, isQuotedName);
		}

		internal override bool CheckOnObjectName(ObjectName name)
		{
			var parentSqlObject = Index.Parent as SqlObject;

			// Fails when the parent is not a SqlObject. Otherwise the server, database, schema and
			// name parts must all match.
			return parentSqlObject != null
				&& CheckServerName(dbDescription, name)
				&& CheckDatabaseName(dbDescription, name)
				&& CheckSchemaName(dbDescription, parentSqlObject, name)
				&& CheckName(dbDescription, parentSqlObject, name);
		}
	}
}
