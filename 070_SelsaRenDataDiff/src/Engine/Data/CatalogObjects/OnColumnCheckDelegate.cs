/*
 * Internal void callback with no arguments, invoked to run a column check.
 */
namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
    internal delegate void OnColumnCheckDelegate();
}
