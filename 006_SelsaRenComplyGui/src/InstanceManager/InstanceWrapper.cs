/*
 * Wraps an InstanceName as a bindable row and raises change notices so the view refreshes the
 * label, error text and checkbox. Audited and IsInstalling both feed DisplayName, with Audited
 * taking priority, and their setters raise notices only when the value actually changes.
 * ClusterNodeInstanceWrapper keeps the same rules but shows FullName instead of the friendly name.
 */
using System.Windows.Media.Imaging;
using System.Windows;
using SelsaRen.Comply.Annotations;

namespace SelsaRen.Comply.Gui.InstanceManager
{
    public class InstanceWrapper : NotifyPropertyChanged<InstanceWrapper>
    {
        public InstanceWrapper(InstanceName name)
        {
            InstanceName = name;
        }

        public Visibility ErrorResultVisible
        {
            // A null or empty description gives Collapsed, so ClearError hides the error area.
            get { return !string.IsNullOrEmpty(ErrorDescription) ? Visibility.Visible : Visibility.Collapsed; }
        }
        
        [NotNull]
        public string Error { get; private set; }
        [NotNull]
        public string ErrorDescription { get; private set; }
        public void ClearError()
        {
            SetError(null, null);
        }
        /// <summary>
        /// ErrorResultVisible is raised along with the two values because it is derived from
        /// ErrorDescription and would otherwise stay stale in the view.
        /// </summary>
        public void SetError([CanBeNull] string error, [CanBeNull] string errorDescription)
        {
            Error = error;
            ErrorDescription = errorDescription;
            OnPropertyChanged(p => p.Error);
            OnPropertyChanged(p => p.ErrorDescription);
            OnPropertyChanged(p => p.ErrorResultVisible);
        }

		
        private bool m_checked;

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked != value)
                {
                    m_checked = value;
                    OnPropertyChanged(p => p.Checked);
                }
            }
        }

	    private bool m_audited;

	    public bool Audited
	    {
		    get { return m_audited; }
		    set
		    {
			    if (m_audited != value)
			    {
				    m_audited = value;
					OnPropertyChanged(p => p.Audited);
					// CheckBoxVisible and DisplayName both read Audited, so they are re-raised to
					// keep the bound view in step.
					OnPropertyChanged(p => p.CheckBoxVisible);
					OnPropertyChanged(p => p.DisplayName);
			    }
		    }
	    }

	    private bool m_isInstaling;
		public bool IsInstalling
		{
			get { return m_isInstaling; }
			set
			{
				if (m_isInstaling != value)
				{
					m_isInstaling = value;
					OnPropertyChanged(p => p.IsInstalling);
					OnPropertyChanged(p => p.DisplayName);
				}
			}
		}

        /// <summary>
        /// Calls Helper.ConvertToBullshit on Images.Server16 on every read.
        /// </summary>
        public BitmapImage Image { get { return Helper.ConvertToBullshit(Images.Server16); } }

        public virtual string DisplayName
        {
            get
            {
                // Audited is tested first, so an audited row that is also installing shows the
                // audited text.
                if (Audited)
                    return System.MiscFormatting.With(GuiStrings.InstanceAuditedSuffix, InstanceName.FriendlySqlInstanceName);
					
				if (IsInstalling)
					return System.MiscFormatting.With("{0} (Installing...)", InstanceName.FriendlySqlInstanceName);

                return InstanceName.FriendlySqlInstanceName;
            }
        }

        public InstanceName InstanceName { get; private set; }

		/// <summary>
		/// Hidden, unlike Collapsed, keeps the checkbox's layout space on audited rows.
		/// </summary>
		public Visibility CheckBoxVisible { get { if (!Audited) return Visibility.Visible; return Visibility.Hidden; } }
    }

	public class ClusterNodeInstanceWrapper : InstanceWrapper
	{
		public ClusterNodeInstanceWrapper(InstanceName name) : base(name) {}
		
		/// <summary>
		/// Uses the same priority as the base, but with FullName instead of
		/// FriendlySqlInstanceName.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				if (Audited)
					return System.MiscFormatting.With(GuiStrings.InstanceAuditedSuffix, InstanceName.FullName);

				if (IsInstalling)
					return System.MiscFormatting.With("{0} (Installing...)", InstanceName.FullName);

				return InstanceName.FullName;
			}
		}

	}

}
