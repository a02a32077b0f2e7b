/*
 * Represents a server as a bindable parent row holding a list of InstanceWrapper children, along
 * with a loading state and error text for display. Setters raise change notices, including notices
 * for derived display properties such as DisplayName and ErrorResultVisible. ShowClusterWarning is
 * virtual and fixed at false here, while ClusterWrapper overrides it with a stored flag.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows;
using SelsaRen.Comply.Annotations;
using SelsaRen.Comply.Shared.DotNet;


namespace SelsaRen.Comply.Gui.InstanceManager
{
    public class ServerWrapper : NotifyPropertyChanged<ServerWrapper>
    {
        public ServerWrapper(string serverName)
        {
            // A null name throws ArgumentException; an empty string is accepted.
            if (serverName == null)
                throw new ArgumentException("ServerName cannot be null.");

            Instances = new BindingListEx<InstanceWrapper>();
            ServerName = serverName;
        }

	    private bool m_isLoading;
		public bool IsLoading
		{
			get { return m_isLoading; }
			set
			{
				if (m_isLoading != value)
				{
					m_isLoading = value;
					OnPropertyChanged(p => p.IsLoading);
					// DisplayName reads IsLoading, so it is re-raised here as well.
					OnPropertyChanged(p => p.DisplayName);
				}
			}
		}

		public Visibility ErrorResultVisible
		{
			get { return !string.IsNullOrEmpty(ErrorDescription) ? Visibility.Visible : Visibility.Collapsed; }
		}
		/// <summary>
		/// Server rows never show a checkbox, unlike instance rows.
		/// </summary>
		public Visibility CheckBoxVisible { get { return Visibility.Collapsed; } }

		public string DisplayName { get { if (IsLoading) return System.MiscFormatting.With(GuiStrings.Loading, ServerName); return ServerName; } }

		/// <summary>
		/// The setter discards the value, so writes have no effect unless a subclass overrides it.
		/// </summary>
		public virtual bool ShowClusterWarning { get { return false; } set {} }

        public string ServerName { get; set; }

        public BindingListEx<InstanceWrapper> Instances { get; set; }

        [NotNull]
        public string Error { get; private set; }
        [NotNull]
        public string ErrorDescription { get; private set; }
        public void ClearError()
        {
            SetError(null, null);
        }
        /// <summary>
        /// ErrorResultVisible depends on ErrorDescription, so it is raised along with the two
        /// values.
        /// </summary>
        public void SetError([CanBeNull] string error, [CanBeNull] string errorDescription)
        {
            Error = error;
            ErrorDescription = errorDescription;
            OnPropertyChanged(p => p.Error);
            OnPropertyChanged(p => p.ErrorDescription);
            OnPropertyChanged(p => p.ErrorResultVisible);
        }

        public BitmapImage Image { get { return Helper.ConvertToBullshit(Images.host16); } }
    }
}
