/*
 * Operation results numbered implicitly 0 to 11, NoOperationPerformed first. Successes take 1 and
 * 2, warnings take 3 and 4, and failures take 5 to 11, with DeploymentFailedCallout last after the
 * retraction failures.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions
{
    public enum SolutionOperationResult
    {
        NoOperationPerformed,
        RetractionSucceeded,
        DeploymentSucceeded,
        RetractionWarningsOccurred,
        DeploymentWarningsOccurred,
        DeploymentFailedCabExtraction,
        DeploymentSolutionValidationFailed,
        DeploymentFailedFileCopy,
        DeploymentFailedFeatureInstall,
        RetractionFailedCouldNotRemoveFile,
        RetractionFailedCouldNotRemoveFeature,
        DeploymentFailedCallout
    }
}
