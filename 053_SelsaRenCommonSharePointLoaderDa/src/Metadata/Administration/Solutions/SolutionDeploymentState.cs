/*
 * Four deployment states with implicit values 0 to 3, with NotDeployed as the default.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions
{
    public enum SolutionDeploymentState
    {
        NotDeployed,
        GlobalDeployed,
        WebApplicationDeployed,
        GlobalAndWebApplicationDeployed
    }
}
