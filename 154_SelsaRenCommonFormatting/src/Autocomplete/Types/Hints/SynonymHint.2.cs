using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	/// <summary>
	/// Synonym entry whose children are the columns of the table or view it points to.
	/// </summary>
	internal class SynonymHint : ObjectHint
	{
		public SynonymHint(Sql2005Synonym sqlSynonym, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent)
			: base(sqlSynonym, dbDescription, hintDataSource, parent)
		{
		}

		public override bool HasChilds
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Resolves the synonym's base name through the metadata provider. It returns null for a
		/// null synonym, for unknown scripting, or when no table or view is found.
		/// </summary>
		public static ObjectItem GetRealObjectBySynonym(Sql2005Synonym synonym, DbDescription currentDatabaseDescription, IMetadataProvider metadataProvider)
		{
			if (synonym == null)
				return null;

			var objName = new ObjectName(synonym.BaseObjectName);
			var scripting = metadataProvider.GetScripting(objName, currentDatabaseDescription);

			if (scripting == null)
				return null;

			// Only tables and views are resolved, so a synonym for a procedure or function gets no
			// children.
			return new MetadataHelper(scripting).FindObject(objName.ConvertToRefactoringObjectName(), SqlTypes.Table | SqlTypes.View);
		}

		internal override void LoadSubItems()
		{
			var scriptingHintDataSource = DataSource as ScriptingHintDataSource;
			if (scriptingHintDataSource == null)
				return;

			var autocomplete = scriptingHintDataSource.AutoComplete;
			if (autocomplete == null)
				return;

			var objectAndColumns = GetRealObjectBySynonym(Object as Sql2005Synonym, DbDescription, autocomplete.GetMetadataProvider());
			if (objectAndColumns == null)
				return;

			// Column details need the object script to be loaded first. This happens only when the
			// host supplies a script source.
			if (autocomplete.GetScriptingObject != null)
			{
				var obj2005 = objectAndColumns.Obj;
				if (obj2005 != null && objectAndColumns.Scripting != null)
				{
					ReloadOnDemandHelper.LoadObjectScript(obj2005, objectAndColumns.Scripting);
				}
			}

			foreach (ColumnItem column in objectAndColumns.Columns)
			{
				Childs.Add(new ColumnHint(column.SqlColumn, objectAndColumns.Scripting, DbDescription, DataSource, this, false));
			}
		}
	}
}
