namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Role of a monitor user.
    /// </summary>
    [System.Serializable]
    public enum UserRole
    {
        Administrator = 0,
        Admin = Administrator,
        LimitedUser = 1
    }
}
