/*
 * Lists Tableau site object kinds with explicit values from one to ten, so zero matches none of
 * them.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    public enum TableauObjectType
    {
        Site = 1,
        Project = 2,
        User = 3,
        Group = 4,
        Schedule = 5,
        DataSource = 6,
        Workbook = 7,
        View = 8,
        Table = 9,
        Subscription = 10
    }
}
