namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Types of the scripts that are found in versioned DB folder
    /// </summary>
    enum ScriptsType
    {
        /// <summary>
        /// Values are explicit, so stored or compared numbers stay stable when members are added.
        /// </summary>
        MigrationScripts = 0,
        CustomScripts = 1
    }
}
