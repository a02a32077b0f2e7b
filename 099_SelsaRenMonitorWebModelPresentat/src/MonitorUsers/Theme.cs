namespace SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers
{
	/// <summary>
	/// Look and feel modes enumeration
	/// </summary>
    public enum Theme : short
    {
        /// <summary>
        /// Default look and feel mode
        /// </summary>
        Light = 0,

        /// <summary>
        /// Second theme
        /// </summary>
        Dark = 1
    }
}
