namespace SelsaRen.Monitor.Web.Model.PresentationModel.About
{

    /// <summary>
    /// About dialogs data transfer object
    /// </summary>
    public class ApplicationAboutViewModel
    {
        /// <summary>
        /// Service state (customer ID for registered and SQL versions for online)
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// Service state (registration/expires at for registered and array of SQL versions)
        /// </summary>
        public string StateInfo { get; set; }       
        /// <summary>
        /// Service state email
        /// </summary>
        public string AdditionalInfo { get; set; }
        /// <summary>
        /// Product name
        /// </summary>
        public string ApplicationName { get; set; }
        /// <summary>
        /// Version
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Copyright
        /// </summary>
        public string Copyright { get; set; }
        /// <summary>
        /// Customer service
        /// </summary>
        public string CustomerService { get; set; }
        /// <summary>
        /// License
        /// </summary>
        public string LicenseAgreement { get; set; }
    }
}
