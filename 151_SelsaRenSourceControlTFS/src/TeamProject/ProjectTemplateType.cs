namespace SelsaRen.SourceControl.TFS.TeamProject
{
    /// <summary>
    /// Project template type
    /// </summary>
    public enum ProjectTemplateType
    {
        /// <summary>
        /// Predefined type
        /// </summary>
        Scrum,

        /// <summary>
        /// Predefined type
        /// </summary>
        CMMI,

        /// <summary>
        /// Predefined type
        /// </summary>
        Agile
    }
}
