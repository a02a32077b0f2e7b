/*
 * None is zero, and Farm, Site and Web follow implicitly as 1 to 3.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features
{
    public enum FeatureDefinitionScope
    {
        None = 0,
        Farm,
        Site,
        Web
    }
}
