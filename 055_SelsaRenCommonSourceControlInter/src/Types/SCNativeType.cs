namespace SelsaRen.Common.SourceControl.Interfaces.Types
{
    /// <summary>
    /// Native type of the current source control object
    /// </summary>
    public enum SCNativeType
    {
        /// <summary>
        /// SVN, Subversion
        /// </summary>
        SVN,      

        /// <summary>
        /// TFS, MS Team Foundation Server
        /// </summary>
        TFS,       
   	
        /// <summary>
        /// Git.
        /// </summary>
        GIT,
        
        /// <summary>
        /// Mercurial
        /// </summary>
        Mercurial,          

        /// <summary>
        /// Perforce
        /// </summary>                
        Perforce,

        /// <summary>
        /// Plain working folder with no version server behind it.
        /// </summary>
        WorkingFolder,

        /// <summary>
        /// Types of other products' drivers that gen A's linking wizard names; no driver here registers them.
        /// </summary>
        ApexAuditTrailSystem,
        DACPAC,
        Database,

        /// <summary>
        /// Git on Azure DevOps
        /// </summary>
        AzureDevOpsWithGit,
    }
}
