namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Role of a monitor user.
    /// </summary>
    [System.Serializable]
    public enum UserRole
    {
        Administrator = 0,
        LimitedUser = 1
    }
}
