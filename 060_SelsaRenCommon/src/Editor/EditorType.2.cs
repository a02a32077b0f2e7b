namespace SelsaRen.Common.Editor
{
    /// <summary>
    /// Defines what type of editor to be opened
    /// </summary>
    public enum EditorType
    {
        /// <summary>
        /// Defines internal SQL editor
        /// </summary>
        InternalSql,
        /// <summary>
        /// Defines external SQL editor
        /// </summary>
        External,
        /// <summary>
        /// Defines SSMS 2005
        /// </summary>
        Ssms2005 = 90,
        /// <summary>
        /// Defines SSMS 2008
        /// </summary>
        Ssms2008 = 100,
        /// <summary>
        /// Defines SSMS 2012
        /// </summary>
        Ssms2012 = 110,
        /// <summary>
        /// Defines SSMS 2014
        /// </summary>
        Ssms2014 = 120,
        /// <summary>
        /// Defines SSMS 2016
        /// </summary>
        Ssms2016 = 130,
        /// <summary>
        /// Defines SSMS 17
        /// </summary>
        Ssms17 = 140,
        /// <summary>
        /// Defines SSMS 18
        /// </summary>
        Ssms18 = 150
    }
}
