namespace SelsaRen.Manage.Shared.Enums
{
    /// <summary>
    /// Why a connection test failed; its value is the Number of the ServerInstanceException that
    /// ServerInstanceHelper.GetServerStatus reads (0 offline, 1 login error, any other unknown).
    /// </summary>
    public enum LoginExceptionStatusEnum
    {
        Timeout = 0,
        LoginFailed = 1,
        Unknown = 2
    }
}
