using System;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Operation sub-categories
    /// </summary>
    [Serializable]
    public enum OperationSubCategory
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Create
        /// </summary>
        Create = 1,
        /// <summary>
        /// Alter
        /// </summary>
		Alter,
        /// <summary>
        /// Drop
        /// </summary>
		Drop,
    }
}
