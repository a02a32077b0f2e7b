/*
 * Runs a data integrity check for one chosen datasource and reports its progress. The datasource
 * list is loaded when the view model is built and sorted by server and database name.
 * StartIntegrityCheck resets the counters, sends the start request, stores the total, then runs
 * ProgressChecker on a worker task. That task polls every three seconds, collects tampered
 * entities and raises property changes through the UI dispatcher. StopIntegrityCheck sets
 * Canceled, which the polling loop reads after each reply and then returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Gui.IntegrityCheck
{
	public class DataIntegrityViewModel : BaseViewModel<DataIntegrityViewModel, MainViewModel>
	{
		/// <summary>
		/// Milliseconds the polling loop sleeps between progress requests.
		/// </summary>
		const int PAUSE_TIME_BETWEEEN_PROGRESS_CHECK = 3000;

		private long m_total, m_current;

		/// <summary>
		/// Filled from the worker task while its change events are suspended; they are resumed on
		/// the UI thread.
		/// </summary>
		private HashSetEx<EntityWrapper> m_tamperedEntites = new HashSetEx<EntityWrapper>();

		public DataSource m_currentDatasource;

		#region properties

		public MainViewModel MainModel
		{
			get { return ParentModel; }
		}

		public HashSetEx<EntityWrapper> TamparedEntites
		{
			get { return m_tamperedEntites; }
		}

		public DataSource CurrentDatasource
		{
			get { return m_currentDatasource; }
			set { SetProperty(p => p.CurrentDatasource, ref m_currentDatasource, value); }
		}

		public HashSetEx<DataSource> Datasources { get; private set; }

		public bool Canceled { get; private set; }

		public bool InProcess { get; private set; }

		/// <summary>
		/// Calculate percentage work done
		/// it is multiplied with 1000, so that it can fit into progress ui control max value
		/// this way progress bar will update smoother, since whole steps are to big.
		/// </summary>
		public int ProgressCount
		{
			get
			{
				/// total is 0 if this is called before populating is finnished
				if (m_total == 0) return 0;

				// For example, 250 of 1000 gives 0.25 * 1000 = 250, and a full run gives 1000.
				return (int) (((double) m_current/(double) m_total)*1000.0);
			}
		}

		public long CurrentCount
		{
			get { return m_current; }
			set
			{
				if (m_current != value)
				{
					m_current = value;

					// Keeping total at least equal to current stops ProgressCount from going over
					// 1000.
					if (m_current > m_total)
					{
						m_total = m_current;
					}

					OnPropertyChanged(p => p.CurrentCount);
					OnPropertyChanged(p => p.ProgressCount);
					OnPropertyChanged(p => p.ProgressText);
				}
			}
		}

		public long TotalCount
		{
			get { return m_total; }
			set
			{
				if (m_total != value)
				{
					m_total = value;
					OnPropertyChanged(p => p.CurrentCount);
				}
			}
		}

		public string ProgressText
		{
			get { return GuiStrings.ProgressBarText.With(CurrentCount.ToString("N0"), TotalCount.ToString("N0")); }
			
		}

		#endregion

		public DataIntegrityViewModel(MainViewModel mainModel) : base(mainModel)
		{
			Datasources = new HashSetEx<DataSource>();
			GetDataSources();
		}

		/// <summary>
		/// Async void, so the constructor does not wait for it; if the reply fails, the list and
		/// selection stay unchanged.
		/// </summary>
		public async void GetDataSources()
		{
			ReplyMessage<CommGetDataSources> message = await SendMessageAsync<CommGetDataSources>(new CommGetDataSources());

			if (message.Success)
			{
				Datasources.Clear();
				Datasources.AddRange(message.Message.DataSources.OrderBy(ds =>
				{
					SqlConnectionParameters conParams = new SqlConnectionParameters(ds.ConnectionString);
					return conParams.Server + "." + conParams.Database;
				}));
				CurrentDatasource = Datasources.FirstOrDefault();

			}
		}


		public async Task<string> StartIntegrityCheck()
		{
			// Counters and the tampered list are cleared before the request, so earlier results
			// never mix with this run.
			m_tamperedEntites.Clear();
			TotalCount = 0;
			CurrentCount = 0;
			Canceled = false;
			InProcess = true;

			ReplyMessage<CommStartIntegrityCheckMessage> start = await
						SendMessageAsync<CommStartIntegrityCheckMessage>(new CommStartIntegrityCheckMessage(CurrentDatasource));

			if (start.Success)
			{
				TotalCount = start.Message.TotalObjectsToInspect;

				// ProgressChecker returns null both when the check finishes and when it is
				// canceled.
				string resultError = await Task.Factory.StartNew<string>(ProgressChecker);

				return resultError;
			}
			else
			{
				return start.Error;
			}
		}

		public bool StopIntegrityCheck()
		{
			// The polling loop reads this flag after its next reply, so it can keep running for up
			// to one more pause.
			Canceled = true;
			InProcess = false;

			return SendMessage(new CommStopIntegrityCheckMessage()).Success;
		}

		private static string GetDatasourceFriendlyName(DataSource ds)
		{
			return new SqlConnectionParameters(ds.ConnectionString).Server + "." + new SqlConnectionParameters(ds.ConnectionString).Database;
		}
		
		private string ProgressChecker()
		{
			try
			{
				while (true)
				{
					ReplyMessage<CommIntegrityProgressMessage> progressResult = SendMessage(new CommIntegrityProgressMessage());

					// Checked after the request, so a reply that arrives after a cancel is
					// discarded.
					if (Canceled)
					{
						return null;
					}

					// A reply with no message changes nothing, and polling goes on.
					if (progressResult.Message != null)
					{
						// Writes the field rather than the setter, so no events are raised from
						// the worker thread and the total is not adjusted.
						m_current = progressResult.Message.ProcessedObjects;

						m_tamperedEntites.SuspendCollectionChangedEvents();
						m_tamperedEntites.AddRange(progressResult.Message.TamperedEntities.Select(p => new EntityWrapper(p)));

						// update UI
						System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
						{
							m_tamperedEntites.ResumeCollectionChangedEvents();

							OnPropertyChanged(p => p.CurrentCount);
							OnPropertyChanged(p => p.ProgressCount);
							OnPropertyChanged(p => p.ProgressText);
						}));


						// check if finished
						if (progressResult.Message.Finished)
						{
							// Sets current to the total, so the bar shows full even if the last
							// reported count was lower.
							m_current = TotalCount;

							System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
							{
								OnPropertyChanged(p => p.CurrentCount);
								OnPropertyChanged(p => p.ProgressCount);
								OnPropertyChanged(p => p.ProgressText);
							}));

							return null;
						}
					}


					System.Threading.Thread.Sleep(PAUSE_TIME_BETWEEEN_PROGRESS_CHECK);
				}
			}
			finally
			{
				// Runs on every exit, including an exception, so InProcess never stays true.
				InProcess = false;
			}
		}
	}
}
