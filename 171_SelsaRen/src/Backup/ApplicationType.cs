/*
 * Enumerates backup application kinds as fixed integer codes.
 */
namespace SelsaRen.Backup
{
    public enum ApplicationType : int
    {
        SelsaRenRecover = 20091218,
        SelsaRenLogApi = 20091217,
        SelsaRenLog = 20091216,
        SelsaRenBackupComponent = 20100108,
        SelsaRenAgent = 20091208,
        /// <summary>
        /// Zero is the enum's default value and marks no configured application.
        /// </summary>
        NotConfigured = 0,
    }
}
