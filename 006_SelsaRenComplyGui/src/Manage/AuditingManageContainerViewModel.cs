/*
 * Viewmodel for one auditing server. The constructor stores its id and configuration, builds the
 * filter, status, before/after and system-status child models, and sets up property watchers.
 * StatusImage maps the base class State to a packed image resource.
 */
using System;
using System.Linq;
using System.Windows.Media.Imaging;
using SelsaRen.Comply.Gui.Filter;
using SelsaRen.Comply.Gui.Filter.BeforeAfter;
using SelsaRen.Comply.Gui.SystemStatus;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Manage
{
	public class AuditingManageContainerViewModel : ManageContainerViewModel
	{
		public AuditingManageContainerViewModel(MainViewModel mainViewModel, InstanceId serverId, Configuration configuration) : base(mainViewModel)
		{
			ServerId = serverId;
			Configuration = configuration;

			MainFilterModel = new MainFilterViewModel(this);
			MainStatusModel = new Status.MainsStatusControlViewModel(this);
			BeforeAfterModel = new BeforeAfterControlViewModel(this, serverId, configuration.BeforeAfterConfiguration);

			StatusContainerViewModel = new StatusContainerViewModel(this);

			// StatusImage is computed and has no setter to raise its own change, so it is
			// re-raised whenever State or the nested status value changes.
			Property(p => p.State).WhenChangedExecute((a, b) => OnPropertyChanged(p => p.StatusImage));
			Property(p => p.StatusContainerViewModel.StatusViewModel.Status).WhenChangedExecute((a, b) => OnPropertyChanged(p => p.StatusImage));
		}

		public override BitmapImage StatusImage
		{
			get
			{
				switch (State)
				{
					case GuiInstanceState.Running:
						return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/New/Server-Start.png"));
					case GuiInstanceState.Stopped:
						return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/New/Server-Stop.png"));
					case GuiInstanceState.Updating:
						return new BitmapImage(new Uri("pack://application:,,,/Resources/Images/New/Server-Refresh.png"));
					default:
						// Any GuiInstanceState other than these three throws.
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		public bool IsBeingAudited
		{
			get
			{
				// True only when the active auditing configuration has at least one filter
				// condition; a null Configuration gives false.
				return Configuration?.ActiveAuditingConfiguration.FilterConditions.Any() ?? false;
			}
		}

		public bool IsBeingBAAudited
		{
			get
			{
				// Either Configuration or BeforeAfterConfiguration may be null, giving false;
				// otherwise true when at least one before/after database is listed.
				return Configuration?.BeforeAfterConfiguration?.BeforeAfterDatabases.Any() ?? false;
			}
		}
	}
}
