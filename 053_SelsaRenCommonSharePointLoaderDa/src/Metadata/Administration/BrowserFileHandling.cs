/*
 * Two file-handling modes with implicit values: Permissive is 0 and Strict is 1.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public enum BrowserFileHandling
    {
        Permissive, Strict
    }
}
