/*
 * Extension methods that convert before-after settings in both directions. One side is the stored
 * configuration tree of databases, tables and columns with operation lists. The other is the
 * editable view-model tree of DatabaseControlViewModel, TableWrapper and ColumnWrapper. Loading
 * walks the configuration down to column flags, and saving walks the view models back up and adds
 * the advanced filter conditions. Operation lists and the three column flags correspond, though
 * duplicate and unrecognised operations do not survive a round trip.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Filter.BeforeAfter
{
	public static class BeforeAfterHelper
	{
		public static List<DatabaseControlViewModel> ToDatabasesModelList(this BeforeAfterConfiguration configuration, InstanceId serverId)
		{
			// A null configuration yields an empty list instead of throwing.
			if (null == configuration)
			{
				return new List<DatabaseControlViewModel>();
			}

			return configuration.BeforeAfterDatabases.Select(p => p.ToDatabaseModel(serverId)).ToList();
		}

		public static DatabaseControlViewModel ToDatabaseModel(this BeforeAfterDatabase database, InstanceId serverId)
		{
			// Every database and table in the result is tagged with the same serverId.
			DatabaseControlViewModel model = new DatabaseControlViewModel(database.Name, serverId,
				database.Tables.Select(p => p.ToTableWrapper()).ToList());

			return model;
		}


		public static TableWrapper ToTableWrapper(this BeforeAfterTable table)
		{
			TableWrapper tableWrapper = new TableWrapper(table.Name, table.Schema,
				table.ColumnDefinitions.Select(p => p.ToColumnWrapper()).ToList(), false);

			return tableWrapper;
		}



		public static ColumnWrapper ToColumnWrapper(this BeforeAfterColumnDefinition column)
		{
			// Each flag is true if its operation appears anywhere in the list, so order,
			// duplicates and other values are lost.
			var columnWrapper = new ColumnWrapper(column.Column )
			{
				Insert = column.Operations.Contains(OperationType.Insert),
				Update = column.Operations.Contains(OperationType.Update),
				Delete = column.Operations.Contains(OperationType.Delete)
			};

			return columnWrapper;
		}

		public static BeforeAfterConfiguration ToBeforeAfterConfiguration(this BeforeAfterControlViewModel model)
		{
			BeforeAfterConfiguration config = new BeforeAfterConfiguration();
			// Cast throws InvalidCastException if any entry in Databases is not a
			// DatabaseControlViewModel.
			config.BeforeAfterDatabases = model.DatabasesModel.Databases.Cast<DatabaseControlViewModel>()
				.Select(p => p.ToBeforeAfterDatabase()).ToArray();

            // Clearing first leaves exactly the converted child conditions of the root, whatever
            // the new configuration already held.
            config.FilterConditions.Clear();
            config.FilterConditions.AddRange(AdvancedFilterViewModel.ConvertItemConditions(model.RootCondition.ChildConditions));

            return config;
		}

		public static BeforeAfterDatabase ToBeforeAfterDatabase(this DatabaseControlViewModel wrapper)
		{
			var database = new BeforeAfterDatabase
			{
				Name = wrapper.DatabaseName,
				Tables = wrapper.Tables.Select(p => p.ToBeforeAfterTable()).ToArray()
			};

			return database;
		}

		public static BeforeAfterTable ToBeforeAfterTable(this TableWrapper wrapper)
		{
			var table = new BeforeAfterTable
			{
				Name = wrapper.Name,
				Schema = wrapper.Schema,
				ColumnDefinitions = wrapper.Columns.Select(p => p.ToBeforeAfterColumn()).ToArray()
			};

			return table;
		}

		public static BeforeAfterColumnDefinition ToBeforeAfterColumn(this ColumnWrapper wrapper)
		{
			var column = new BeforeAfterColumnDefinition();
			column.Column = wrapper.Name;

			// Operations are emitted in the fixed order Insert, Update, Delete. For example,
			// Insert and Delete set gives [Insert, Delete], and no flags gives an empty array, not
			// null.
			List<OperationType> operations = new List<OperationType>();
            if (wrapper.Insert)
            {
            	operations.Add(OperationType.Insert);
            }

			if (wrapper.Update)
			{
				operations.Add(OperationType.Update);
			}

			if (wrapper.Delete)
			{
				operations.Add(OperationType.Delete);
			}
			column.Operations = operations.ToArray();
			return column;
		}
	}
}
