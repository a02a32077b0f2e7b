/*
 * Job statuses run from 0 to 13 with no gaps, and NotAvailable, at zero, is the default. The Test
 * values occupy 7 to 9, while the Import values are spread over 6, 12 and 13.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.ContentDeployment
{
    public enum ContentDeploymentJobStatus
    {
        NotAvailable = 0,
        Success = 1,
        Failure = 2,
        Cancelled = 3,
        ExportInProgress = 4,
        TransferInProgress = 5,
        ImportInProgress = 6,
        TestSuccess = 7,
        TestFailure = 8,
        TestExporting = 9,
        Preparing = 10,
        CancelInProgress = 11,
        ImportPreparing = 12,
        ImportTimedOut = 13
    }
}
