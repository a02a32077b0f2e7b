/*
 * Distinguishes ValreVio from ValreVioViewer, numbered 0 and 1.
 */
namespace SharedUI
{
    public enum ValreVioVersion
    {
        ValreVio = 0,
        ValreVioViewer = 1
    }
}
