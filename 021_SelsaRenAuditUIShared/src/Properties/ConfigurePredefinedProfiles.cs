namespace SelsaRen.Audit.UI.Shared.Properties
{
    /// <summary>
    /// The compliance profiles the filter offers. The filter XML of each profile is not among the
    /// files, so the profile members are null.
    /// </summary>
    internal static class ConfigurePredefinedProfiles
    {
        internal static string Hipaa => "HIPAA";
        internal static string Pci => "PCI";
        internal static string Sox => "SOX";
        internal static string Cfr11 => "21 CFR 11";
        internal static string Ferpa => "FERPA";
        internal static string Basel2 => "Basel II";
        internal static string Glba => "GLBA";

        internal static string HIPAA_db => null;
        internal static string PCI_db => null;
        internal static string SOX_db => null;
        internal static string CFR11_db => null;
        internal static string FERPA_db => null;
        internal static string BASELII_db => null;
        internal static string GLBA_db => null;
        internal static string HIPAA_server => null;
        internal static string PCI_server => null;
        internal static string SOX_server => null;
        internal static string CFR11_server => null;
        internal static string FERPA_server => null;
        internal static string BASELII_server => null;
        internal static string GLBA_server => null;
    }
}
