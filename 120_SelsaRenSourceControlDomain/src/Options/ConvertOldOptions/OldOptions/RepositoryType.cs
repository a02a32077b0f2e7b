namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    /// <summary>
    /// Enum used to describe what protocol the repository is using 
    /// </summary>
    public enum RepositoryType
    {
        /// <summary>
        /// Repository is using Web protocol 
        /// </summary>
        Web = 0,
        /// <summary>
        /// Repository is using SSH protocol 
        /// </summary>
        Ssh = 1,
        /// <summary>
        /// Repository is starting with File:/// protocol 
        /// </summary>
        File = 2
    }
}
