/*
 * Lists SSRS item kinds numbered from one; ServerFolder is kept separate from Folder.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums
{
    public enum SsrsItemType
    {
        Folder = 1,
        Project = 2,
        Report = 3,
        Datasource = 4,
        Dataset = 5,
        ServerFolder = 6
    }
}
