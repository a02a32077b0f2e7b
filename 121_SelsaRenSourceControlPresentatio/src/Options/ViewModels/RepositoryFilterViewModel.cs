/*
 * Builds a filter grid of objects that were added or changed on the repository side of the current
 * link, and stores the exclusions in the link's repository-side collection. Init collects
 * differences from schema files, migration scripts, static data and custom scripts, and
 * FileHandler.CheckFilter is on only while it collects them. UpdateModel writes the unchecked rows
 * and the excluded types and schemas back.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Util;
using SelsaRen.SourceControl.Presentation.Options.Labels;
using SelsaRen.SourceControl.Presentation.Options.Utils;

namespace SelsaRen.SourceControl.Presentation.Options.ViewModels
{
	public class RepositoryFilterViewModel : FilterViewModel
	{
		private SqlObjectInfoCollection Model { get; set; }

		public override void Init()
		{
			LinkDatabaseInfo linkModel = NewApplicationOptions.Instance.LinksCollection.GetLink(CurrentSession);
			// When the session has no link, nothing is loaded and Model stays unset.
			if (linkModel == null) return;

			LinkDatabaseInfo linkDatabaseInfo = CurrentSession.GetLinkInfo();
			Model = linkModel.DatabaseInfo.RepoSideSqlObjectsCollection;

			ExcludedSchemas = Model.Excluded.GetSchemasFilter().Select(sch => sch.Name).ToList();
			ExcludedTypes = Model.Excluded.GetTypesFilter().Select(t => t.Type == SqlObjClass.All && string.IsNullOrEmpty(t.Name)
				? "Custom scripts"
				: t.Type.SqlObjClassFullName()).ToList();

			SqlObjects.Clear();
			var scripter = new Scripting();
			// The scripter is fully reloaded from the session's connection string before it is
			// used for the schema differences.
			scripter.FullReload(CurrentSession.ConnectionString);
			List<ActionCenterObject> allObjects = new List<ActionCenterObject>();

			FileHandler.CheckFilter = true;
			allObjects.AddRange(FileHandler.GetSchemaDifferences(linkDatabaseInfo, scripter));
			allObjects.AddRange(MigrationScriptsHandler.GetMigrationScriptsDifferences(linkDatabaseInfo));
			allObjects.AddRange(StaticDataHandler.GetStaticDataDifferences(linkDatabaseInfo));
			allObjects.AddRange(CustomScriptsHandler.GetCustomScriptsDifferences(linkDatabaseInfo));
			FileHandler.CheckFilter = false;

			List<ActionCenterObject> addedObjects = new List<ActionCenterObject>();
			// Only objects added on the repository, or whose files differ, become rows, and all of
			// them start checked.
			addedObjects.AddRange(allObjects.Where(x => x.ChangeType == SelsaRen.Common.SourceControl.Enums.ChangeType.AddedOnRepository || x.ChangeType == SelsaRen.Common.SourceControl.Enums.ChangeType.DifferentFile));
			foreach (SQLObject repositoryObject in addedObjects.Select(actionCenterObject =>
				new SQLObject(actionCenterObject.Type, actionCenterObject.Schema, actionCenterObject.Name)))
			{
				SqlObjects.Add(new FilterInfoModel(repositoryObject, true));
			}
			
			// Saved exclusions that are not among those differences are added as unchecked rows,
			// so existing exclusions stay visible.
			Model.Excluded.GetObjectFilter().Except(SqlObjects, new SQLObjectEqualityComparer()).ToList()
				.ForEach(x => { SqlObjects.Add(new FilterInfoModel(x, false)); });

			Model.AddToCollection(SqlObjects.Cast<SQLObject>().ToList());

			foreach (var modelExcludedObject in Model.Excluded.GetObjectFilter())
			{
				// Unchecks the row that matches each saved exclusion, including rows that came
				// from the differences.
				SqlObjects.ToList().Find(x => x.Equals(modelExcludedObject)).Checked = false;
			}

			SetInitState();
		}

		public override void UpdateModel()
		{
			// Unlike in the object filter, types and schemas are not de-duplicated here.
			var excludedSQLObjects = SqlObjects.ToList().FindAll(x => !x.Checked).Cast<SQLObject>().ToList();
			Model.Excluded.Clear();            
			Model.Excluded.AddRange(excludedSQLObjects);
			Model.Excluded.AddRange(ExcludedTypes.GetTypesFilter());
			Model.Excluded.AddRange(ExcludedSchemas.GetSchemasFilter());
			Model.ReloadObjectStatus(CurrentSession);
		}
	}
}
