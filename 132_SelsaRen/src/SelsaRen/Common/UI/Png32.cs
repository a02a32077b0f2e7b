using System.Windows.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Png32 images
    /// </summary>
    public enum Png32
    {
		/// <summary>
		/// Database backup
		/// </summary>
		DATABASE_BACKUP,
        /// <summary>
        /// Database live
        /// </summary>
        DATABASE_LIVE,
		/// <summary>
		/// Training
		/// </summary>
		TRAINING
	}
}
