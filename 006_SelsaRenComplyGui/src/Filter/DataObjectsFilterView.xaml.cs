/*
 * Edits the simple auditing filter for one server: operation types, application and login
 * include/exclude lists, and per-database settings. The constructor routes every sub-model change
 * to IsDirty and gives the application and login filters server requests for their source names.
 * It then calls BuildModel to load the stored SimpleAuditingConfiguration. SaveState and
 * RollbackState keep a snapshot in the private fields so edits can be undone. Save turns the
 * current choices back into a condition tree, in the layout BuildModel reads, and stores it on the
 * configuration data.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Filter.DatabasesContainer;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Packages;
using Alerts = SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Filter
{
	public class SimpleFilterViewModel : BaseViewModel<SimpleFilterViewModel, MainFilterViewModel>
	{
		#region Fields

		/// <summary>
		/// The snapshot fields are filled by SaveState and copied back by RollbackState; until
		/// SaveState runs they hold empty sets and false flags.
		/// </summary>
		private HashSetEx<OperationType> m_copyOperationTypes = new HashSetEx<OperationType>();

		private HashSetEx<string> m_applicationFilterItems = new HashSetEx<string>();
		private bool m_applicationIsAll;
		private bool m_applicationIsInclude;
		private bool m_appplicationIsExclude;

		private HashSetEx<string> m_loginFilterItems = new HashSetEx<string>();
		private bool m_loginIsAll;
		private bool m_loginIsInclude;
		private bool m_loginIsExclude; 

		#endregion

		#region Properties

		public HashSetEx<OperationType> OperationTypes { get; private set; }
		public IncludeExcludeFilterModel ApplicationFilter { get; private set; }
		public IncludeExcludeFilterModel LoginFilter { get; private set; }
		public DatabasesFilterViewModel DatabasesFilter { get; private set; }

		public MainFilterViewModel MainFilterModel
		{
			get { return ParentModel; }
		} 

		#endregion

		#region Methods

		#region Constructors

		public SimpleFilterViewModel(MainFilterViewModel mainModel) : base(mainModel)
		{
			OperationTypes = new HashSetEx<OperationType>();
			OperationTypes.HashSetChanged += delegate(object sender, HashSetChangedEventArgs<OperationType> e)
			{
				IsDirty = true;
			};

			// DatabasesFilter's own IsDirty is passed up here, so a change in any database row
			// marks this model dirty too.
			DatabasesFilter = new DatabasesFilterViewModel(MainFilterModel.ManageContainerModel.ServerId);
			DatabasesFilter.Property(p => p.IsDirty).WhenChangedExecute(delegate
			{
				IsDirty = true;
			});

			ApplicationFilter = new IncludeExcludeFilterModel();
			ApplicationFilter.SourceProperty = p => p.ApplicationName;
			ApplicationFilter.FilterName = "Application";
			// IsAll is set before the change handlers below are attached, so this default does not
			// mark the model dirty.
			ApplicationFilter.IsAll = true;

			ApplicationFilter.Property(p => p.IsAll).WhenChangedExecute(delegate
			{
				IsDirty = true;
			});

			ApplicationFilter.Property(p => p.IsInclude).WhenChangedExecute(delegate
			{
				IsDirty = true;
			});

			ApplicationFilter.Property(p => p.IsExclude).WhenChangedExecute(delegate
			{
				IsDirty = true;
			});

			ApplicationFilter.Items.CollectionChanged += delegate
			{
				IsDirty = true;
			};

			// The filter calls this to fetch the names it can offer. It sends a request for the
			// current server with a 30000 timeout argument and returns the reply in base form.
			// ReadSourceItemsFromReplyFunction converts that reply back to the generic message and
			// takes ApplicationNames.
			ApplicationFilter.RequestSourceItemsFunction = delegate
			{
				var message = new CommGetApplicationNamesMessage
				{
					Id = MainFilterModel.ManageContainerModel.ServerId
				};
				return SendMessage<CommGetApplicationNamesMessage>(message, 30000).ConvertToBase();
			};

			ApplicationFilter.ReadSourceItemsFromReplyFunction = reply => reply.ConvertToGeneric<CommGetApplicationNamesMessage>().Message.ApplicationNames;


			LoginFilter = new IncludeExcludeFilterModel();
			LoginFilter.SourceProperty = p => p.LoginName;
			LoginFilter.FilterName = "Login";
			LoginFilter.IsAll = true;

			LoginFilter.Property(p => p.IsAll).WhenChangedExecute(delegate
			{
				IsDirty = true;
			});

			LoginFilter.Property(p => p.IsInclude).WhenChangedExecute(delegate
			{
				IsDirty = true;
			});

			LoginFilter.Property(p => p.IsExclude).WhenChangedExecute(delegate
			{
				IsDirty = true;
			});

			LoginFilter.Items.CollectionChanged += delegate
			{
				IsDirty = true;
			};

			// Same request and read pair as the application filter, but for login names.
			LoginFilter.RequestSourceItemsFunction = delegate
			{
				var message = new CommGetLoginNamesMessage
				{
					Id = MainFilterModel.ManageContainerModel.ServerId
				};
				return SendMessage<CommGetLoginNamesMessage>(message, 30000).ConvertToBase();
			};

			LoginFilter.ReadSourceItemsFromReplyFunction = reply => reply.ConvertToGeneric<CommGetLoginNamesMessage>().Message.LoginNames;

			// BuildModel uses the filters and DatabasesFilter created above, so it has to stay at
			// the end of the constructor.
			BuildModel();
		}

		#endregion

		/// <summary>
		/// Records all current choices, hands the database rows to DatabasesFilter.SaveState and
		/// clears IsDirty; RollbackState returns to whatever the last call recorded.
		/// </summary>
		public void SaveState()
		{
			m_copyOperationTypes = new HashSetEx<OperationType>(OperationTypes);

			m_applicationFilterItems = new HashSetEx<string>(ApplicationFilter.Items);
			m_applicationIsAll = ApplicationFilter.IsAll;
			m_applicationIsInclude = ApplicationFilter.IsInclude;
			m_appplicationIsExclude = ApplicationFilter.IsExclude;

			m_loginFilterItems = new HashSetEx<string>(LoginFilter.Items);
			m_loginIsAll = LoginFilter.IsAll;
			m_loginIsInclude = LoginFilter.IsInclude;
			m_loginIsExclude = LoginFilter.IsExclude;

			DatabasesFilter.SaveState();

			IsDirty = false;
		}

		/// <summary>
		/// Sets and item lists are cleared before refilling, so no current entry survives the
		/// restore. IsDirty is cleared at the end because the restoring writes above pass through
		/// the change handlers that can set it.
		/// </summary>
		public void RollbackState()
		{
			OperationTypes.Clear();
			OperationTypes.AddRange(m_copyOperationTypes);

			ApplicationFilter.IsAll = m_applicationIsAll;
			ApplicationFilter.IsExclude = m_appplicationIsExclude;
			ApplicationFilter.IsInclude = m_applicationIsInclude;
			ApplicationFilter.Items.Clear();
			ApplicationFilter.Items.AddRange(m_applicationFilterItems);

			LoginFilter.IsAll = m_loginIsAll;
			LoginFilter.IsExclude = m_loginIsExclude;
			LoginFilter.IsInclude = m_loginIsInclude;
			LoginFilter.Items.Clear();
			LoginFilter.Items.AddRange(m_loginFilterItems);

			DatabasesFilter.RollbackState();

			IsDirty = false;
		}
		/// <summary>
		/// Builds the condition tree. FilterConditions holds the application condition, then the
		/// login condition. The login condition's NextConditions holds the global operation-type
		/// condition first, then one condition per database. BuildModel relies on this order when
		/// it reads the first entry, the second entry and the Skip(1) entries back.
		/// </summary>
		public void Save()
		{
			var auditConfiguration = new AuditingConfiguration();


			auditConfiguration.FilterConditions.Add(ApplicationFilter.GetCondition());
			var loginCondition = LoginFilter.GetCondition();
			auditConfiguration.FilterConditions.Add(loginCondition);

			loginCondition.NextConditions.Add(new Alerts.Condition
			                                  	{
			                                  		PropertyName = _<AuditEvent>.GetName(p => p.Operation),
			                                  		Values = OperationTypes.Cast<object>().ToList(),
			                                  		MatchingOperation = Alerts.MatchingOperation.Equals,										
			                                  	});

			// Each database becomes a DatabaseName Equals condition whose NextConditions start
			// with its operation types. A Custom or AllExceptSystemObjects filter appends a second
			// child, so a database set to AllExceptSystemObjects gets the children [operation
			// types, SchemaName Exclude sys].
			foreach (var databaseObject in DatabasesFilter.Databases.Cast<DatabaseControlViewModel>())
			{
				var databaseNameCondition = new Alerts.Condition();
				databaseNameCondition.LogicalOperator = Alerts.LogicalOperator.And;
				databaseNameCondition.PropertyName = _<AuditEvent>.GetName(p => p.DatabaseName);
				databaseNameCondition.MatchingOperation = Alerts.MatchingOperation.Equals;
				databaseNameCondition.Values = new List<object>{databaseObject.DatabaseName};
				// BuildModel casts this Tag back to ObjectFilter to restore the row's filter
				// choice.
				databaseNameCondition.Tag = databaseObject.Filter;
				databaseNameCondition.NextConditions = new List<Alerts.Condition>();
				var operationTypesDatabaseCondition = new Alerts.Condition();
				operationTypesDatabaseCondition.LogicalOperator = Alerts.LogicalOperator.Before;
				operationTypesDatabaseCondition.PropertyName = _<AuditEvent>.GetName(p => p.Operation);
				operationTypesDatabaseCondition.MatchingOperation = Alerts.MatchingOperation.Equals;
				operationTypesDatabaseCondition.Values = databaseObject.OperationTypes.Cast<object>().ToList();
				databaseNameCondition.NextConditions.Add(operationTypesDatabaseCondition);

				// The full-name list uses Equals for an include filter and Exclude otherwise.
				// Values carries the names used for matching, while Tag keeps the SqlObjectName
				// objects so BuildModel can rebuild SqlObjectNameEx entries from them.
				if (databaseObject.Filter == ObjectFilter.Custom)
				{
					var fullNameDatabaseCondition = new Alerts.Condition();
					fullNameDatabaseCondition.LogicalOperator = Alerts.LogicalOperator.Before;
					fullNameDatabaseCondition.PropertyName = _<AuditEvent>.GetName(p => p.FullName);
					fullNameDatabaseCondition.MatchingOperation = databaseObject.IsIncludeObjectFilter
							? Alerts.MatchingOperation.Equals
							: Alerts.MatchingOperation.Exclude;
					fullNameDatabaseCondition.Values =
							databaseObject.ObjectNames.Select(s => s.FullName).Cast<object>().ToList();
					fullNameDatabaseCondition.Tag =
							databaseObject.ObjectNames.Select(p => p.ToBase()).ToList();
					databaseNameCondition.NextConditions.Add(fullNameDatabaseCondition);

				}
				else if (databaseObject.Filter == ObjectFilter.AllExceptSystemObjects)
				{
					var exludeSysDatabaseCondition = new Alerts.Condition();
					exludeSysDatabaseCondition.LogicalOperator = Alerts.LogicalOperator.Before;
					exludeSysDatabaseCondition.PropertyName = _<AuditEvent>.GetName(p => p.SchemaName);
					exludeSysDatabaseCondition.MatchingOperation = Alerts.MatchingOperation.Exclude;
					exludeSysDatabaseCondition.Values = new List<object>{ "sys" };
					databaseNameCondition.NextConditions.Add(exludeSysDatabaseCondition);
				}

				loginCondition.NextConditions.Add(databaseNameCondition);
			}



			// The whole configuration object is replaced, so conditions from an earlier save are
			// dropped rather than merged.
			MainFilterModel.ManageContainerModel.Configuration.Data.SimpleAuditingConfiguration = auditConfiguration;
		}

		private void BuildModel()
		{
			var auditConfiguration = MainFilterModel.ManageContainerModel.Configuration.Data.SimpleAuditingConfiguration;

			// With no stored conditions, the constructor defaults remain: both name filters on
			// IsAll, no operation types and no databases.
			if (auditConfiguration.FilterConditions.Count == 0)
			{
				return;
			}

			var filterCondition = auditConfiguration.FilterConditions.FirstOrDefault();

			IEnumerable<Alerts.Condition> databasesFilterConditions = null;

			// Two layouts are read. If the first condition is on ApplicationName, it is the layout
			// Save writes: application, then login, with operation types and databases nested
			// under login. Otherwise the first top-level condition is taken as the operation types
			// and the rest as databases.
			if (filterCondition.IsAuditEventProperty(p => p.ApplicationName))
			{
				ApplicationFilter.Items.AddRange(((List<object>)filterCondition.Values).Cast<string>());

				// IsAll depends only on whether the value list is empty, not on the matching
				// operation. For example, Equals with no values ends with IsInclude true and IsAll
				// true.
				ApplicationFilter.IsInclude = filterCondition.MatchingOperation == Alerts.MatchingOperation.Equals;
				ApplicationFilter.IsExclude = !ApplicationFilter.IsInclude;
				ApplicationFilter.IsAll = ((List<object>)filterCondition.Values).Count == 0;

				var loginCondition = auditConfiguration.FilterConditions.Skip(1).FirstOrDefault();

				LoginFilter.Items.AddRange(((List<object>)loginCondition.Values).Cast<string>());

				LoginFilter.IsInclude = loginCondition.MatchingOperation == Alerts.MatchingOperation.Equals;
				LoginFilter.IsExclude = !LoginFilter.IsInclude;
				LoginFilter.IsAll = ((List<object>)loginCondition.Values).Count == 0;

				var operationTypesCondition = loginCondition.NextConditions.FirstOrDefault();

				OperationTypes.AddRange(((List<object>)operationTypesCondition.Values).Cast<OperationType>());

				// Skip(1) passes over the operation-type condition that Save places before the
				// database conditions.
				databasesFilterConditions = loginCondition.NextConditions.Skip(1);
			}
			else
			{
				var operationTypesCondition = filterCondition;

				OperationTypes.AddRange(((List<object>)operationTypesCondition.Values).Cast<OperationType>());

				databasesFilterConditions = auditConfiguration.FilterConditions.Skip(1);
			}



			foreach (var databasesCondition in databasesFilterConditions)
			{
				// The database name is the first value of the condition, matching the one-item
				// list Save writes.
				var databaseObject = new DatabaseControlViewModel(((List<object>)databasesCondition.Values).First() as string, MainFilterModel.ManageContainerModel.ServerId);
				// The database condition's Tag carries the ObjectFilter set by Save. A missing Tag
				// is read as ObjectFilter.AllObjects, so no object condition is expected for it.
				databaseObject.Filter = databasesCondition.Tag != null ? (ObjectFilter)databasesCondition.Tag : ObjectFilter.AllObjects;

				// The first child holds the database's operation types; a condition with no
				// children leaves them empty.
				var operationTypesCondition = databasesCondition.NextConditions.FirstOrDefault();

				if(operationTypesCondition != null)
					databaseObject.OperationTypes.AddRange(((List<object>)operationTypesCondition.Values).Cast<OperationType>());

				// For Custom, the second child holds the object-name list; Equals means include,
				// and any other operation means exclude.
				if (databaseObject.Filter == ObjectFilter.Custom)
				{
					var excludeObjectNames = databasesCondition.NextConditions.Skip(1).FirstOrDefault();

					databaseObject.IsIncludeObjectFilter = excludeObjectNames.MatchingOperation == Alerts.MatchingOperation.Equals;


					if (excludeObjectNames != null)
					{
						var objectNames = (excludeObjectNames.Tag as List<SqlObjectName>).Select(p => new SqlObjectNameEx(p));

						databaseObject.ObjectNames.AddRange(objectNames);
					}
				}

				DatabasesFilter.Databases.Add(databaseObject);
			}
		} 

		#endregion
	}
}
