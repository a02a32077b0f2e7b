namespace SelsaRen.Monitor.Shared.Classes
{
    /// <summary>
    /// Look and feel a user chose.
    /// </summary>
    [System.Serializable]
    public enum Theme
    {
        Light = 0,
        Dark = 1
    }
}
