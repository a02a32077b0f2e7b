namespace SelsaRen.Manage.Shared.Aliases
{
    /// <summary>
    /// The namespace the central repository names (CentralRepository.cs); none of its types is called from the sources.
    /// </summary>
    internal static class AliasesNamespace
    {
    }
}
