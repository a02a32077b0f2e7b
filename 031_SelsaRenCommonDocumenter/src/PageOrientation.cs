/*
 * Lists page orientations; Landscape, declared first, is the default value.
 */
namespace SelsaRen.Common.Documenter
{
    public enum PageOrientation
    {
        Landscape,
        Portrait
    }
}
