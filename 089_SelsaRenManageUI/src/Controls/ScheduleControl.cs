namespace SelsaRen.Manage.UI.Controls
{
    public partial class ScheduleControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleControl"/> class
        /// </summary>
        public ScheduleControl()
        {
            // Creates axSchedule, so the AxSchedule property is null until this call.
            InitializeComponent();
        }
    }
}
