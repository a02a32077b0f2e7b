/*
 * Code-behind for the filter panel. The constructor builds four reusable notifications.
 * ControlInitialize initializes and shows either the root or the item sub-control, depending on
 * the server id type, and shows the save prompt when the model becomes dirty. The Apply links
 * validate, disable the control while awaiting Model.Save, and report success, info or retry. The
 * Cancel links roll the model back and clear notifications.
 */
using System;
using SelsaRen.Comply.Gui.Shared.Controls;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Gui.Filter
{
	/// <summary>
	/// Interaction logic for MainFilter.xaml
	/// </summary>
	public partial class MainFilter : BaseMainFilterControl
	{
		#region Notifications

		/// <summary>
		/// Each notification is built once in the constructor and reused on every show.
		/// </summary>
		private NotificationItem m_saveNotification;
		private NotificationItem m_retryNotification;
		private NotificationItem m_validationNotification;
		private NotificationItem m_progressNotification;

		#endregion
		
		#region Constructors

		public MainFilter()
		{
			InitializeComponent();

			m_saveNotification = new NotificationItem();
			m_saveNotification.Message = GuiStrings.FilterSettingsHasBeenChanged;
			// Start and Length mark the clickable span within the message text.
			var applyLink = new NotificationLink { Data = 1, Start = 26, Length = 5 };
			// All three link sets share these two handlers, so clicking Apply anywhere reruns the
			// full validate-and-save path.
			applyLink.LinkClicked += applyLink_LinkClicked;

			var cancelLink = new NotificationLink { Data = 2, Start = 35, Length = 6 };
			cancelLink.LinkClicked += cancelLink_LinkClicked;

			m_saveNotification.Links = new NotificationLink[] { applyLink, cancelLink };

			m_retryNotification = new NotificationItem();
			m_retryNotification.Message = "Saving filter failed due to server error. Retry or Cancel";
			m_retryNotification.NotificationType = NotificationType.Error;
			// "Retry" starts at offset 42 and is 5 characters long; "Cancel" starts at 51 and is 6
			// characters long.
			applyLink = new NotificationLink { Data = 1, Start = 42, Length = 5 };
			applyLink.LinkClicked += applyLink_LinkClicked;

			cancelLink = new NotificationLink { Data = 2, Start = 51, Length = 6 };
			cancelLink.LinkClicked += cancelLink_LinkClicked;

			m_retryNotification.Links = new NotificationLink[] { applyLink, cancelLink };


			m_validationNotification = new NotificationItem();
			m_validationNotification.Message = "Enter value(s) in empty condition(s). Retry or Cancel";
			m_validationNotification.NotificationType = NotificationType.Error;
			// In this message, "Retry" starts at 38 and "Cancel" at 47.
			applyLink = new NotificationLink { Data = 1, Start = 38, Length = 5 };
			applyLink.LinkClicked += applyLink_LinkClicked;

			cancelLink = new NotificationLink { Data = 2, Start = 47, Length = 6 };
			cancelLink.LinkClicked += cancelLink_LinkClicked;

			m_validationNotification.Links = new NotificationLink[] { applyLink, cancelLink };

			// This notification has no links; it is shown only while a save is pending.
			m_progressNotification = new NotificationItem();
			m_progressNotification.Message = "Committing settings to server...";
			m_progressNotification.NotificationType = NotificationType.Progress;
		}

		#endregion

		#region ControlInitialize

		protected override void ControlInitialize()
		{
			// A RootInstanceId server uses the root sub-control and any other server uses the item
			// one. Only the chosen sub-control is initialized.
			if (Model.ManageContainerModel.ServerId is RootInstanceId)
				rootMainFilter.ControlInitialize(Model.RootMainFilterModel);
			else
				itemMainFilter.ControlInitialize(Model.ItemMainFilterModel);
			// The prompt is shown only when the model turns dirty; turning clean does not hide it
			// here.
			Model.Property(p => p.IsDirty).WhenChangedExecute((a, b) =>
			{
				if (a.IsDirty) notifyControl.ShowNotification(m_saveNotification);
			});

			// Visibility uses the same test, so the initialized sub-control is the visible one.
			if (Model.ManageContainerModel.ServerId is RootInstanceId)
			{
				itemMainFilter.Visibility = System.Windows.Visibility.Collapsed;
				rootMainFilter.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				itemMainFilter.Visibility = System.Windows.Visibility.Visible;
				rootMainFilter.Visibility = System.Windows.Visibility.Collapsed;

			}

		}

		#endregion
		#region Events

		private void cancelLink_LinkClicked(object sender, EventArgs e)
		{
			// The model is rolled back before the notification is cleared, so pending edits are
			// discarded.
			Model.RollbackState();
			notifyControl.ClearNotifications();
		}

		private async void applyLink_LinkClicked(object sender, EventArgs e)
		{
			if (Model.Validate())
			{

				// Disabling the control blocks input, such as a second Apply, while the save is
				// awaited.
				IsEnabled = false;

				// CallTimeout receives 1000 and a callback that shows the progress notification;
				// its token source is cancelled as soon as Save returns.
				var tokenSource = Helper.CallTimeout(1000, () => notifyControl.ShowNotification(m_progressNotification, 0));
				var result = await Model.Save();
				tokenSource.Cancel();
				IsEnabled = true;

				// Item1 reports success, and Item2 is an optional info message. On failure, the
				// retry notification offers Apply again.
				if (result.Item1)
				{
					if (result.Item2 != null)
						notifyControl.ShowInfo(result.Item2);
					else
						notifyControl.ClearNotifications();
				}
				else
					notifyControl.ShowNotification(m_retryNotification, 0, false);
			}
			else
				notifyControl.ShowNotification(m_validationNotification, 0, false);
				
		}
		#endregion
	}
}
