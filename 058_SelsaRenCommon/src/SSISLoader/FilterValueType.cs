/*
 * Two-valued choice between skipping and loading a filtered element.
 */
namespace SelsaRen.Common.SsisLoader
{
    public enum FilterValueType
    {
        DoNotLoad,

        Load
    }
}
