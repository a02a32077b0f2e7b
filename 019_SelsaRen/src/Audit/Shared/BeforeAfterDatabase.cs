using SelsaRen.Audit.Shared.Alerts;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Tables stays null until assigned; nothing here creates it.
    /// </summary>
    public class BeforeAfterDatabase
    {
        public string Name { get; set; }

        public BeforeAfterTable[] Tables { get; set; }
    }
}
