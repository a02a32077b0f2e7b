/*
 * Lazily creates one LoginScripts instance on first access and hands that same instance to every
 * caller.
 */
namespace SelsaRen.Manage.Shared.Scripter
{
    public class ScripterController
    {
        static readonly System.Lazy<LoginScripts> m_createLoginScript = new System.Lazy<LoginScripts>(() => new LoginScripts());

        public static LoginScripts LoginScripts => m_createLoginScript.Value;
    }
}
