namespace SelsaRen.Monitor.Shared
{
    /// <summary>
    /// Plain holder filled and cached by MonitorActivation.PopulateAboutInfo for display.
    /// </summary>
    public class AboutInfo
    {
        public string State { get; set; }
        public string StateInfo { get; set; }

        public string AdditionalInfo { get; set; }
        public string AdditionalInfo2 { get; set; }

        public string ApplicationName { get; set; }
        public string Version { get; set; }
        public string Copyright { get; set; }
        public string CustomerService { get; set; }
        public string LicenseAgreement { get; set; }
    }
}
