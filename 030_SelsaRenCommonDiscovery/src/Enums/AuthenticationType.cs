namespace SelsaRen.Common.Discovery.Enums
{
    /// <summary>
    /// Authentication used to access an instance
    /// </summary>
    public enum AuthenticationType
    {
        Windows,
        CustomCredential
    }
}
