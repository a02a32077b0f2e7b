namespace SelsaRen.Comply.Gui.SystemStatus
{
    /// <summary>
    /// SingleServerSystemStatusViewModel is used for displaying information for an auditing instance 
    /// on a Manage or Configure Page
    /// </summary>
    public class SingleServerSystemStatusViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SingleServerSystemStatusViewModel"/> class.
        /// </summary>
        public SingleServerSystemStatusViewModel()
        {

        }


    }
}
