/*
 * Distinguishes Tableau Server from Tableau Online; the values start at one.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.TableauServer
{
    public enum TableauServerMode
    {
        Server = 1,
        Online = 2
    }
}
