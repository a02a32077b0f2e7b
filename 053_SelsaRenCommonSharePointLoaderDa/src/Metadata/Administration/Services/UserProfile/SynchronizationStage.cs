/*
 * Synchronization stages numbered 0 to 28 without gaps, with None at zero as the default. Import,
 * sync and export stages for one directory kind are not grouped: ActiveDirectoryImport is 2 but
 * ActiveDirectoryExport is 12.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum SynchronizationStage
    {
        None = 0,
        StartSynchronization = 1,
        ActiveDirectoryImport = 2,
        LdapDirectoryImport = 3,
        MossImport = 4,
        ActiveDirectorySync = 5,
        LdapDirectorySync = 6,
        ActiveDirectoryResourceSync = 7,
        StartExportSteps = 8,
        MossExport = 9,
        MossSync = 10,
        LdapDirectoryExport = 11,
        ActiveDirectoryExport = 12,
        LdapDirectoryConfirmingImport = 13,
        ActiveDirectoryConfirmingImport = 14,
        BusinessDataCatalogImport = 15,
        BusinessDataCatalogSync = 16,
        MossFinalExport = 17,
        /// <summary>
        /// The Full variants take 18 to 26, so a stage and its Full form differ by no fixed amount,
        /// for example ActiveDirectoryImport at 2 versus ActiveDirectoryFullImport at 18.
        /// </summary>
        ActiveDirectoryFullImport = 18,
        ActiveDirectoryFullSync = 19,
        ActiveDirectoryResourceFullSync = 20,
        LdapDirectoryFullImport = 21,
        LdapDirectoryFullSync = 22,
        MossFullImport = 23,
        MossFullSync = 24,
        BusinessDataCatalogFullImport = 25,
        BusinessDataCatalogFullSync = 26,
        /// <summary>
        /// PreProcessing and PostProcessing are the highest values, 27 and 28.
        /// </summary>
        PreProcessing = 27,
        PostProcessing = 28,
    }
}
