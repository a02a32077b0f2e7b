using System;
using SelsaRen.Common.QuestID;

namespace SelsaRen.Common.Licensing
{
    /// <summary>
    /// Process-wide entry to the account sign-in that the licences hang on.
    /// </summary>
    public class LicenseManager
    {
        private const string REDIRECT_URL = "https://localhost/signin";

        private static readonly Lazy<LicenseManager> s_instance = new Lazy<LicenseManager>(() => new LicenseManager());

        private readonly QuestIDController m_controller = new QuestIDController();

        public static LicenseManager Instance => s_instance.Value;

        public string QuestIdRedirectUrl => REDIRECT_URL;

        public event Func<string, string> ShowLogin
        {
            add { m_controller.ShowLogin += value; }
            remove { m_controller.ShowLogin -= value; }
        }

        public bool GetQuestId()
        {
            return m_controller.GetQuestId();
        }
    }
}
