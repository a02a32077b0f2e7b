/*
 * Hosts the reports screen: a tab control with common reports, custom reports and user options,
 * all sharing one ReportsModel. On first load it configures reporting, then chains server calls:
 * user options, then data sources (after which the tabs are enabled), then lookups, then builds
 * the common reports tab. Every server call goes through CallAsyncWithReturnValue, which runs the
 * request on a background task and hands the reply to a callback on the dispatcher. Tab contents
 * are otherwise built lazily, the first time a tab with empty Content is selected.
 */
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Reports;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.WebForms.Reports.Options;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace SelsaRen.Comply.Gui.Reports
{
    public partial class Home : UserControl
    {
		/// <summary>
		/// Null until UserControl_Loaded creates it, which is why TabControl_SelectionChanged
		/// checks it before loading a tab.
		/// </summary>
		public ReportsModel Model;
		public MainViewModel MainModel { get; set; }
	    public event EventHandler<string> ContentChanged;
		public event EventHandler<DateTime> LookupsLoaded;

		public DateTime LookupsLoadedOn { get; set; }

		public Options UserOptionsControl { get; set; }
		public InstanceName CentralInstance { get; internal set; }
		/// <summary>
		/// Overwritten by every constructor call, so the static helpers below always act on the
		/// most recently constructed Home.
		/// </summary>
		public static Home MainInstance { get; set; }

		/// <summary>
		/// Static entry point used by all Load methods; it requires MainInstance to be set and
		/// forwards to the private instance version.
		/// </summary>
		public static void CallAsyncWithReturnValue(string notification, Func<object[], object> action, Action<object> completed, params object[] parameters)
		{
			MainInstance.CallAsyncLocalWithReturnValue(notification, action, completed, parameters);
		}

		public Home()
        {
			MainInstance = this;
            InitializeComponent();
		}

		/// <summary>
		/// Assumes a TabItem is selected; with no selection or another item type the cast or Header
		/// access throws.
		/// </summary>
		public string ContentTitle
		{
			get { return ((TabItem)tabs.SelectedItem).Header.ToString(); }
		}

		/// <summary>
		/// WPF can raise Loaded more than once for the same control; the flag is set before any
		/// work so a failed load is not retried either.
		/// </summary>
		bool m_isLoaded = false;
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
			if (m_isLoaded)
            {
                return;
            }

			try
			{
				m_isLoaded = true;
				InitReportConfig();
				Model = new ReportsModel();
				// Both the success and error continuations of the lookups load build the common
				// reports tab, so it appears even when lookups fail.
				LoadOptions(() => LoadLookups(LoadCommonReports, LoadCommonReports));
			}
			catch (Exception ex)
			{
				notifyControl.ShowError(GuiStrings.ErrorLoadingReports + ex.Message);
				LogHelper.Log(ex, GuiStrings.ErrorLoadingReports);
			}
        }

		public void InitReports()
		{
			
		}

		public void LoadLookups(Action afterCallback, Action afterError)
		{
			CallAsyncWithReturnValue(GuiStrings.LoadingLookups, 
				parameters => ((ReportsModel)parameters[0])
					.SendMessage<CommReportLookupsGetMessage>(new CommReportLookupsGetMessage { Username = Environment.UserDomainName + "\\" + Environment.UserName }, 1800000), 
				replyMessage =>
				{
					var reply = (ReplyMessage<CommReportLookupsGetMessage>) replyMessage;
					// On failure the error continuation runs and the tabs are re-enabled, but
					// afterCallback is skipped.
					if (!reply.Success)
					{
						ShowError(reply.Error);
						if (afterError != null)
						{
							afterError();
						}	
						tabs.IsEnabled = true;
						return;
					}

					// Deserialization or event-handler errors are only logged; afterCallback below
					// still runs.
					try
					{
						LookupsLoadedOn = reply.Message.LookupsLoadedOn;
						ParameterValue.Lookups = Serialization.FromXmlString<LookupsData>(reply.Message.LookupsXml);

						// Only refreshes an already loaded common report, which matters when
						// lookups are reloaded after startup.
						if (Model.CommonDefinition != null)
						{
							Model.CommonReport.LookupsChanged();
						}
						if (LookupsLoaded != null)
						{
							LookupsLoaded(this, reply.Message.LookupsLoadedOn);
						}
					}
					catch (Exception ex)
					{
						LogHelper.Log(ex, "Error loading lookups");
					}

					if (afterCallback != null)
					{
						afterCallback();
					}

				}, Model);
		}

		public void InitReportConfig()
		{
			Initializer.Initialize(new ReportingConfiguration() {PageSize = 20});
		}

		private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (ContentChanged != null)
			{
				ContentChanged(this, ContentTitle);
			}

			notifyControl.ClearNotifications();
			
			if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is TabItem && Model != null)
            {
                try
                {
                    LoadSelectedTab((TabItem) e.AddedItems[0]);
                }
                catch (Exception ex)
                {
                    notifyControl.ShowError(GuiStrings.ErrorLoadingData + ex.Message);
					LogHelper.Log(ex, GuiStrings.ErrorLoadingData, e.AddedItems[0] is TabItem ? (e.AddedItems[0] as TabItem).Header : "");
                }
            }
		}

	    /// <summary>
	    /// The action runs on a task and its exception, if any, is caught into the tuple's first
	    /// item so the UI thread decides what to show. On error, completed is not called and the
	    /// message is shown as "notification: message"; errors thrown by completed are logged and
	    /// shown through the static ShowError.
	    /// </summary>
	    private async void CallAsyncLocalWithReturnValue(string notification, Func<object[], object> action, Action<object> completed, params object[] parameters)
	    {
		    notifyControl.ClearNotifications();

			// The returned source is cancelled once the work finishes, so the progress notice is
			// dropped together with the other notifications.
			var cancelSource = Helper.CallTimeout(1000, () => notifyControl.ShowProgress(notification, 0));

		    var returnValue = await Task.Factory.StartNew(() =>
		    {
			    try
			    {
				    return new Tuple<Exception, object>(null, action(parameters));
			    }
			    catch (Exception explosion)
			    {
				    LogHelper.Log(explosion, notification);
				    return new Tuple<Exception, object>(explosion, null);
			    }
		    });

			// Posted at SystemIdle priority, so the completion runs only after other pending
			// dispatcher work.
			Dispatcher.BeginInvoke(new Action(() =>
			{
				cancelSource.Cancel();
				notifyControl.ClearNotifications();
				if (returnValue.Item1 == null)
				{
					try
					{
						completed(returnValue.Item2);
					}
					catch (Exception requestExplosion)
					{
						LogHelper.Log(requestExplosion, null);
						Home.ShowError(notification + ":" + requestExplosion.Message);
					}
				}
				else
				{
					notifyControl.ShowError(string.Format("{0}: {1}", notification, returnValue.Item1.Message));
				}
			}), System.Windows.Threading.DispatcherPriority.SystemIdle);
	    }

	    private void LoadSelectedTab(TabItem selectedTab)
        {
	        // Set on every selection, so leaving the custom reports tab clears it.
	        Model.IsCustomReports = selectedTab == customReportsTab;
            
			if (selectedTab == commonReportsTab && commonReportsTab.Content == null)
            {
                LoadCommonReports();
            }

			if (selectedTab == customReportsTab && customReportsTab.Content == null)
				LoadCustomReportDefinitions();

	        if (selectedTab == optionsTab && optionsTab.Content == null)
		        LoadOptions();
        }

	    /// <summary>
	    /// Runs synchronously on the calling thread; definitions are loaded into Model before the
	    /// control is created so its DataContext already holds them, and the control is placed in
	    /// the tab before Init is called.
	    /// </summary>
	    private void LoadCommonReports()
	    {
		    var sw = new Stopwatch();
		    sw.Start();
		    Model.LoadCommonReports();
		    sw.Stop();
			LogHelper.Log("Report definitions loaded in: {0} ms", sw.ElapsedMilliseconds);

	        var swControlCreation = new Stopwatch();
	        swControlCreation.Start();

			var commonReportsControl = new CommonReports {DataContext = Model};
	        commonReportsTab.Content = commonReportsControl;

		    commonReportsControl.Init();

		    swControlCreation.Stop();
			LogHelper.Log("Common reports control created in: {0} ms", swControlCreation.ElapsedMilliseconds);
	    }

        /// <summary>
        /// Replaces Model.Definitions with the server list. For a reply with names "", "A" and "B",
        /// the blank one becomes DefaultDefinition and Definitions becomes [new, A, B], with a
        /// fresh unsaved definition always first.
        /// </summary>
        public void LoadCustomReportDefinitions(Action callback = null)
        {
			CallAsyncWithReturnValue(GuiStrings.LoadingCustomReports, 
				parameters => (parameters[0] as ReportsModel).GetCustomReportDefinitions(),
				replyMessage =>
				{
					var reply = (ReplyMessage<CommReportCustomDefinitionsListMessage>)replyMessage;
					// On failure neither the control nor the callback is created or run.
					if (!reply.Success)
					{
						ShowError(reply.Error);
						return;
					}

					// Captured before Definitions is replaced so the same definition can be
					// reselected afterwards by Id.
					Guid selectedId = Model.SelectedCustomDefinitionEntity != null ? Model.SelectedCustomDefinitionEntity.Id : Guid.Empty;

					var definitions = Serialization.FromXmlString<List<ReportDefinitionEntity>>(reply.Message.CustomReportDefinitionsXml);

					Model.DefaultDefinition = definitions.FirstOrDefault(d => string.IsNullOrWhiteSpace(d.DefinitionName));

					if (Model.DefaultDefinition == null)
					{
						// No blank-named definition on the server: a new one with an empty name
						// stands as the default.
						Model.DefaultDefinition = Model.GetNewReportDefinition();
						Model.DefaultDefinition.DefinitionName = "";
					}

					Model.Definitions = new ObservableCollection<ReportDefinitionEntity>(definitions.Where(d => !string.IsNullOrWhiteSpace(d.DefinitionName)).ToList());
					foreach (var definition in Model.Definitions)
					{
						// Freshly loaded definitions start as unchanged.
						definition.IsDirty = false;
					}
					var newDefinition = Model.GetNewReportDefinition();
					Model.Definitions.Insert(0, newDefinition);

					// Falls back to the new definition when nothing was selected or the previous
					// selection no longer exists.
					if (selectedId != Guid.Empty)
					{
						var selectedEntity = Model.Definitions.FirstOrDefault(p => p.Id == selectedId);
						if (selectedEntity != null)
						{
							Model.SelectCustomDefinition(selectedEntity);
						}
						else
						{
							Model.SelectCustomDefinition(newDefinition);
						}
					}
					else
					{
						Model.SelectCustomDefinition(newDefinition);
					}

					// The control is created only once; later calls refresh Model and reuse the
					// existing control.
					if (customReportsTab.Content == null)
					{
						var swControlCreation = new Stopwatch();
						swControlCreation.Start();
						var customReportsControl = new CustomReports { MainModel = MainModel, DataContext = Model };
						customReportsTab.Content = customReportsControl;

						customReportsControl.Init();

						swControlCreation.Stop();
						LogHelper.Log("Custom reports control created in: {0} ms", swControlCreation.ElapsedMilliseconds);
					}

					if (callback != null)
					{
						callback();
					}
                }, Model);
        }

	    public void LoadOptions(Action afterCallback = null)
	    {
			// Options are processed only inside LoadDataSources' continuation, because Init needs
			// Model.DataSources.
			CallAsyncWithReturnValue(GuiStrings.LoadingUserOptions,
				parameters => (parameters[0] as ReportsModel).GetUserOptions(),
				replyMessage =>
				{
					var reply = (ReplyMessage<CommReportUserOptionsGetMessage>)replyMessage;
					if (!reply.Success)
					{
						ShowError(reply.Error);
						// Re-enabled here too, so the screen stays usable when options fail to
						// load.
						tabs.IsEnabled = true;
						return;
					}
					LoadDataSources(() =>
					{
						tabs.IsEnabled = true;
						// First load creates the view model and control; later loads re-initialise
						// the same view model and rebind the existing control.
						if (optionsTab.Content == null)
						{
							Model.UserOptions = new UserOptionsViewModel(Model);
							Model.UserOptions.Init(Serialization.FromXmlString<UserOptionsData>(reply.Message.UserOptionsXml), Model.DataSources, CentralInstance);

							var userOptionsControl = new Options(Model.UserOptions);
							optionsTab.Content = userOptionsControl;
							UserOptionsControl = userOptionsControl;
						}
						else
						{
							Model.UserOptions.Init(Serialization.FromXmlString<UserOptionsData>(reply.Message.UserOptionsXml), Model.DataSources, CentralInstance);
							UserOptionsControl.DataContext = Model.UserOptions;
						}
						if (afterCallback != null)
						{
							afterCallback();
						}
					});
				}, Model);
	    }

		/// <summary>
		/// On success the data sources are stored on Model, and the user options view models are
		/// refreshed when they exist.
		/// </summary>
		public void LoadDataSources(Action afterLoad = null)
	    {
			CallAsyncWithReturnValue(GuiStrings.LoadingDataSources, parameters => (parameters[0] as ReportsModel).SendMessage<CommGetDataSources>(new CommGetDataSources(), 1800000), replyMessage =>
			{
				var reply = (ReplyMessage<CommGetDataSources>)replyMessage;

				if (!reply.Success)
				{
					ShowError(reply.Error);
					// Guarantees a non-null collection so the options initialisation in
					// LoadOptions can still run after a failure.
					if (Model.DataSources == null)
					{
						Model.DataSources = new ObservableCollection<DataSource>();
					}
					if (afterLoad != null)
					{
						afterLoad();
					}
					return;
				}

				// Refills the existing collections in place, so controls already bound to them see
				// the change, and mirrors each source into the user options as a
				// DataSourceViewModel.
				if (Model.DataSources != null)
				{
					Model.DataSources.Clear();
					Model.UserOptions.DataSources.Clear();
					foreach (var dataSource in reply.Message.DataSources)
					{
						Model.DataSources.Add(dataSource);
						Model.UserOptions.DataSources.Add(new DataSourceViewModel(dataSource, CentralInstance));
					}
				}
				else
				{
					// First load: no options view model exists yet; it is built later from this
					// collection.
					Model.DataSources = new ObservableCollection<DataSource>(reply.Message.DataSources);	
				}

				if (Model.UserOptions != null)
				{
					Model.UserOptions.DataSourcesChanged();
				}
				// afterLoad also runs on failure, so LoadOptions' continuation, which enables the
				// tabs, always runs.
				if (afterLoad != null)
				{
					afterLoad();
				}
			}, Model);
	    }
		#region Helper functions

		/// <summary>
		/// Static so nested controls can report errors without a reference to Home; it goes through
		/// MainInstance.
		/// </summary>
		internal static void ShowError(string message)
		{
			MainInstance.notifyControl.ShowError(message);
		}

		internal static void ShowInfo(string message, uint millisecondsTimeout = 0)
		{
			MainInstance.notifyControl.ShowInfo(message, millisecondsTimeout);
		}

	    public static bool ShowDebugHelpers { get; set; }
		#endregion
    }
}
