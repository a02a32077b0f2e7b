/*
 * A three-valued activation setting: False is 0, True is 1 and Partial is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features
{
    public enum ActivateFeatureOnSiteMaster
    {
        False = 0,
        True = 1,
        Partial = 2
    }
}
