/*
 * Base viewmodel shared by the server entries, holding the server id, configuration and child
 * models. State is derived from the updating flag and Configuration.IsStopped. Start and Stop send
 * a start/stop message through StartStopInstance, which sets IsUpdating around the request. The
 * setters of IsUpdating and Configuration raise a State change so bindings refresh.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SelsaRen.Comply.Gui.Filter;
using SelsaRen.Comply.Gui.Filter.BeforeAfter;
using SelsaRen.Comply.Gui.SystemStatus;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Manage
{
	///<summary>View model containing all the viewing models of an instance</summary>
	public abstract class ManageContainerViewModel : BaseViewModel<ManageContainerViewModel, MainViewModel>
	{
		protected ManageContainerViewModel(MainViewModel parentModel) : base(parentModel)
		{
		}

		private bool m_isUpdating;
		private Configuration m_configuration;

		public BeforeAfterControlViewModel BeforeAfterModel { get; set; }

		public MainFilterViewModel MainFilterModel { get; set; }

		public Status.MainsStatusControlViewModel MainStatusModel { get; set; }

		public StatusContainerViewModel StatusContainerViewModel { get; set; }

		public MainViewModel MainModel
		{
			get { return ParentModel; }
		}

		public bool IsUpdating
		{
			get { return m_isUpdating; }
			set
			{
				m_isUpdating = value;
				OnPropertyChanged(p => State);
			}
		}

		public void Start()
		{
			// StartStopInstance runs synchronously up to its first await, so IsUpdating is already
			// true when this change is raised and the binding sees Updating.
			StartStopInstance(true);

			OnPropertyChanged(p => State);
		}

		public abstract BitmapImage StatusImage { get; }

		/// <summary>
		/// Shows Updating until the reply arrives; the timeout passed is 30000 ms. The stopped flag
		/// is then set from the request, only when the response reports success.
		/// </summary>
		internal async Task<bool> StartStopInstance(bool start)
		{
			IsUpdating = true;
			// The message carries !start, the requested stopped flag, so starting sends false. A
			// failed response leaves IsStopped unchanged.
			var response = await SendMessageAsync(new CommInstanceStartStopMessage(ServerId, !start), 30000);
			if (response.Success)
				Configuration.IsStopped = !start;
			IsUpdating = false;

			return response.Success;
		}

		public void Stop()
		{
			StartStopInstance(false);

			OnPropertyChanged(p => State);
		}

		public InstanceId ServerId { get; set; }

		public GuiInstanceState State
		{
			get
			{
				// Updating takes priority: while a request is pending, State is Updating whatever
				// IsStopped holds.
				if (IsUpdating)
					return GuiInstanceState.Updating;
				// Configuration must be set before State is read, since it is dereferenced here.
				if (Configuration.IsStopped)
					return GuiInstanceState.Stopped;
				return GuiInstanceState.Running;
			}
		}

		public Configuration Configuration
		{
			get { return m_configuration; }
			set
			{
				m_configuration = value;
				OnPropertyChanged(p => State);
			}
		}
	}
}
