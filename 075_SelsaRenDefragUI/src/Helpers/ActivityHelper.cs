/*
 * Builds and saves activity records for index defragmentation runs. CreateParent builds an
 * in-memory parent whose labels above the chosen scope become "Selected" or "All". CreateActivity
 * derives a child for one index, copying the parent's action, initiator and Id along with the
 * index's before-metrics. Children point at a stored parent only if the parent was saved first.
 * CreateAllActivities saves a batch in one context, and the update methods each open a new
 * context, reload the row by Id and stamp a start or end time.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Helpers
{
	public class ActivityHelper
	{
		/// <summary>
		/// Read once when the type initializes; each method creates and disposes its own context,
		/// so tracked entities never carry over between calls.
		/// </summary>
		private static readonly IDataContextFactory m_dataContextFactory = Program.Services.DataContextFactory;

		public async Task<Activity> CreateActivity(Activity parentActivity, IndexViewModel index)
		{
			var action = parentActivity.Action;
			// MinValue times mark a run that has not started; UpdateActivityStatus sets StartTime
			// when the status becomes Working.
			return await Task.Run(() => new Activity
			{
				Action = parentActivity.Action,
				Initiator = parentActivity.Initiator,
				Index = index.Name,
				Table = index.Table,
				Database = index.Database,
				Server = index.Server,
				FragmentationBefore = index.Fragmentation,
				PagesBefore = index.Pages,
				FragmentsBefore = index.Fragments,
				Result = ActivityResult.Pending,
				ParentActivity = parentActivity.Id,
				Message = "Pending",
				StartTime = DateTimeOffset.MinValue,
				EndTime = DateTimeOffset.MinValue
			});
		}

		public async Task CreateAllActivities(List<Activity> activities)
		{
			using (var db = m_dataContextFactory.Create())
			{
				db.Activities.AddRange(activities);
				await db.SaveChangesAsync();
			}
		}
		public Task<Activity> CreateParent(ActivityParent root, IndexViewModel index, ActivityAction action,  
			ActivityInitiator initiator, bool selected)
		{
			var indexLabel = index.Name;
			var tableLabel = index.Table;
			var databaseLabel = index.Database;
			var serverLabel = index.Server;

			var condition = selected ? "Selected" : "All";
			// With root Database and selected true, Index and Table become "Selected" while
			// Database and Server keep the index's names; any other root also replaces Server.
			switch (root)
			{
				case ActivityParent.Table:
					indexLabel = condition;
					break;
				case ActivityParent.Database:
					indexLabel = tableLabel = condition;
					break;
				case ActivityParent.Server:
					indexLabel = databaseLabel = tableLabel = condition;
					break;
				default:
					indexLabel = serverLabel = databaseLabel = tableLabel = condition;
					break;
			}

			// ParentActivity 0 marks a root and StartTime is its creation moment; the task is
			// already complete when returned.
			return Task.FromResult(new Activity
			{
				Action = action,
				Initiator = initiator,
				Index = indexLabel,
				Table = tableLabel,
				Database = databaseLabel,
				Server = serverLabel,
				StartTime = DateTimeOffset.UtcNow,
				EndTime = DateTimeOffset.MinValue,
				Result = ActivityResult.Pending,
				Message = "Pending",
				ParentActivity = 0,
				FragmentationAfter = 0,
				FragmentationBefore = 0,
				PagesBefore = 0,
				PagesAfter = 0,
				FragmentsAfter = 0,
				FragmentsBefore = 0
			});
		}

		public async Task<Activity> UpdateParentActivityStatus(Activity activity,
			ActivityResult result, string message = "")
		{
			using (var db = m_dataContextFactory.Create())
			{
				var updateActivity = db.Activities.FirstOrDefault(i => i.Id == activity.Id);
				updateActivity.Result = result;
				updateActivity.Message = message;
				// Working stamps StartTime and any other result stamps EndTime, so a Working call
				// followed by a final result records the run's span.
				if (result == ActivityResult.Working)
				{
					updateActivity.StartTime = DateTimeOffset.UtcNow;
				}
				else
				{
					updateActivity.EndTime = DateTimeOffset.UtcNow;
				}

				await db.SaveChangesAsync();
				return updateActivity;
			}
		}

		public async Task UpdateActivityStatus(Activity activity, 
			ActivityResult result, string message = "")
		{
			using (var db = m_dataContextFactory.Create())
			{
				var updateActivity = db.Activities.FirstOrDefault(i => i.Id == activity.Id);
				updateActivity.Result = result;
				updateActivity.Message = message;
				if (result == ActivityResult.Working)
				{
					updateActivity.StartTime = DateTimeOffset.UtcNow;
				}
				else
				{
					updateActivity.EndTime = DateTimeOffset.UtcNow;
					// Only the after-metrics come from the passed object; all other fields keep
					// the values of the reloaded row.
					updateActivity.FragmentationAfter = activity.FragmentationAfter;
					updateActivity.FragmentsAfter = activity.FragmentsAfter;
					updateActivity.PagesAfter = activity.PagesAfter;
				}

				await db.SaveChangesAsync();
			}
		}
	}
}
